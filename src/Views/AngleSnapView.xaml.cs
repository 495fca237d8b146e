namespace RATDWS.Views
{
    using System.Windows.Controls;

    using Pr0fileEditorForms;
    using Saitek.CustomArgs;
    using Saitek.ProfileEvents;

    /// <summary>
    /// The View for the AngleSnap control. This code just sets the localized strings
    /// for the control and registers for language changes.
    /// </summary>
    public partial class AngleSnapView : UserControl
    {
        public AngleSnapView()
        {
            // Subscribes to language changes before the first localisation. Nothing shown here
            // unregisters the handler, so the shared event keeps this view reachable.
            this.InitializeComponent();
            EventsInstance.Events.LanguageChanged.Register(
                this.Event_LanguageChanged);
            // Applies the current language now, since a change event arrives only on a later
            // switch.
            this.ApplyLocalization();
        }

        /// <summary>
        /// Sets the language specific strings
        /// </summary>
        private void ApplyLocalization()
        {
            this.w_angleSnap.OnLabel = Localize.On.ToUpper();
            this.w_angleSnap.OffLabel = Localize.Off.ToUpper();
            this.w_container.SettingDescription = Localize.AngleSnapDescription;
            this.w_container.ResetToFactoryDefaultsContent = Localize.Reset.ToUpper();
            this.TextBlock_Line1.Text = Localize.AngleSnap.ToUpper();
            this.TextBlock_Line2.Text = Localize.ProfiledSettings.ToUpper();
            // Lines one and three reuse the same strings as the toggle's heading and description.
            this.TextBlock_Line3.Text = Localize.AngleSnapDescription;
        }

        /// <summary>
        /// Event handler for UI language changes.
        /// </summary>
        /// <param name="argument"></param>
        private void Event_LanguageChanged(NoArgs argument)
        {
            this.ApplyLocalization();
        }
        // end class
    }
}
