using System.Drawing;

namespace PCCMON.Properties
{
    /// <summary>
    /// Images of the connect button. Blank placeholders: the button art is not in the project.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap Connect
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap Record
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
