namespace RATDWS.ViewModels
{
    using Properties;
    using Saitek.Branding.Mainstream.Services.UrlLauncher;

    /// <summary>
    /// The view model of the Support tab.
    /// </summary>
    public class SupportViewModel
    {
        private readonly IUrlLauncher m_urlLauncher;

        public SupportViewModel(IUrlLauncher urlLauncher)
        {
            this.m_urlLauncher = urlLauncher;
        }

        /// <summary>
        /// Opens the support page.
        /// </summary>
        public void OpenSupport()
        {
            this.m_urlLauncher.Launch(Resources.SupportUrl);
        }
        // end class
    }
}
