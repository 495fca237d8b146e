// Stand-in for the host's services: the hardware service that hands plugged devices to the plug-in,
// and the URL launcher.
namespace Saitek.Branding.Mainstream.Services.Hardware
{
    using System;
    using Saitek.Devices;

    /// <summary>
    /// From Initialize to Uninitialize, hands every plugged device to IsDeviceValid and reports the
    /// device it accepted until that device is unplugged.
    /// </summary>
    public abstract class ProfiledDeviceHardwareService
    {
        public event EventHandler ProfiledDeviceChanged;

        public int Vid { get; set; }

        public int Pid { get; set; }

        public Device ProfiledDevice { get; private set; }

        public abstract bool IsDeviceValid(Device device);

        public void Initialize()
        {
            Device.Plugged += Event_DevicePlugged;
            foreach (Device device in Device.PluggedDevices)
            {
                Event_DevicePlugged(device, EventArgs.Empty);
            }
        }

        public void Uninitialize()
        {
            Device.Plugged -= Event_DevicePlugged;
        }

        private void Event_DevicePlugged(object sender, EventArgs e)
        {
            Device device = (Device)sender;
            if (IsDeviceValid(device))
            {
                ProfiledDevice = device;
                device.Unplugged += Event_DeviceUnplugged;
                ProfiledDeviceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Event_DeviceUnplugged(object sender, EventArgs e)
        {
            ((Device)sender).Unplugged -= Event_DeviceUnplugged;
            if (sender == ProfiledDevice)
            {
                ProfiledDevice = null;
                ProfiledDeviceChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

namespace Saitek.Branding.Mainstream.Services.UrlLauncher
{
    using System.Diagnostics;

    public interface IUrlLauncher
    {
        void Launch(string url);
    }

    /// <summary>
    /// Opens the URL with the system's browser.
    /// </summary>
    public class SaitekUrlLauncher : IUrlLauncher
    {
        public void Launch(string url)
        {
            Process.Start(url);
        }
    }
}
