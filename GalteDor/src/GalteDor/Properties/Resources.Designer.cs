namespace GalteDor.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("GalteDor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap RegistrationBUlk
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RegistrationBUlk"); }
        }

        internal static global::System.Drawing.Bitmap about
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("about"); }
        }
    }
}
