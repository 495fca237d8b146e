// Stand-in for the host's localised strings: English only. The host's language switching is not rebuilt.
namespace Pr0fileEditorForms
{
    /// <summary>
    /// The strings the plug-in shows, in English.
    /// </summary>
    public static class Localize
    {
        public static string AngleSnap => "Angle Snap";
        public static string AngleSnapDescription => "Straightens the mouse's movement along the horizontal and vertical.";
        public static string Apply => "Apply";
        public static string BackButton => "Back Button";
        public static string DpiButton => "DPI Button";
        public static string DpiButtons_FeatureMap_Description => "Choose the buttons that cycle, raise and lower the DPI.";
        public static string DpiCycle => "DPI Cycle";
        public static string DpiDown => "DPI Down";
        public static string DpiUp => "DPI Up";
        public static string FirmwareVersion => "Firmware Version";
        public static string ForwardsButton => "Forwards Button";
        public static string NoButton => "No Button";
        public static string Off => "Off";
        public static string On => "On";
        public static string PrecisionAimButton => "Precision Aim Button";
        public static string Profile => "Profile";
        public static string ProfiledSettings => "Profiled Settings";
        public static string Programming => "Programming";
        public static string Reset => "Reset";
        public static string ResetToDefaults => "Reset To Defaults";
        public static string RightMouseButton => "Right Mouse Button";
        public static string ScrollWheelBack => "Scroll Wheel Back";
        public static string ScrollWheelButton => "Scroll Wheel Button";
        public static string ScrollWheelForward => "Scroll Wheel Forward";
        public static string ScrollWheelLeft => "Scroll Wheel Left";
        public static string ScrollWheelright => "Scroll Wheel Right";
        public static string Settings => "Settings";
        public static string Support => "Support";
        public static string ThumbScrollLeft => "Thumb Scroll Left";
        public static string ThumbScrollRight => "Thumb Scroll Right";
        public static string Update => "Update";
    }
}
