namespace RATDWS.ViewModels
{
    /// <summary>
    /// The view model of the settings kept in each profile; the angle snap and colour views keep
    /// their own state.
    /// </summary>
    public class ProfileSettingsViewModel
    {
        // end class
    }
}
