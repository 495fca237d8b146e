namespace RATDWS
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Code behind for the Factory Update user control.
    /// </summary>
    public partial class FactoryUpdate : UserControl
    {
        public FactoryUpdate()
        {
            // Builds the control declared in the markup, including the reset button wired to
            // Event_ResetMouse.
            InitializeComponent();
        }

        /// <summary>
        /// Resets the mouse to factory defaults.
        /// </summary>
        private void Event_ResetMouse(object sender, RoutedEventArgs e)
        {
            // Runs straight from the button click, with no confirmation step in this handler.
            RatDWSInterface.Instance.ResetToFactoryDefaults();
        }
    }
}
