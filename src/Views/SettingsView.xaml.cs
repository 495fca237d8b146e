namespace RATDWS.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// The Settings tab: angle snap and the colour editor, enabled while a device is plugged in.
    /// </summary>
    public partial class SettingsView : UserControl
    {
        public SettingsView()
        {
            this.InitializeComponent();
        }
        // end class
    }
}
