namespace SydeTia.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx (written by hand).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("SydeTia.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string WelcomeTitle { get { return ResourceManager.GetString("WelcomeTitle"); } }
        internal static string WelcomeSubTitle { get { return ResourceManager.GetString("WelcomeSubTitle"); } }
        internal static string ImportFileMappingTitle { get { return ResourceManager.GetString("ImportFileMappingTitle"); } }
        internal static string ImportFileGroupMapping { get { return ResourceManager.GetString("ImportFileGroupMapping"); } }
        internal static string HowToImport { get { return ResourceManager.GetString("HowToImport"); } }

        internal static global::System.Drawing.Bitmap ImportTXT48x
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImportTXT48x"); }
        }
    }
}
