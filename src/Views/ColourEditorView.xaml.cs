namespace RATDWS.Views
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Code behind for the colour editor view.
    /// </summary>
    public partial class ColourEditorView : UserControl
    {
        public ColourEditorView()
        {
            InitializeComponent();
        }
        
        #region Event handlers.

        /// <summary>
        /// Red, Green, Blue; all LEDs full on.
        /// </summary>
        private void White_Button_Click(object sender, RoutedEventArgs e)
        {
            // All three channels at the slider maximum of 255.
            w_blueSlider.Value = 255;
            w_greenSlider.Value = 255;
            w_redSlider.Value = 255;
        }

        /// <summary>
        /// HTML: <font color="#0000FF">Blue</font>.
        /// </summary>
        private void Blue_Button_Click(object sender, RoutedEventArgs e)
        {
            w_blueSlider.Value = 255;
            w_greenSlider.Value = 0;
            w_redSlider.Value = 0;
        }

        /// <summary>
        /// Special Red, Green, Blue; Colours, Turn off all LEDs.
        /// </summary>
        private void Off_Button_Click(object sender, RoutedEventArgs e)
        {
            // All channels zero turns the LEDs off; there is no separate off state.
            w_blueSlider.Value = 0;
            w_redSlider.Value = 0;
            w_greenSlider.Value = 0;
        }

        /// <summary>
        /// HTML: <font color="#00FF00">Green</font>
        /// </summary>
        private void Green_Button_Click(object sender, RoutedEventArgs e)
        {//00ff00
            w_greenSlider.Value = 255;
            w_blueSlider.Value = 0;
            w_redSlider.Value = 0;
        }

        /// <summary>
        /// HTML: <font color="#FF0000">Red</font>.
        /// </summary>
        private void Red_Button_Click(object sender, RoutedEventArgs e)
        {//FF0000
            w_redSlider.Value = 255;
            w_blueSlider.Value = 0;
            w_greenSlider.Value = 0;
        }

        /// <summary>
        /// HTML: <font color="#ff00ff">Magenta</font>.
        /// </summary>
        private void Magenta_Button_Click(object sender, RoutedEventArgs e)
        {//ff00ff
            w_redSlider.Value = 255;
            w_blueSlider.Value = 255;
            w_greenSlider.Value = 0;
        }

        /// <summary>
        /// HTML: <font color="#00ffff">Cyan</font>.
        /// </summary>
        private void Cyan_Button_Click(object sender, RoutedEventArgs e)
        {//00ffff
            w_blueSlider.Value = 255;
            w_greenSlider.Value = 255;
            w_redSlider.Value = 0;
        }

        /// <summary>
        /// HTML: <font color="#ffff00">Yellow</font>.
        /// </summary>
        private void Yellow_Button_Click(object sender, RoutedEventArgs e)
        {//ffff00
            w_redSlider.Value = 255;
            w_greenSlider.Value = 255;
            w_blueSlider.Value = 0;
        }

        /// <summary>
        /// HTML: <font color="#ffa500">Orange</font>.
        /// </summary>
        private void Orange_Button_Click(object sender, RoutedEventArgs e)
        {//ffa500
            // Green 165 gives orange, hex FFA500.
            w_redSlider.Value = 255;
            w_greenSlider.Value = 165;
            w_blueSlider.Value = 0;
        }

        /// <summary>
        /// DecRed = 165, DecGreen = 42, DecBlue = 42.
        /// </summary>
        private void Brown_Button_Click(object sender, RoutedEventArgs e)
        {//a52a2a
            // Channel values 165, 42 and 42 are the decimal form of A52A2A.
            w_redSlider.Value = 165;
            w_greenSlider.Value = 42;
            w_blueSlider.Value = 42;
        }

        #endregion
        // end class
    }
}
