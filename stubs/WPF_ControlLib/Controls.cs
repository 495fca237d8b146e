// Stand-in for the host's control library: the controls the plug-in's XAML uses. The host's
// drawing of them is not rebuilt.
namespace Saitek.WPF_ControlLib
{
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Holds one setting, with its description and a reset to factory defaults.
    /// </summary>
    public class SettingsContentControl : ContentControl
    {
        public string SettingDescription { get; set; }

        public object ResetToFactoryDefaultsContent { get; set; }
    }

    /// <summary>
    /// A slider the mouse's scroll wheel moves.
    /// </summary>
    public class ScrollWheelSlider : Slider
    {
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            Value += e.Delta > 0 ? SmallChange : -SmallChange;
            e.Handled = true;
        }
    }
}

namespace Saitek.WPF_ControlLib.Colour
{
    using System.Windows.Controls;

    /// <summary>
    /// The saturation and value picker.
    /// </summary>
    public class SvSelection : Canvas
    {
    }
}

namespace Saitek.WPF_ControlLib.Mice
{
    using System.Windows.Controls;

    /// <summary>
    /// Turns angle snap on and off, showing the label of its state.
    /// </summary>
    public class AngleSnapControl : CheckBox
    {
        private string m_onLabel;
        private string m_offLabel;

        public string OnLabel
        {
            get { return m_onLabel; }
            set { m_onLabel = value; ShowLabel(); }
        }

        public string OffLabel
        {
            get { return m_offLabel; }
            set { m_offLabel = value; ShowLabel(); }
        }

        protected override void OnToggle()
        {
            base.OnToggle();
            ShowLabel();
        }

        private void ShowLabel()
        {
            Content = IsChecked == true ? m_onLabel : m_offLabel;
        }
    }
}
