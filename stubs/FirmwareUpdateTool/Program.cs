// Stand-in for the mouse's firmware update tool, which Controller starts from the folder of the
// running program when the mouse's or the receiver's firmware is old. It writes no firmware.
namespace FirmwareUpdateTool
{
    using System;

    internal static class Program
    {
        private static void Main()
        {
            Console.WriteLine("Firmware update tool stand-in: no firmware is written.");
        }
    }
}
