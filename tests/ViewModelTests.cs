/*
 * Checks two view models. The support view model passes the support URL from resources to its
 * launcher. The common settings view model tracks the receiver's connection through the hardware
 * service until it is uninitialized. A launcher that records URLs lets the test see the call
 * without opening a browser.
 */
namespace RATDWS.Tests
{
    using System.Collections.Generic;
    using RATDWS.Properties;
    using RATDWS.ViewModels;
    using Saitek.Branding.Mainstream.Services.UrlLauncher;
    using Saitek.Devices;
    using Xunit;

    public class ViewModelTests : DeviceFixture
    {
        [Fact]
        public void SupportLinkOpensTheSupportUrl()
        {
            RecordingLauncher launcher = new RecordingLauncher();

            new SupportViewModel(launcher).OpenSupport();

            Assert.Equal(new[] { Resources.SupportUrl }, launcher.Urls);
        }

        [Fact]
        public void CommonSettingsFollowTheReceiverUntilUninitialized()
        {
            CommonSettingsViewModel settings = new CommonSettingsViewModel(HardwareService);
            settings.Initialize();

            Device receiver = PlugReceiver();
            Assert.True(settings.IsDeviceConnected);
            receiver.Unplug();
            Assert.False(settings.IsDeviceConnected);

            settings.Uninitialize();
            // Once uninitialized, the view model no longer reacts when the receiver is plugged in.
            PlugReceiver();
            Assert.False(settings.IsDeviceConnected);
        }

        private class RecordingLauncher : IUrlLauncher
        {
            public List<string> Urls { get; } = new List<string>();

            public void Launch(string url)
            {
                Urls.Add(url);
            }
        }
    }
}
