namespace RATDWS.Properties {
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// The plug-in's resources and settings. The data files are embedded in the assembly.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Where the update check reads the newest package version.
        /// </summary>
        internal const string PackageUpdateUrl = "http://localhost/RATDWS/PackageUpdate.txt";

        /// <summary>
        /// The support page.
        /// </summary>
        internal const string SupportUrl = "http://localhost/RATDWS/Support";

        /// <summary>
        /// The device's seed.
        /// </summary>
        internal static string Seed
        {
            get { return new StreamReader(Read("Seed.xml")).ReadToEnd(); }
        }

        /// <summary>
        /// The default profile.
        /// </summary>
        internal static string Default
        {
            get { return new StreamReader(Read("Default.xml")).ReadToEnd(); }
        }

        /// <summary>
        /// A blank placeholder logo, as PNG data.
        /// </summary>
        internal static byte[] RATDWS_logo
        {
            get
            {
                MemoryStream logo = new MemoryStream();
                Read("RATDWS_logo.png").CopyTo(logo);
                return logo.ToArray();
            }
        }

        private static Stream Read(string name)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
        }
    }
}
