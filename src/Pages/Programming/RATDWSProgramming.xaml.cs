/*
 * Hosts the Apply, Reset and profile-indicator buttons of the programming page and connects them
 * to the device interface singleton and to a remote profile item. The constructor wires up the
 * profile item's apply and context-menu events and the singleton's device-update events. The
 * device-update events recompute DeviceAvailable, which enables or disables the Apply button.
 * Initialize and Uninitialize must be called as a pair, because they add and remove the
 * language-change handler that re-applies the button text. Two further methods copy a control's
 * command or latched state into the matching programmable sections of a stored profile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using Saitek.Branding.Mainstream.Profiles;
using Saitek.ProfileControl.StoredProfiles;
using Saitek.CustomArgs;
using Saitek.Devices;
using RATDWS.Pages.Programming.PMW3389;

namespace RATDWS.Pages.Programming
{
    /// <summary>
    /// Interaction logic for RATDWSProgramming.xaml
    /// </summary>
    public partial class RATDWSProgramming : UserControl
    {
        #region Event_Apply_Click

        /// <summary>
        /// Handles events that carry HandledEventArgs, and the routed overload below does the same.
        /// Both mark the event handled before Apply runs.
        /// </summary>
        void Event_Apply_Click(object sender, HandledEventArgs e)
        {
            e.Handled = true;
            Apply();
        }

        void Event_Apply_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Apply();
        }

        #endregion Event_Apply_Click

        #region Fields

        /// <summary>
        /// The ref parameter is used only to subscribe to the profile item. C# overload resolution
        /// picks the Event_Apply_Click overload whose argument type matches the ApplyProfile
        /// delegate.
        /// </summary>
        public RATDWSProgramming(ref RemoteProfile profileItem)
        {
            InitializeComponent();

            // register for the apply event
            profileItem.ApplyProfile += Event_Apply_Click;

            // register for the context menu event
            profileItem.ContextMenuOpened += Event_ProfileItem_ContextMenuOpened;

            // subscribe to the ProfileDevUpdated event to update the device availability
            RatDWSInterface.Instance.ProfileDeviceUpdated += (sender, args) => UpdateDeviceAvailable();

            // subscribe to the profile wireless updated event to update the device availability
            RatDWSInterface.Instance.WirelessDeviceUpdated += delegate(object sender, EventArgs args)
            {
                UpdateDeviceAvailable();
            };
        }

        public void UpdateDeviceAvailable()
        {
            // Apply is enabled only when a profile device exists and the interface also reports it
            // available; if either condition fails, Apply is disabled.
            DeviceAvailable = RatDWSInterface.Instance.ProfileDevice != null && RatDWSInterface.Instance.deviceAvaliable;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Write-only property: it stores the value in mDeviceAvailable and mirrors it into
        /// w_apply.IsEnabled.
        /// </summary>
        public Boolean DeviceAvailable
        {
            set
            {
                mDeviceAvailable = value;
                w_apply.IsEnabled = mDeviceAvailable;
            }
        }

        /// <summary>
        /// Optional; when it is null, the Reset button does nothing.
        /// </summary>
        public Saitek.Branding.Mainstream.Programming ProgrammingParent { private get; set; }

        private Saitek.Devices.ProfileDevice ProfileDevice
        {
            get { return RatDWSInterface.Instance.ProfileDevice; }
        }

        private byte SelectedProfile
        {
            get { return m_selectedProfile; }
        }

        #endregion

        #region Methods

        public void Initialize()
        {
            ApplyLocalizationStrings();

            // register for the language changed event
            Saitek.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(Event_LanguagedChanged);
        }

        public void Uninitialize()
        {
            // un-register for the language changed event
            Saitek.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(Event_LanguagedChanged);
        }

        public void ApplyLocalizationStrings()
        {
            // buttons
            w_apply.Content = Localize.Apply.ToUpper();
            w_reset.Content = Localize.Reset.ToUpper();
            w_profileIndicator.Content = Localize.Profile.ToUpper();
        }

        private void Apply()
        {
            // ButtonFor is set before ExplorerHiddenAutoApply, so the value is already in place
            // when that call runs.
            RatDWSInterface.Instance.ButtonFor = 1;

            // write to all the profiles and then write to the device
            Saitek.Branding.Mainstream.Mainstream.Instance.ExplorerHiddenAutoApply();
        }

        /// <summary>
        /// Sets up the given profile item's context menu: testing is disabled, linking and
        /// set-as-default are enabled, and the Apply entry is hidden. A null item returns early.
        /// Any exception thrown by these setters is caught and ignored.
        /// </summary>
        private void UpdateContextMenu(RemoteProfile profileItem)
        {
            if (profileItem == null)
                return;

            try
            {
                profileItem.IsTestEnabled = false;
                profileItem.IsLinkToProgramEnabled = true;
                profileItem.IsSetAsDefaultEnabled = true;

                profileItem.ApplyMenuItem.Visibility = Visibility.Collapsed;
            }
            catch { }
        }

        /// <summary>
        /// Scans every control assignment and, for each one whose Id equals the control's Hid,
        /// writes a new assignment into the programmable section indexed by the dictionary key.
        /// Command roles build the assignment from the entry's Band, and directional roles build it
        /// from its DirectionalAxis. Other roles leave the section untouched. If several entries
        /// match, each updates its own section.
        /// </summary>
        private void Event_SetProgrammableSectionCommand(SaiNode.Schema.SD.ControlProgrammable control, Saitek.ProfileControl.StoredProfiles.Profile profile)
        {
            foreach (KeyValuePair<int, Saitek.RATPro.ControlAssignment> kvp in RatDWSInterface.Instance.ControlAssignments)
            {
                if (kvp.Value.Id != control.Hid)
                    continue;

                switch (kvp.Value.Role)
                {
                    case SaiNode.Schema.SD.PersistRole.EnumRoleType.eCommand:
                        profile.ProgrammableSections[kvp.Key].Assignment = control.Command((uint)kvp.Value.Band);
                        break;

                    case SaiNode.Schema.SD.PersistRole.EnumRoleType.eDirectional:
                        profile.ProgrammableSections[kvp.Key].Assignment = SaiNode.Schema.SD.Directional.GetCommand(control, kvp.Value.DirectionalAxis);
                        break;
                }
            }
        }

        /// <summary>
        /// For each assignment that matches the control's Hid, sets the Toggle flag when the
        /// control is latched and clears it otherwise. The bitwise operations leave all other
        /// section flags as they were.
        /// </summary>
        private void Event_SetProgrammableSectionFlag(SaiNode.Schema.SD.ControlButton control, Saitek.ProfileControl.StoredProfiles.Profile profile)
        {
            foreach (KeyValuePair<int, Saitek.RATPro.ControlAssignment> kvp in RatDWSInterface.Instance.ControlAssignments)
            {
                if (kvp.Value.Id != control.Hid)
                    continue;

                if (control.Latched)
                    profile.ProgrammableSections[kvp.Key].SectionFlags |= Saitek.ProfileControl.StoredProfiles.ProgrammableSection.Flags.Toggle;
                else
                    profile.ProgrammableSections[kvp.Key].SectionFlags &= ~Saitek.ProfileControl.StoredProfiles.ProgrammableSection.Flags.Toggle;
            }
        }

        #endregion Methods

        #region Delegates

        /// <summary>
        /// Re-applies the button text whenever the language changes; Initialize registers this
        /// handler.
        /// </summary>
        private void Event_LanguagedChanged(NoArgs args)
        {
            ApplyLocalizationStrings();
        }

        private void Event_Reset_Click(object sender, RoutedEventArgs e)
        {
            if(ProgrammingParent != null)
                ProgrammingParent.Reset();
        }

        private void Event_ProfileIndicator_Click(object sender, RoutedEventArgs e)
        {
            // Cycles the selected profile through 1 to 5. For example, 3 becomes 4, 0 becomes 1,
            // and 5 or any higher value wraps back to 1.
            if (RatDWSInterface.Instance.SelectedProfile < 5)
                RatDWSInterface.Instance.SelectedProfile++;
            else
                RatDWSInterface.Instance.SelectedProfile = 1;
        }

        private void Event_ProfileItem_ContextMenuOpened(Object sender, EventArgs e)
        {
            // Remembers the item whose menu opened. A sender that is not a RemoteProfile yields
            // null, which UpdateContextMenu ignores.
            m_profileItemContextMenu = sender as RemoteProfile;
            UpdateContextMenu(m_profileItemContextMenu);
        }

        #endregion Delegates

        #region Data

        private RemoteProfile m_profileItemContextMenu;
        private byte m_selectedProfile = 255;
        private Saitek.ProfileControl.StoredProfiles.Profile m_storedProfile = new Saitek.ProfileControl.StoredProfiles.Profile(14);
        private Boolean mDeviceAvailable;

        #endregion Data
    }
}
