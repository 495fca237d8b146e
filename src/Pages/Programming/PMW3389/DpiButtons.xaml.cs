/*
 * Lets the user choose which mouse button performs DPI cycle, DPI up and DPI down, using three
 * ButtonComboBox controls backed by a FeatureMapping. LoadFromSettings reads each assignment byte
 * from the mapping into the combo boxes, and it runs again whenever the mapping raises
 * ReloadMappingData. Each selection handler writes the chosen ButtonId back to the mapping as a
 * byte. SetFeaturePackets wraps the mapping's serialized buffers into outgoing reports, each with
 * a three-byte header. SettingReference must be set before loading, handling a selection change or
 * building packets, because all of them use it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using System.Xml;
using Saitek.Devices;

namespace RATDWS.Pages.Programming.PMW3389
{
    /// <summary>
    /// Interaction logic for DpiButtons.xaml
    /// </summary>
    public partial class DpiButtons : UserControl, Saitek.RATPro.IProfileSetting
    {
        #region Constructor/Destructor

        public DpiButtons()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public Saitek.Devices.FeatureMapping SettingReference
        {
            get { return m_featureMapping; }
            // Moves the ReloadMappingData subscription from the old mapping to the new one, so
            // only the current mapping can trigger a reload. Assigning null simply detaches from
            // the old mapping.
            set
            {
                if (m_featureMapping != null)
                    m_featureMapping.ReloadMappingData -= this.Event_ReloadMappingData;

                m_featureMapping = value;

                if (m_featureMapping != null)
                    m_featureMapping.ReloadMappingData += this.Event_ReloadMappingData;
            }
        }

        /// <summary>
        /// Forwards to the combo box's ButtonId dependency property, so setting this value also
        /// changes the visible selection. The Up and Down properties below work the same way.
        /// </summary>
        public RatDWSInterface.ButtonId DpiCycleButtonId
        {
            get { return w_dpiCycleSelection.ButtonId; }
            set { w_dpiCycleSelection.ButtonId = value; }
        }

        public RatDWSInterface.ButtonId DpiUpButtonId
        {
            get { return w_dpiUpSelection.ButtonId; }
            set { w_dpiUpSelection.ButtonId = value; }
        }

        public RatDWSInterface.ButtonId DpiDownButtonId
        {
            get { return w_dpiDownSelection.ButtonId; }
            set { w_dpiDownSelection.ButtonId = value; }
        }

        /// <summary>
        /// These are the values that Reset restores. The owner must assign them; otherwise they
        /// hold the enum's zero value.
        /// </summary>
        public RatDWSInterface.ButtonId DpiCycleDefault { get; set; }
        public RatDWSInterface.ButtonId DpiUpDefault { get; set; }
        public RatDWSInterface.ButtonId DpiDownDefault { get; set; }

        #endregion

        #region Methods

        public void ApplyLocalizationStrings()
        {
            // buttons
            w_reset.Content = Localize.ResetToDefaults.ToUpper();

            // dpi cycle
            w_dpiCycleTitle.Content = Localize.DpiCycle.ToUpper();
            w_dpiUpTitle.Content = Localize.DpiUp.ToUpper();
            w_dpiDownTitle.Content = Localize.DpiDown.ToUpper();

            w_description.Text = Localize.DpiButtons_FeatureMap_Description; 

            w_dpiCycleSelection.ApplyLocalizationStrings();
            w_dpiUpSelection.ApplyLocalizationStrings();
            w_dpiDownSelection.ApplyLocalizationStrings();
        }

        public void Reset()
        {
            // Each assignment goes through a combo box's ButtonId and changes its visible
            // selection. The Default properties themselves are left unchanged.
            DpiCycleButtonId = DpiCycleDefault;
            DpiUpButtonId = DpiUpDefault;
            DpiDownButtonId = DpiDownDefault;
        }
        #region RATPro.IProfileSetting Implementation

        public XmlNode Serialize(XmlDocument xmlDoc, XmlNode parent)
        {
            return null;
        }

        public Boolean Deserialize(XmlNode parent)
        {
            return true;
        }

        public List<byte[]> SetFeaturePackets()
        {
            List<byte[]> reports = new List<byte[]>();

            // Each buffer from the mapping becomes exactly one report, so an empty result from
            // Serialize gives an empty list.
            foreach (byte[] buffer in SettingReference.Serialize())
            {
                // The report is three bytes longer than the buffer, with the fixed bytes first.
                // For example, a 4-byte buffer b0..b3 becomes the 7-byte report 1, 6, 1, b0, b1,
                // b2, b3.
                byte[] outboundBuffer = new byte[buffer.Length + 3];

                outboundBuffer[0] = 1;
                outboundBuffer[1] = 6;
                outboundBuffer[2] = 1; // Flags

                for (int index = 0; index < buffer.Length; index++)
                    outboundBuffer[3 + index] = buffer[index];

                reports.Add(outboundBuffer);
            }

            return reports;
        }

        #endregion
        #endregion

        #region Methods

        public void LoadFromSettings()
        {
            Byte cycleButtonData;
            Byte upButtonData;
            Byte downButtonData;

            // Each stored byte is cast straight to ButtonId, so the mapping's byte values must
            // follow the enum's numbering. A byte that matches no case in ButtonComboBox leaves
            // that box's selection unchanged.
            SettingReference.GetFeatureAssignment(FeatureMapping.Id.DpiCycle, out cycleButtonData);
            DpiCycleButtonId = (RatDWSInterface.ButtonId)cycleButtonData;

            SettingReference.GetFeatureAssignment(FeatureMapping.Id.DpiUp, out upButtonData);
            DpiUpButtonId = (RatDWSInterface.ButtonId)upButtonData;

            SettingReference.GetFeatureAssignment(FeatureMapping.Id.DpiDown, out downButtonData);
            DpiDownButtonId = (RatDWSInterface.ButtonId)downButtonData;
        }

        public void SaveToSettings()
        {
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Updates the preview image first, then stores the newly selected button in the mapping as
        /// a byte. The Up and Down handlers below follow the same two steps.
        /// </summary>
        private void Event_DpiCycle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            w_dpiCycleSelection.SetImage(w_dpiCycleImage);
            SettingReference.SetFeatureAssignment((byte)DpiCycleButtonId, FeatureMapping.Id.DpiCycle);
        }

        private void Event_DpiUp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            w_dpiUpSelection.SetImage(w_dpiUpImage);
            SettingReference.SetFeatureAssignment((byte)DpiUpButtonId, FeatureMapping.Id.DpiUp);
        }

        private void Event_DpiDown_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            w_dpiDownSelection.SetImage(w_dpiDownImage);
            SettingReference.SetFeatureAssignment((byte)DpiDownButtonId, FeatureMapping.Id.DpiDown);
        }

        /// <summary>
        /// Lets the mapping push reloaded data into the combo boxes without the owner having to
        /// call LoadFromSettings.
        /// </summary>
        private void Event_ReloadMappingData(object sender, EventArgs e)
        {
            LoadFromSettings();
        }

        private void Event_Reset_Click(object sender, RoutedEventArgs e)
        {
            Reset();
        }

        #endregion Delegates

        #region Data

        FeatureMapping m_featureMapping; // Desc: slave feature mapping for taking care of all the save and load

        #endregion Data
    }
}
