// Stand-in for the host's RAT Pro controls: the profile slot indicator, the profile upload assistant,
// the device interface both take, and the profile settings and control assignments.
namespace Saitek.RATPro
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Xml;
    using SaiNode.Schema.SD;

    /// <summary>
    /// The device interface the slot indicator and the upload assistant work through.
    /// </summary>
    public interface IDeviceInterface
    {
        event EventHandler SelectedProfileChanged;

        byte SelectedProfile { get; }

        void SetFeature(byte[] report);
    }

    /// <summary>
    /// A profile setting the host writes and sends to the device.
    /// </summary>
    public interface IProfileSetting
    {
        XmlNode Serialize(XmlDocument xmlDoc, XmlNode parent);

        bool Deserialize(XmlNode parent);

        List<byte[]> SetFeaturePackets();
    }

    /// <summary>
    /// The four slot colours; the host's drawing is not rebuilt.
    /// </summary>
    public class FourColour
    {
    }

    /// <summary>
    /// Which control a programmable section belongs to, and how.
    /// </summary>
    public class ControlAssignment
    {
        public uint Id { get; set; }

        public PersistRole.EnumRoleType Role { get; set; }

        public int Band { get; set; }

        public int DirectionalAxis { get; set; }
    }

    /// <summary>
    /// Shows the profile slots and sends profile settings to the device.
    /// </summary>
    public class ProfileUpload : TextBlock
    {
        private readonly int m_first;
        private readonly int m_last;
        private readonly IDeviceInterface m_deviceInterface;

        public ProfileUpload(int first, int last, FourColour colours, IDeviceInterface deviceInterface, bool isTestEnabled)
        {
            m_first = first;
            m_last = last;
            m_deviceInterface = deviceInterface;
        }

        public void Initialize()
        {
            m_deviceInterface.SelectedProfileChanged += Event_SelectedProfileChanged;
            UpdateLoadedProfiles();
        }

        public void Uninitialize()
        {
            m_deviceInterface.SelectedProfileChanged -= Event_SelectedProfileChanged;
        }

        public void UpdateLoadedProfiles()
        {
            Text = "Profiles " + m_first + "-" + m_last + ", loaded: " + m_deviceInterface.SelectedProfile;
        }

        /// <summary>
        /// Sends the setting's feature packets to the device.
        /// </summary>
        internal void Upload(IProfileSetting setting)
        {
            foreach (byte[] report in setting.SetFeaturePackets())
            {
                m_deviceInterface.SetFeature(report);
            }
        }

        private void Event_SelectedProfileChanged(object sender, EventArgs e)
        {
            UpdateLoadedProfiles();
        }
    }
}

namespace Saitek.RATPro.SlotIndication
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// Shows the selected profile slot.
    /// </summary>
    public class ProfileSlotIndicator : TextBlock
    {
        private readonly IDeviceInterface m_deviceInterface;

        public ProfileSlotIndicator(IDeviceInterface deviceInterface, FourColour colours)
        {
            m_deviceInterface = deviceInterface;
            m_deviceInterface.SelectedProfileChanged += Event_SelectedProfileChanged;
            Text = "P" + m_deviceInterface.SelectedProfile;
        }

        private void Event_SelectedProfileChanged(object sender, EventArgs e)
        {
            Text = "P" + m_deviceInterface.SelectedProfile;
        }
    }
}
