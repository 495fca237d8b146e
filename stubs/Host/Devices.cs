// Stand-in for the host's device layer: a plugged HID device with the feature reports written to it
// and the answers it gives, the device a plug-in accepted, and the DPI feature mapping.
namespace Saitek.Devices
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A plugged HID device. Its feature reports are laid out as report id, command, flags, data.
    /// </summary>
    public class Device
    {
        private static readonly List<Device> s_plugged = new List<Device>();

        private readonly Dictionary<byte, byte[]> m_answers = new Dictionary<byte, byte[]>();

        public Device(int vendorId, int productId, ushort releaseNumber)
        {
            VendorId = vendorId;
            ProductId = productId;
            ReleaseNumber = releaseNumber;
        }

        /// <summary>
        /// Raised with the device as sender when one is plugged in.
        /// </summary>
        public static event EventHandler Plugged;

        public event EventHandler Unplugged;

        public static IEnumerable<Device> PluggedDevices => s_plugged.ToArray();

        public int VendorId { get; }

        public int ProductId { get; }

        public ushort ReleaseNumber { get; }

        /// <summary>
        /// Every feature report written to the device, in order.
        /// </summary>
        public List<byte[]> FeatureReports { get; } = new List<byte[]>();

        public void Plug()
        {
            s_plugged.Add(this);
            Plugged?.Invoke(this, EventArgs.Empty);
        }

        public void Unplug()
        {
            if (s_plugged.Remove(this))
            {
                Unplugged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the data the device answers a request for this command with; a command without an
        /// answer is not answered.
        /// </summary>
        public void SetAnswer(byte command, params byte[] data)
        {
            m_answers[command] = data;
        }

        public void SetFeature(byte[] report)
        {
            FeatureReports.Add((byte[])report.Clone());
        }

        /// <summary>
        /// Fills the report's data with the answer to its command; false when there is none.
        /// </summary>
        public bool GetFeature(byte[] report)
        {
            byte[] data;
            if (!m_answers.TryGetValue(report[1], out data))
            {
                return false;
            }

            Array.Copy(data, 0, report, 3, Math.Min(data.Length, report.Length - 3));
            return true;
        }
    }

    /// <summary>
    /// The device a plug-in accepted.
    /// </summary>
    public class ProfileDevice
    {
        public ProfileDevice(Device device)
        {
            Device = device;
        }

        public Device Device { get; }
    }

    /// <summary>
    /// Which button each DPI feature is assigned to.
    /// </summary>
    public class FeatureMapping
    {
        private readonly byte[] m_assignments = new byte[3];

        public enum Id : byte
        {
            DpiCycle,
            DpiUp,
            DpiDown,
        }

#pragma warning disable 67
        /// <summary>
        /// Raised by the host when it loads a profile's mapping; the stand-in loads no profiles.
        /// </summary>
        public event EventHandler ReloadMappingData;
#pragma warning restore 67

        public void GetFeatureAssignment(Id id, out byte data)
        {
            data = m_assignments[(int)id];
        }

        public void SetFeatureAssignment(byte data, Id id)
        {
            m_assignments[(int)id] = data;
        }

        /// <summary>
        /// One buffer for each feature: its id, then the button assigned to it.
        /// </summary>
        public IEnumerable<byte[]> Serialize()
        {
            for (int id = 0; id < m_assignments.Length; id++)
            {
                yield return new byte[] { (byte)id, m_assignments[id] };
            }
        }
    }
}
