namespace RATDWS {
    using System;
    using System.Collections.Generic;

    using SaiNode.Schema.SD;
    using Saitek.Devices;
    using Saitek.RATPro;

    /// <summary>
    /// The interface to the receiver and the wireless mouse behind it. Every request is a feature
    /// report: report 1, a command byte, a flags byte, then the data.
    /// </summary>
    public class RatDWSInterface
        : IDeviceInterface
    {
        /// <summary>
        /// The alias the branding control knows this device by.
        /// </summary>
        public const string RATDWS_ALIAS = "RATDWS";

        internal const int VendorId = 1848;
        internal const int ProductId = 3081;

        private const byte ReportId = 1;
        private const byte CommandFirmwareVersion = 2;
        private const byte CommandClearProfile = 3;
        private const byte CommandFactoryReset = 4;
        private const byte CommandSelectProfile = 5;

        private static readonly RatDWSInterface instance = new RatDWSInterface();

        /// <summary>
        /// The buttons, as the feature mapping stores them. Undefined is none of the stored values.
        /// </summary>
        public enum ButtonId : byte
        {
            UnSelected,
            RightMouseButton,
            ScrollWheelClick,
            Forwards,
            Back,
            PrecisionAimButton,
            DpiButton,
            ProfileButton,
            ThumbWheelLeft,
            ThumbWheelRight,
            ScrollWheelForwards,
            ScrollWheelBack,
            TileWheelLeft,
            TileWheelRight,
            Undefined = 0xFF,
        }

        public event EventHandler ProfileDeviceUpdated;

        public event EventHandler WirelessDeviceUpdated;

        public event EventHandler FactoryReset;

        public event EventHandler SelectedProfileChanged;

        public static RatDWSInterface Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The receiver that was accepted, or null.
        /// </summary>
        public ProfileDevice ProfileDevice { get; private set; }

        /// <summary>
        /// Whether the mouse answers, as the firmware check last found.
        /// </summary>
        public bool deviceAvaliable;

        /// <summary>
        /// The button the next profile write is for.
        /// </summary>
        public byte ButtonFor { get; set; }

        /// <summary>
        /// The programmable section of each button.
        /// </summary>
        public Dictionary<int, ControlAssignment> ControlAssignments { get; } = new Dictionary<int, ControlAssignment>();

        /// <summary>
        /// The profile slot in use, 1 to 5; setting it selects the slot on the mouse.
        /// </summary>
        public byte SelectedProfile
        {
            get
            {
                return m_selectedProfile;
            }

            set
            {
                m_selectedProfile = value;
                WriteFeature(CommandSelectProfile, value);
                SelectedProfileChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Assigns each programmable button its section and selects the first slot.
        /// </summary>
        public void Initialize()
        {
            ControlAssignments.Clear();
            for (ButtonId button = ButtonId.RightMouseButton; button <= ButtonId.TileWheelRight; button++)
            {
                ControlAssignments[ControlAssignments.Count] = new ControlAssignment()
                {
                    Id = (uint)button,
                    Role = PersistRole.EnumRoleType.eCommand,
                };
            }

            m_selectedProfile = 1;
        }

        /// <summary>
        /// From now on a receiver handed to IsDeviceValid is accepted.
        /// </summary>
        public void Start()
        {
            m_started = true;
        }

        /// <summary>
        /// No receiver is accepted any more.
        /// </summary>
        public void Uninitialize()
        {
            m_started = false;
        }

        /// <summary>
        /// Lets go of the accepted receiver.
        /// </summary>
        public void Dispose()
        {
            if (ProfileDevice != null)
            {
                ProfileDevice.Device.Unplugged -= Event_DeviceUnplugged;
                ProfileDevice = null;
            }

            deviceAvaliable = false;
        }

        /// <summary>
        /// Accepts the receiver once started; any other device is rejected.
        /// </summary>
        public bool IsDeviceValid(Device device)
        {
            if (!m_started || device.VendorId != VendorId || device.ProductId != ProductId)
            {
                return false;
            }

            Dispose();
            ProfileDevice = new ProfileDevice(device);
            device.Unplugged += Event_DeviceUnplugged;
            ProfileDeviceUpdated?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// The mouse's firmware version; 0 with no receiver or when the mouse does not answer.
        /// </summary>
        public ushort GetFirmwareVersion()
        {
            byte[] report = { ReportId, CommandFirmwareVersion, 0, 0, 0 };
            if (ProfileDevice == null || !ProfileDevice.Device.GetFeature(report))
            {
                return 0;
            }

            return (ushort)((report[3] << 8) | report[4]);
        }

        /// <summary>
        /// The receiver's firmware version; 0 with no receiver.
        /// </summary>
        public ushort GetDongleFirmwareVersion()
        {
            return ProfileDevice == null ? (ushort)0 : ProfileDevice.Device.ReleaseNumber;
        }

        /// <summary>
        /// Clears the selected profile slot on the mouse.
        /// </summary>
        public void ClearProfile()
        {
            WriteFeature(CommandClearProfile, SelectedProfile);
        }

        /// <summary>
        /// Resets the mouse to its factory defaults and raises FactoryReset.
        /// </summary>
        public void ResetToFactoryDefaults()
        {
            if (WriteFeature(CommandFactoryReset))
            {
                FactoryReset?.Invoke(this, EventArgs.Empty);
            }
        }

        public void FireWirelessDeviceUpdated()
        {
            WirelessDeviceUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Writes the report to the receiver, if there is one.
        /// </summary>
        public void SetFeature(byte[] report)
        {
            if (ProfileDevice != null)
            {
                ProfileDevice.Device.SetFeature(report);
            }
        }

        private bool WriteFeature(byte command, params byte[] data)
        {
            if (ProfileDevice == null)
            {
                return false;
            }

            byte[] report = new byte[data.Length + 3];
            report[0] = ReportId;
            report[1] = command;
            data.CopyTo(report, 3);
            SetFeature(report);
            return true;
        }

        private void Event_DeviceUnplugged(object sender, EventArgs e)
        {
            Dispose();
            ProfileDeviceUpdated?.Invoke(this, EventArgs.Empty);
        }

        private bool m_started;
        private byte m_selectedProfile = 1;
        // end class
    }
}
