/*
 * Each test gets the shared interface singleton and a fresh hardware service, and everything is
 * torn down afterwards. Tests run one at a time because both use the same singleton and the static
 * list of plugged devices, so parallel tests would see each other's devices.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RATDWS.Tests
{
    using System;
    using Saitek.Devices;

    /// <summary>
    /// Starts the device interface and the hardware service as Controller does, and unplugs every
    /// device afterwards.
    /// </summary>
    public abstract class DeviceFixture : IDisposable
    {
        protected DeviceFixture()
        {
            HardwareService = new RatDWSProfiledDeviceHardwareService() { Pid = 3081, Vid = 1848 };
            RatDWSInterface.Instance.Initialize();
            RatDWSInterface.Instance.Start();
            HardwareService.Initialize();
        }

        internal RatDWSProfiledDeviceHardwareService HardwareService { get; }

        protected static Device PlugReceiver()
        {
            // The vendor and product numbers match those given to the service at 308. The third
            // argument comes back from GetDongleFirmwareVersion.
            Device receiver = new Device(1848, 3081, 9);
            receiver.Plug();
            return receiver;
        }

        public void Dispose()
        {
            foreach (Device device in Device.PluggedDevices)
            {
                device.Unplug();
            }

            RatDWSInterface.Instance.Uninitialize();
            RatDWSInterface.Instance.Dispose();
            HardwareService.Uninitialize();
        }
    }
}
