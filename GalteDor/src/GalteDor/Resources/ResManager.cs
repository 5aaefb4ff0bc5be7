/*
 * Loads icons and images embedded in the executing assembly. Each one is looked up by appending
 * the given name, extension included, to a fixed resource prefix.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;

namespace GalteDor.Resources
{
    public class ResManager
    {
        static public Icon GetIcon(String iconName)
        {
            // A name that matches no embedded resource gives a null stream from
            // GetManifestResourceStream.
            using (Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QUARITIXMassMailingNews.Resources." + iconName))
            {
                Icon icon = new Icon(iconStream);
                return icon;
            }
        }

        static public Image GetImage(String imageName)
        {
            // The stream stays open here because Image.FromStream needs it for the image's whole
            // lifetime, unlike the icon stream above.
            Stream imageStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QUARITIXMassMailingNews.Resources." + imageName);
            Image image = Image.FromStream(imageStream);
            return image;
        }

    }
}
