/*
 * Keeps a bindable flag saying whether the hardware service currently reports a profiled device.
 * Initialize subscribes to ProfiledDeviceChanged and runs the handler once. Each call of the
 * handler recomputes the flag from the service's ProfiledDevice and raises PropertyChanged for
 * IsDeviceConnected. Uninitialize drops the subscription.
 */
namespace RATDWS.ViewModels
{
    using System;
    using System.ComponentModel;

    using Saitek.Branding.Mainstream.Services.Hardware;

    /// <summary>
    /// Follows the device the hardware service reports, for the Settings tab.
    /// </summary>
    public class CommonSettingsViewModel : INotifyPropertyChanged
    {
        private readonly ProfiledDeviceHardwareService m_hardwareService;

        private bool m_isDeviceConnected;

        public CommonSettingsViewModel(ProfiledDeviceHardwareService hardwareService)
        {
            this.m_hardwareService = hardwareService;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Whether a supported device is plugged in.
        /// </summary>
        public bool IsDeviceConnected
        {
            get { return this.m_isDeviceConnected; }
        }

        public void Initialize()
        {
            this.m_hardwareService.ProfiledDeviceChanged += this.Event_ProfiledDeviceChanged;
            // This first run picks up a device plugged in before Initialize; without it, the flag
            // stays false until the next change.
            this.Event_ProfiledDeviceChanged(this.m_hardwareService, EventArgs.Empty);
        }

        public void Uninitialize()
        {
            this.m_hardwareService.ProfiledDeviceChanged -= this.Event_ProfiledDeviceChanged;
        }

        private void Event_ProfiledDeviceChanged(object sender, EventArgs e)
        {
            this.m_isDeviceConnected = this.m_hardwareService.ProfiledDevice != null;
            // Raised on each call, even when the flag keeps its value.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsDeviceConnected)));
        }
        // end class
    }
}
