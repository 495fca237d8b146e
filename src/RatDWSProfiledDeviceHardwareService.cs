namespace RATDWS {

    using Saitek.Branding.Mainstream.Services.Hardware;
    using Saitek.Devices;
    using Saitek.RATPro;

    /// <summary>
    /// Provides the hardware service for RATDWS, monitors device plugin
    /// events informing us when we have a compatible device plugged in
    /// and informs the rest of the software about hardware detect.
    /// Class replaces the demo ProfiledDeviceHardwareService.cs
    /// </summary>
    class RatDWSProfiledDeviceHardwareService
        : ProfiledDeviceHardwareService
    {
            /// <summary>
            /// Takes the detected device and sends it on to the interface
            /// to be processed.
            /// </summary>
            /// <param name="device">The device to process.</param>
            /// <returns>True if RATDWS supports device, false otherwise.</returns>
            public override bool IsDeviceValid(Device device)
            {
                // Decides which detected devices this application accepts; the hardware service
                // only forwards the device and leaves the whole decision to the shared interface.
                return RatDWSInterface.Instance.IsDeviceValid(device);
            }
        // end class
    }
}
