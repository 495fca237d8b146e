namespace RATDWS.ViewModels
{
    /// <summary>
    /// The view model of the Settings tab.
    /// </summary>
    public class SettingsViewModel
    {
        public SettingsViewModel(
            ProfileSettingsViewModel profileSettings,
            CommonSettingsViewModel commonSettings)
        {
            this.ProfileSettings = profileSettings;
            this.CommonSettings = commonSettings;
        }

        /// <summary>
        /// The settings kept in each profile.
        /// </summary>
        public ProfileSettingsViewModel ProfileSettings { get; }

        /// <summary>
        /// The settings of the device itself.
        /// </summary>
        public CommonSettingsViewModel CommonSettings { get; }
        // end class
    }
}
