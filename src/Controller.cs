namespace RATDWS {
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;

    using PackageUpdate = Saitek.Branding.Mainstream.PackageUpdate;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;

    using Pr0fileEditorForms;
    using Properties;
    using RATDWS.Pages.Programming;
    using RATDWS.ViewModels;
    using RATDWS.Views;
    using Saitek;
    using Saitek.Branding.Mainstream.Services.Hardware;
    using Saitek.Branding.Mainstream.Services.UrlLauncher;
    using Saitek.CustomArgs;
    using Saitek.Interfaces;
    using Saitek.RATPro;
    using Saitek.RATPro.SlotIndication;

    /// <summary>
    /// Application state.
    /// </summary>
    public class Controller
        : IProfileDevice 
        , IControllerDllContainsSeed
    {
        /// <summary>
        /// The default controller profile directory.
        /// </summary>
        private static readonly string ControllerProfileDirectory = string.Concat(Folders.GalraZoRoot, @"\RATDWS");

        /// <summary>
        /// The default program profile link file.
        /// </summary>
        private static readonly string ProfileLinksFilename = string.Concat(ControllerProfileDirectory, @"\ProgramLinks.xml");

        /// <summary>
        /// Informs us once we've rendered everything to screen.
        /// </summary>
        private bool _visualsRendered;

        /// <summary>
        /// Gets a value indicating whether factory mode,
        /// which only shows and allows the user to reset the
        /// mouse. effectively undoes all gamer modifications.
        /// </summary>
        private bool IsFactorySetting
        {
            get
            {
                // Matches anywhere in the raw command line, so any argument containing this text
                // turns factory mode on. It is read again on every access rather than cached.
                return Environment.CommandLine.Contains(@"-factory");
            }
        }

        /// <summary>
        /// Programming tab of the user interface.
        /// </summary>
        private TabItem programmingTab;

        /// <summary>
        /// Settings tab of user interface.
        /// </summary>
        private TabItem settingsTab;

        /// <summary>
        /// Support tab of the user interface.
        /// </summary>
        private TabItem supportTab;

        /// <summary>
        /// Update tab of the user interface.
        /// </summary>
        private TabItem updateTab;

        /// <summary>
        /// The branding control, handles commands, profiles, links, skins et al.
        /// </summary>
        private Saitek.Branding.Mainstream.Mainstream _mainstream;

        /// <summary>
        /// The programming section of the user interface.
        /// </summary>
        private Saitek.Branding.Mainstream.Programming m_programming;

        /// <summary>
        /// The ratdws programming view.
        /// </summary>
        private RATDWSProgramming m_ratdwsProgramming;
        
        /// <summary>
        /// The settings view.
        /// </summary>
        private SettingsViewModel m_settingsVM;

        /// <summary>
        /// Assistant control to help validate profiles before upload/activation
        /// to hardware.
        /// </summary>
        private ProfileUpload m_profileUpload;

        /// <summary>
        /// The View used for the user interface under the Device settings tab.
        /// </summary>
        private SettingsView m_settingsView;

        /// <summary>
        /// The View used for the user interface under the Support tab.
        /// </summary>
        private SupportView m_supportView;

        /// <summary>
        /// provides the update/firmware/driver checking control/section
        /// of the Branding branded user interface.
        /// </summary>
        private PackageUpdate m_update;

        /// <summary>
        /// contains the view model.
        /// </summary>
        private CommonSettingsViewModel m_commonSettingsVM;

        /// <summary>
        /// if we receive a driver update we put the update tab on the UI
        /// and update it if the machine has updated drivers on it.
        /// </summary>
        private bool m_driverUpdateFound;

        /// <summary>
        /// much the same as DriverUpdateFound only refers to the
        /// detection of software updates. Effectively if we have
        /// both, it forces a single Software + Driver update presentation
        /// to the user.
        /// </summary>
        private bool m_softwareUpdateFound;

        /// <summary>
        /// the service used to launch links to web pages.
        /// </summary>
        private IUrlLauncher m_urlService;

        /// <summary>
        /// the service used to interact with monitoring plugged in 
        /// devices.
        /// </summary>
        private ProfiledDeviceHardwareService m_hardwareService;

        /// <summary>
        /// Installs seeds
        /// </summary>
        public void InstallSeed()
        {
            Saitek.DeviceSeeds.Seeds.Instance.AddSeed(Resources.Seed);
        }

        /// <summary>
        /// Never called, IProfileDevice interface enforces this.
        /// </summary>
        public ReadOnlyCollection<IProfileView> Views()
        {
            // Never called.
            return null;
        }

        /// <summary>
        /// Not used, a requirement of interface.
        /// </summary>
        public ReadOnlyCollection<IProfileView> Views(string skinId)
        {
            // Not used, a requirement of interface.
            return null;
        }

        public void SetTopWarning()
        {
            if (RatDWSInterface.Instance.ProfileDevice == null)
            {
                // A missing profile device is checked first, so this message wins even when the
                // availability flag is also false.
                _mainstream.TopWarning = "Supported mouse not detected.";
            }
            else if (RatDWSInterface.Instance.deviceAvaliable == false)
            {
                // The device is known but not answering; the availability flag is set from the
                // mouse firmware version read in CheckForFirmwareUpdate.
                _mainstream.TopWarning = "Wireless mouse power off or is sleeping.";
            }
            else
            {
                // An empty warning means a supported mouse is present and responding.
                _mainstream.TopWarning = "";
            }
            Trace.WriteLine("SetTopWarning " + _mainstream.TopWarning);

        }
        /// <summary>
        /// Builds the main UI for the application.
        /// </summary>
        public IApplicationView ApplicationView(string skinId)
        {
            // Must run before any view model is built, because the settings and support views take
            // the hardware and URL services created here.
            SetupDependencies();

            Saitek.Branding.Mainstream.Profiles.RemoteProfile mediator =
                new Saitek.Branding.Mainstream.Profiles.RemoteProfile();

            // register the TabItem pages...

            _mainstream = new Saitek.Branding.Mainstream.Mainstream(RatDWSInterface.RATDWS_ALIAS);
            _mainstream.DeviceLogo = Resources.RATDWS_logo;
            _mainstream.Explorer.Mediator = mediator;
            // Setting the Mainstream class to not allow clearing as a button doesn't exist for it.
            _mainstream.ClearButton.Visibility = Visibility.Collapsed;
            _mainstream.Explorer.ProfileRootDirectory = Controller.ControllerProfileDirectory;
            _mainstream.Explorer.ProfileLinksFilename = Controller.ProfileLinksFilename;
            _mainstream.Explorer.Mediator = mediator;
            _mainstream.Explorer.DefaultProfileData = Resources.Default;

            // Starts with the not-detected warning shown; SetTopWarning replaces it once device
            // events arrive.
            _mainstream.TopWarning = "Supported mouse not detected.";
            _mainstream.TopWarningVisibility = Visibility.Visible;
            _mainstream.DriverVersionVisibility = Visibility.Collapsed;

            // Register on view initialized and uninitialized events.
            _mainstream.ViewInitialized += Event_ViewInitialized;
            // Both handlers are attached before the factory-mode early return, so factory mode
            // still initialises and tears down the device interface.
            _mainstream.ViewUninitialized += Event_ViewUninitialized;
            // Device start-up is deferred to the first non-zero size, which is when the control is
            // actually on screen.
            _mainstream.SizeChanged += Event_Mainstream_SizeChanged;

            if (IsFactorySetting)
            {
                // Factory mode adds only this single page under the programming slot and returns.
                // None of the tab fields or child views are created, so every later use of them
                // must be guarded by IsFactorySetting.
                var factoryUpdateView = this._mainstream.AddPage((int)PageNumbers.Programming);
                factoryUpdateView.Header = "Factory Settings";
                factoryUpdateView.Content = new FactoryUpdate();
                return _mainstream;
            }

            // The directory must exist before the explorer and upload assistant look for profiles
            // in it.
            CheckAndCreateControlerProfileDirectory();

            // Add the LED indication to the top right of the branding control
            ProfileSlotIndicator slotIndicator = new ProfileSlotIndicator(RatDWSInterface.Instance, new FourColour());
            slotIndicator.HorizontalAlignment = HorizontalAlignment.Right;
            slotIndicator.VerticalAlignment = VerticalAlignment.Top;
            slotIndicator.Margin = new Thickness(0, 4, 50, 0);
            _mainstream.AddUIElement(slotIndicator);

            // Add the profile upload assistant to the branding control; we keep a reference
            // so we can request the updating of loaded profiles.
            m_profileUpload = new ProfileUpload(1, 5, new FourColour(), RatDWSInterface.Instance, false);
            _mainstream.AddExplorerUIElement(m_profileUpload);

            // Monitor when the explorer shows and the programming page appears...
            _mainstream.Explorer_IsVisible_Changed += this.Event_Explorer_IsVisible_Changed;

            // Programming
            this.m_ratdwsProgramming = new RATDWSProgramming(ref mediator);
            this.m_programming = new Saitek.Branding.Mainstream.Programming();
            this.m_ratdwsProgramming.ProgrammingParent = m_programming;
            programmingTab = _mainstream.AddPage((int)PageNumbers.Programming);
            m_programming.CommandEditor.EnableAdvancedEditor = true;
            m_programming.DeviceProgrammingSection = m_ratdwsProgramming;
            programmingTab.Content = m_programming;

            // Settings
            // Device Settings
            settingsTab = _mainstream.AddPage((int)PageNumbers.Settings);
            m_settingsView = new SettingsView();
            // Needs m_hardwareService, so SetupDependencies must have run first.
            this.m_commonSettingsVM = new CommonSettingsViewModel(this.m_hardwareService);
            this.m_settingsVM = new SettingsViewModel(
                                    new ProfileSettingsViewModel(),
                                    this.m_commonSettingsVM);
            m_settingsView.DataContext = this.m_settingsVM;
            settingsTab.Content = m_settingsView;

            // Support
            supportTab = _mainstream.AddPage((int)PageNumbers.Support);
            this.m_supportView = new SupportView();
            this.m_supportView.DataContext = 
                new SupportViewModel(
                            this.m_urlService);
            supportTab.Content = this.m_supportView;

            // Update Firmware/Driver
            updateTab = _mainstream.AddPage((int)PageNumbers.Update);
            m_update = new PackageUpdate();
            updateTab.Content = m_update;
            // Hidden until Event_UpdateInformation reports an available driver or software update.
            updateTab.Visibility = Visibility.Collapsed;
            m_update.UpdateInformation += Event_UpdateInformation;

            // Must come after every tab is created, because it writes all four tab headers.
            ApplyLocalizationStrings();

            return _mainstream;
        }

        private enum PageNumbers
        {
            Programming,
            Settings,
            Support,
            Update,
        }
 
        /// <summary>
        /// Shows a MessageBox with the specified caption and text.
        /// </summary>
        /// <remarks>The title and text supplied need to be
        /// sent through a translator, and be localized.</remarks>
        /// <param name="title">The title of the MessageBox.</param>
        /// <param name="text">The message text of the MessageBox.</param>
        /// <returns>MessageBox used to display the dialog.</returns>
        internal static Saitek.Branding.Mainstream.MessageBox MessageBox(string title, string text)
        {
            return Saitek.Branding.Mainstream.MessageBox.Show(title, text);
        }


        /// <summary>
        /// Sets up the services that the Controller's views will
        /// use.
        /// </summary>
        private void SetupDependencies()
        {
            this.m_urlService = new SaitekUrlLauncher();
            this.m_hardwareService =
                   new RatDWSProfiledDeviceHardwareService()
                   {
                       Pid = RatDWSInterface.ProductId,
                       Vid = RatDWSInterface.VendorId
                   };
        }

        /// <summary>
        /// Localizes the languages.
        /// </summary>
        private void ApplyLocalizationStrings()
        {
            // Also runs in factory mode, which is why it sits outside the guard; the tab fields
            // are null there.
            UpdateFirmwareVersion();
            if (!IsFactorySetting)
            {
                programmingTab.Header = Localize.Programming.ToUpper();
                settingsTab.Header = Localize.Settings.ToUpper();
                supportTab.Header = Localize.Support.ToUpper();
                updateTab.Header = Localize.Update.ToUpper();
            }
        }

        /// <summary>
        /// Checks whether the controller profile director(ies) exist,
        /// if not it creates them.
        /// </summary>
        private void CheckAndCreateControlerProfileDirectory()
        {
            if (!Directory.Exists(ControllerProfileDirectory))
            {
                Directory.CreateDirectory(ControllerProfileDirectory);
            }
        }

        /// <summary>
        /// Retrieves the firmware version and displays it on the UI.
        /// </summary>
        private void UpdateFirmwareVersion()
        {
            ushort version = RatDWSInterface.Instance.GetFirmwareVersion();
            // A version of zero is treated as no mouse answering, so the firmware text is cleared
            // rather than shown as 0000.
            if (version != 0)
            {
                // Formats the version as four hex digits, for example 25 displays as 0019.
                Saitek.Branding.Mainstream.Mainstream.Instance.FirmwareVersionString = "PMW3389 - " + Localize.FirmwareVersion + " - " + String.Format("{0:X4}", version);
            }
            else
            {
                Saitek.Branding.Mainstream.Mainstream.Instance.FirmwareVersionString = String.Empty;
            }
        }

        /// <summary>
        /// Checks for available updates.
        /// </summary>
        private void CheckForUpdates()
        {
            // Uses the calling assembly's version, which is this assembly only while the method is
            // called from within it.
            Version appVersion = Assembly.GetCallingAssembly().GetName().Version;
            this.m_update.CheckForUpdatedPackage(
                Resources.PackageUpdateUrl, 
                RatDWSInterface.VendorId, 
                RatDWSInterface.ProductId, 
                appVersion, 
                PackageUpdate.PackageType.Driver);
        }

        /// <summary>
        /// Checks for a mouse firmware update. 
        /// </summary>
        private void CheckForFirmwareUpdate()
        {
            // Resolves the updater relative to the folder of the entry executable, not the current
            // working directory.
            Uri uri = new Uri(Assembly.GetEntryAssembly().GetName().CodeBase);

            var firmwareToolPath =
                Path.Combine(new FileInfo(uri.LocalPath).Directory.FullName, "GALRAZO RAT DWS Firmware Update Tool.exe");

            FileVersionInfo.GetVersionInfo(firmwareToolPath);

            ushort dongleVersion = RatDWSInterface.Instance.GetDongleFirmwareVersion();
            ushort mouseVersion = RatDWSInterface.Instance.GetFirmwareVersion();

            // This availability flag drives the power-off or sleeping warning in SetTopWarning,
            // raised through the event fired just below.
            if (mouseVersion == 0)
            {
                RatDWSInterface.Instance.deviceAvaliable = false;
            }
            else
            {
                RatDWSInterface.Instance.deviceAvaliable = true;
            }
            RatDWSInterface.Instance.FireWirelessDeviceUpdated();

            if (mouseVersion > 0)
            {
                // The updater starts when either the mouse firmware is below 25 or the dongle
                // firmware is below 9. A zero mouse version skips it entirely.
                if (mouseVersion < 25 || dongleVersion < 9)
                {
                    try
                    {

                        // Skips the launch when an updater process with this name is already
                        // running, so repeated device events cannot start a second copy.
                        if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension("GALRAZO RAT DWS Firmware Update Tool.exe")).Length == 0)
                        {
                            Process process = Process.Start(firmwareToolPath);

                            if (null != process && !process.HasExited)
                            {
                                // Blocks the calling thread, normally the UI thread, until the
                                // updater exits.
                                process.WaitForExit();
                            }
                        }
                    }
                    catch
                    {
                    }
                }

            }
        }
        

        /// <summary>
        /// check for updates. update firmware etc
        /// </summary>
        private void Event_ViewInitialized(object sender, EventArgs e)
        {
            // Interface initialisation comes before subscribing, so the handlers see an
            // initialised interface.
            RatDWSInterface.Instance.Initialize();

            RatDWSInterface.Instance.ProfileDeviceUpdated +=
               this.Event_ProfileDeviceUpdated;
            RatDWSInterface.Instance.WirelessDeviceUpdated +=
                 this.Event_WirelessDeviceUpdated;
            RatDWSInterface.Instance.FactoryReset +=
                this.Event_FactoryReset;

            // if the user changes language inform us so we can
            // update all localized strings.
            Saitek.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(
                Event_LanguageChanged);


            Saitek.ProfileEvents.EventsInstance.Events.Command_ClearProfile.Register(
                this.Event_ClearProfile);

            // In factory mode these child views were never created and are null.
            if (false == IsFactorySetting)
            {
                // initialize some child views...
                this.m_programming.Initialize();
                this.m_ratdwsProgramming.Initialize();
                this.m_commonSettingsVM.Initialize();
                this.m_supportView.Initialize();
                this.m_update.Initialize();
                this.m_profileUpload.Initialize();
            }
        }

        /// <summary>
        /// Uninitializes some of the code.
        /// </summary>
        private void Event_ViewUninitialized(object sender, EventArgs e)
        {
            // Teardown mirrors Event_ViewInitialized; the child views are again touched only
            // outside factory mode.
            RatDWSInterface.Instance.Uninitialize();

            RatDWSInterface.Instance.ProfileDeviceUpdated -=
                Event_ProfileDeviceUpdated;
            RatDWSInterface.Instance.WirelessDeviceUpdated -=
                this.Event_WirelessDeviceUpdated;
            RatDWSInterface.Instance.FactoryReset -=
                this.Event_FactoryReset;
            RatDWSInterface.Instance.Dispose();

            this.m_hardwareService.Uninitialize();

            Saitek.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(
                Event_LanguageChanged);

            Saitek.ProfileEvents.EventsInstance.Events.Command_ClearProfile.Unregister(
                 this.Event_ClearProfile);

            if (false == IsFactorySetting)
            {
                this.m_programming.Uninitialize();
                this.m_ratdwsProgramming.Uninitialize();
                this.m_commonSettingsVM.Uninitialize();
                this.m_supportView.Uninitialize();
                this.m_update.Uninitialize();
                this.m_profileUpload.Uninitialize();
            }
        }

        /// <summary>
        /// Helper called when factory reset requested.
        /// </summary>
        private void Event_FactoryReset(object sender, EventArgs e)
        {
            // Factory mode never creates m_programming.
            if (false == IsFactorySetting)
            {
                m_programming.Reset();
            }
        }

        /// <summary>
        /// receives updates about changes to the wireless device.
        /// </summary>
        private void Event_WirelessDeviceUpdated(
            object sender,
            EventArgs e)
        {
            SetTopWarning();
        }

        /// <summary>
        /// received when the device is plugged in/unplugged. Updates
        /// the UI to ensure the device is supported.
        /// </summary>
        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            UpdateFirmwareVersion();
            if (false == IsFactorySetting)
            {
                if (null == RatDWSInterface.Instance.ProfileDevice)
                {
                    this._mainstream.ClearButton.IsEnabled = false;
                }
                else
                {
                    this._mainstream.ClearButton.IsEnabled = true;
                    // Runs only with a device present and may block on the external updater before
                    // the update check and warning refresh that follow.
                    CheckForFirmwareUpdate();
                }


                // Runs on every plug or unplug outside factory mode, whether or not a device is
                // present.
                CheckForUpdates();
            }
            // Runs last, after CheckForFirmwareUpdate may have changed the availability flag.
            SetTopWarning();
        }

        /// <summary>
        /// applies localization and retranslates the views.
        /// </summary>
        private void Event_LanguageChanged(NoArgs args)
        {
            this.ApplyLocalizationStrings();
            // The update control carries its own strings, so it is relocalised separately; factory
            // mode never creates it.
            if (false == IsFactorySetting)
            {
                this.m_update.ApplyLocalizationStrings();
            }
        }

        /// <summary>
        /// Clears the profile from hardware.
        /// </summary>
        private void Event_ClearProfile(NoArgs args)
        {
            RatDWSInterface.Instance.ClearProfile();
        }

        /// <summary>
        /// Power users can view the support tab which exposes
        /// the update services. Monitor the branding control
        /// and reveal the different tabs.
        /// </summary>
        private void Event_UpdateInformation(
              object sender,
              Saitek.Branding.Mainstream.UpdateInformationEventArgs e)
        {
            switch (e.PackageType)
            {
                case PackageUpdate.PackageType.Driver:
                    // The latest result of each kind is kept, so the tab stays visible while
                    // either the driver or software check reports an update.
                    this.m_driverUpdateFound = e.UpdateAvaiable;
                    break;
                case PackageUpdate.PackageType.Software:
                    this.m_softwareUpdateFound = e.UpdateAvaiable;
                    break;
                default: break;
            }

            // evaluate the cummulative results of the update checks...
            if (this.m_driverUpdateFound
                || this.m_softwareUpdateFound)
            {
                this.updateTab.Visibility = Visibility.Visible;
            }
            else
            {
                this.updateTab.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Monitors when we get changed size.
        /// </summary>
        private void Event_Mainstream_SizeChanged(
            object sender,
            SizeChangedEventArgs e)
        {
            // A zero or near-zero width or height means the control has not yet been laid out.
            if (Math.Abs(e.NewSize.Width) > 0.0001)
            {
                if (Math.Abs(e.NewSize.Height) > 0.0001)
                {
                    // Start-up runs once; later resizes never restart the device interface or the
                    // hardware monitor.
                    if (false == this._visualsRendered)
                    {
                        this._visualsRendered = true;
                        // The interface starts before the hardware service begins watching for
                        // devices.
                        RatDWSInterface.Instance.Start();
                        this.m_hardwareService.Initialize();
                    }
                }
            }
        }

        /// <summary>
        /// Monitors when the explorer appears.
        /// </summary>
        private void Event_Explorer_IsVisible_Changed(
            object sender, 
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // we update the profile loaded slots, incase
            // the user hardproofed stuff....
            this.m_profileUpload.UpdateLoadedProfiles();
        }
        // end class
    }
}
