// Stand-in for the host's branding control: the frame a plug-in's pages, explorer and warnings are
// shown in. Profile files and the host's drawing are not rebuilt.
namespace Saitek.Branding.Mainstream
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using Saitek.Branding.Mainstream.Profiles;
    using Saitek.Interfaces;
    using Saitek.ProfileEvents;
    using Saitek.RATPro;

    /// <summary>
    /// The branding control.
    /// </summary>
    public class Mainstream : UserControl, IApplicationView
    {
        private readonly TextBlock w_topWarning = new TextBlock();
        private readonly TextBlock w_firmwareVersion = new TextBlock();
        private readonly TextBlock w_driverVersion = new TextBlock { Text = "Driver" };
        private readonly Image w_logo = new Image { Height = 32 };
        private readonly TabControl w_pages = new TabControl();
        private readonly Grid w_overlay = new Grid();
        private byte[] m_deviceLogo;

        public Mainstream(string alias)
        {
            Instance = this;
            ClearButton = new Button { Content = "Clear" };
            ClearButton.Click += (sender, e) => EventsInstance.Events.Command_ClearProfile.Raise();
            Explorer = new ProfileExplorer();
            Explorer.IsVisibleChanged += (sender, e) => Explorer_IsVisible_Changed?.Invoke(this, e);

            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(w_logo);
            header.Children.Add(new TextBlock { Text = alias });
            header.Children.Add(w_firmwareVersion);
            header.Children.Add(w_driverVersion);
            header.Children.Add(ClearButton);

            DockPanel layout = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            DockPanel.SetDock(w_topWarning, Dock.Top);
            DockPanel.SetDock(Explorer, Dock.Left);
            layout.Children.Add(header);
            layout.Children.Add(w_topWarning);
            layout.Children.Add(Explorer);
            layout.Children.Add(w_pages);
            w_overlay.Children.Add(layout);
            Content = w_overlay;

            Loaded += (sender, e) => ViewInitialized?.Invoke(this, EventArgs.Empty);
            Unloaded += (sender, e) => ViewUninitialized?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ViewInitialized;

        public event EventHandler ViewUninitialized;

        public event DependencyPropertyChangedEventHandler Explorer_IsVisible_Changed;

        public static Mainstream Instance { get; private set; }

        public ProfileExplorer Explorer { get; }

        /// <summary>
        /// Raises Command_ClearProfile when clicked.
        /// </summary>
        public Button ClearButton { get; }

        /// <summary>
        /// The device's logo, as PNG data.
        /// </summary>
        public byte[] DeviceLogo
        {
            get
            {
                return m_deviceLogo;
            }

            set
            {
                m_deviceLogo = value;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(value);
                image.EndInit();
                w_logo.Source = image;
            }
        }

        public string TopWarning
        {
            get { return w_topWarning.Text; }
            set { w_topWarning.Text = value; }
        }

        public Visibility TopWarningVisibility
        {
            get { return w_topWarning.Visibility; }
            set { w_topWarning.Visibility = value; }
        }

        public Visibility DriverVersionVisibility
        {
            get { return w_driverVersion.Visibility; }
            set { w_driverVersion.Visibility = value; }
        }

        public string FirmwareVersionString
        {
            get { return w_firmwareVersion.Text; }
            set { w_firmwareVersion.Text = value; }
        }

        /// <summary>
        /// Adds a tab at the page's place among those already added.
        /// </summary>
        public TabItem AddPage(int page)
        {
            TabItem tab = new TabItem();
            w_pages.Items.Insert(Math.Min(page, w_pages.Items.Count), tab);
            return tab;
        }

        /// <summary>
        /// Lays the element over the branding control.
        /// </summary>
        public void AddUIElement(UIElement element)
        {
            w_overlay.Children.Add(element);
        }

        public void AddExplorerUIElement(UIElement element)
        {
            Explorer.Children.Add(element);
        }

        /// <summary>
        /// The host writes every profile and sends it to the device. The stand-in writes no profile
        /// files: it hands each profile setting on its pages to the upload assistants in the explorer,
        /// which send its feature packets to the device.
        /// </summary>
        public void ExplorerHiddenAutoApply()
        {
            foreach (ProfileUpload upload in Explorer.Children.OfType<ProfileUpload>())
            {
                foreach (IProfileSetting setting in ProfileSettings(w_pages))
                {
                    upload.Upload(setting);
                }
            }
        }

        private static IEnumerable<IProfileSetting> ProfileSettings(DependencyObject parent)
        {
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is IProfileSetting)
                {
                    yield return (IProfileSetting)child;
                }

                foreach (IProfileSetting setting in ProfileSettings(child))
                {
                    yield return setting;
                }
            }
        }
    }

    /// <summary>
    /// The profile explorer's area. The host keeps its profiles in the files named here.
    /// </summary>
    public class ProfileExplorer : StackPanel
    {
        private ClassicProfile m_mediator;

        public string ProfileRootDirectory { get; set; }

        public string ProfileLinksFilename { get; set; }

        public string DefaultProfileData { get; set; }

        /// <summary>
        /// A remote profile's context menu becomes the explorer's.
        /// </summary>
        public ClassicProfile Mediator
        {
            get
            {
                return m_mediator;
            }

            set
            {
                m_mediator = value;
                ContextMenu = (value as RemoteProfile)?.ContextMenu;
            }
        }
    }

    /// <summary>
    /// The programming section: the host's command editor beside the plug-in's own section. The
    /// host's command programming is not rebuilt.
    /// </summary>
    public class Programming : UserControl
    {
        public CommandEditor CommandEditor { get; } = new CommandEditor();

        public UIElement DeviceProgrammingSection
        {
            get { return Content as UIElement; }
            set { Content = value; }
        }

        /// <summary>
        /// The host loads the profile's commands here; the stand-in holds none.
        /// </summary>
        public void Initialize()
        {
        }

        public void Uninitialize()
        {
        }

        /// <summary>
        /// The host resets the profile's commands here.
        /// </summary>
        public void Reset()
        {
        }
    }

    public class CommandEditor
    {
        public bool EnableAdvancedEditor { get; set; }
    }

    /// <summary>
    /// The update section: checks for a newer driver or software package.
    /// </summary>
    public class PackageUpdate : UserControl
    {
        public PackageUpdate()
        {
            ApplyLocalizationStrings();
        }

        public enum PackageType
        {
            Driver,
            Software,
        }

        public event EventHandler<UpdateInformationEventArgs> UpdateInformation;

        public void Initialize()
        {
            ApplyLocalizationStrings();
        }

        public void Uninitialize()
        {
        }

        public void ApplyLocalizationStrings()
        {
            Content = Pr0fileEditorForms.Localize.Update;
        }

        /// <summary>
        /// Reads the newest version from the URL and reports whether it is newer than the version
        /// given; a URL that cannot be read means no update.
        /// </summary>
        public void CheckForUpdatedPackage(string url, int vid, int pid, Version version, PackageType type)
        {
            bool newer = false;
            try
            {
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    newer = new Version(client.DownloadString(url).Trim()) > version;
                }
            }
            catch (Exception)
            {
                // Unreadable or not a version: no update.
            }

            UpdateInformation?.Invoke(this, new UpdateInformationEventArgs(type, newer));
        }
    }

    public class UpdateInformationEventArgs : EventArgs
    {
        public UpdateInformationEventArgs(PackageUpdate.PackageType packageType, bool updateAvaiable)
        {
            PackageType = packageType;
            UpdateAvaiable = updateAvaiable;
        }

        public PackageUpdate.PackageType PackageType { get; }

        public bool UpdateAvaiable { get; }
    }

    /// <summary>
    /// The host's message box.
    /// </summary>
    public class MessageBox : Window
    {
        public static MessageBox Show(string title, string text)
        {
            MessageBox box = new MessageBox
            {
                Title = title,
                Content = new TextBlock { Text = text, Margin = new Thickness(16) },
                SizeToContent = SizeToContent.WidthAndHeight,
            };
            box.ShowDialog();
            return box;
        }
    }
}

