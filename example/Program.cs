// Example host: does the host program's part and no more. It loads the plug-in's Controller,
// installs its seed, shows its view in a window and plugs in one stand-in receiver whose mouse
// answers. Started with -factory, the plug-in shows its Factory Settings page.
namespace Example
{
    using System;
    using System.Windows;

    using RATDWS;
    using Saitek.Devices;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Controller controller = new Controller();
            controller.InstallSeed();
            Window window = new Window
            {
                Title = "Example host",
                Width = 900,
                Height = 600,
                Content = controller.ApplicationView("default"),
            };

            // The receiver (firmware 9) and its mouse, which answers the firmware request
            // (command 2) with version 0x0019. It is plugged in once the window is shown, when the
            // plug-in's hardware service is watching.
            Device receiver = new Device(1848, 3081, 9);
            receiver.SetAnswer(2, 0x00, 0x19);
            window.ContentRendered += (sender, e) => receiver.Plug();

            new Application().Run(window);
        }
    }
}
