namespace RATDWS.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using Pr0fileEditorForms;
    using RATDWS.ViewModels;
    using Saitek.CustomArgs;
    using Saitek.ProfileEvents;

    /// <summary>
    /// The Support tab: the support link, opened through the view model.
    /// </summary>
    public partial class SupportView : UserControl
    {
        public SupportView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Pair every call with Uninitialize, or the language event keeps this view.
        /// </summary>
        public void Initialize()
        {
            this.ApplyLocalizationStrings();
            EventsInstance.Events.LanguageChanged.Register(this.Event_LanguageChanged);
        }

        public void Uninitialize()
        {
            EventsInstance.Events.LanguageChanged.Unregister(this.Event_LanguageChanged);
        }

        private void ApplyLocalizationStrings()
        {
            this.w_supportLink.Content = Localize.Support.ToUpper();
        }

        private void Event_LanguageChanged(NoArgs args)
        {
            this.ApplyLocalizationStrings();
        }

        private void Event_SupportLink_Click(object sender, RoutedEventArgs e)
        {
            ((SupportViewModel)this.DataContext).OpenSupport();
        }
        // end class
    }
}
