/*
 * Checks the shared device interface against simulated devices. It should accept only the receiver
 * with the fixture's vendor and product numbers, and drop it on unplug or after Uninitialize. It
 * should also read firmware versions from the receiver and send it clear, factory-reset and
 * slot-selection reports in the order they were called.
 */
namespace RATDWS.Tests
{
    using System.Collections.Generic;
    using Saitek.Devices;
    using Xunit;

    public class RatDWSInterfaceTests : DeviceFixture
    {
        private readonly RatDWSInterface device = RatDWSInterface.Instance;

        [Fact]
        public void ReceiverIsAcceptedUntilUnplugged()
        {
            int updates = 0;
            device.ProfileDeviceUpdated += (sender, e) => updates++;

            Device receiver = PlugReceiver();
            Assert.Same(receiver, device.ProfileDevice.Device);
            Assert.Equal(1, updates);

            receiver.Unplug();
            Assert.Null(device.ProfileDevice);
            Assert.Equal(2, updates);
        }

        [Fact]
        public void OtherDevicesAndDevicesAfterUninitializeAreRejected()
        {
            // Each device differs from the receiver in one number only: the first in product, the
            // second in vendor.
            new Device(1848, 3082, 9).Plug();
            new Device(1849, 3081, 9).Plug();
            Assert.Null(device.ProfileDevice);

            device.Uninitialize();
            PlugReceiver();
            Assert.Null(device.ProfileDevice);
        }

        [Fact]
        public void FirmwareVersionsAreReadFromTheDevice()
        {
            Assert.Equal(0, device.GetFirmwareVersion());
            Assert.Equal(0, device.GetDongleFirmwareVersion());

            Device receiver = PlugReceiver();
            Assert.Equal(0, device.GetFirmwareVersion());
            Assert.Equal(9, device.GetDongleFirmwareVersion());

            // Answer bytes 0x00 then 0x19 read back as version 0x0019, so the first byte is the
            // high one.
            receiver.SetAnswer(2, 0x00, 0x19);
            Assert.Equal(0x0019, device.GetFirmwareVersion());
        }

        [Fact]
        public void ClearFactoryResetAndSlotSelectionReachTheDevice()
        {
            int resets = 0;
            device.FactoryReset += (sender, e) => resets++;
            Device receiver = PlugReceiver();

            device.SelectedProfile = 3;
            device.ClearProfile();
            device.ResetToFactoryDefaults();

            // Setting slot 3 sends 1,5,0,3 and clearing sends 1,3,0,3 for that slot. The factory
            // reset sends 1,4,0 with no slot byte.
            Assert.Equal(
                new List<byte[]> { new byte[] { 1, 5, 0, 3 }, new byte[] { 1, 3, 0, 3 }, new byte[] { 1, 4, 0 } },
                receiver.FeatureReports);
            Assert.Equal(1, resets);
        }

        [Fact]
        public void ClearAndFactoryResetWithoutDeviceDoNothing()
        {
            int resets = 0;
            device.FactoryReset += (sender, e) => resets++;

            // With no receiver plugged, neither call may raise FactoryReset.
            device.ClearProfile();
            device.ResetToFactoryDefaults();

            Assert.Equal(0, resets);
        }
    }
}