namespace Saitek.Branding.Mainstream.Profiles
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;

    /// <summary>
    /// The mediator between the profile explorer and a plug-in.
    /// </summary>
    public class ClassicProfile
    {
    }

    /// <summary>
    /// A mediator whose profiles are applied by the plug-in: the explorer's context menu raises
    /// ContextMenuOpened, and its Apply item raises ApplyProfile.
    /// </summary>
    public class RemoteProfile : ClassicProfile
    {
        public RemoteProfile()
        {
            ApplyMenuItem = new MenuItem { Header = "Apply" };
            ApplyMenuItem.Click += (sender, e) => ApplyProfile?.Invoke(this, new HandledEventArgs());
            ContextMenu = new ContextMenu();
            ContextMenu.Items.Add(ApplyMenuItem);
            ContextMenu.Opened += (sender, e) => ContextMenuOpened?.Invoke(this, EventArgs.Empty);
        }

        public event HandledEventHandler ApplyProfile;

        public event EventHandler ContextMenuOpened;

        public ContextMenu ContextMenu { get; }

        public MenuItem ApplyMenuItem { get; }

        public bool IsTestEnabled { get; set; }

        public bool IsLinkToProgramEnabled { get; set; }

        public bool IsSetAsDefaultEnabled { get; set; }
    }
}
