namespace RATDWS.Pages.Programming
{
    using System.Windows.Controls;

    using Saitek.CustomArgs;
    using Saitek.Devices;
    using Saitek.ProfileEvents;

    /// <summary>
    /// The programming page of the PMW3389 mouse: which buttons cycle, raise and lower the DPI.
    /// </summary>
    public partial class Page1 : UserControl
    {
        public Page1()
        {
            this.InitializeComponent();

            // The DPI buttons edit this mapping; the defaults are its first assignments.
            this.w_dpiButtons.SettingReference = new FeatureMapping();
            this.w_dpiButtons.DpiCycleDefault = RatDWSInterface.ButtonId.DpiButton;
            this.w_dpiButtons.DpiUpDefault = RatDWSInterface.ButtonId.UnSelected;
            this.w_dpiButtons.DpiDownDefault = RatDWSInterface.ButtonId.UnSelected;
            this.w_dpiButtons.Reset();

            EventsInstance.Events.LanguageChanged.Register(this.Event_LanguageChanged);
            this.w_dpiButtons.ApplyLocalizationStrings();
        }

        private void Event_LanguageChanged(NoArgs argument)
        {
            this.w_dpiButtons.ApplyLocalizationStrings();
        }
        // end class
    }
}
