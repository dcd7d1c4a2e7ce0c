using System.Drawing;
using System.IO;

namespace Container
{
    /// <summary>
    /// The program's art, embedded in the assembly (blank placeholders).
    /// </summary>
    public static class Resources
    {
        public static Icon BackuperyForEvernote => new Icon(Open("BackuperyForEvernote.ico"));

        public static Bitmap AboutPageIcon3 => new Bitmap(Open("AboutPageIcon3.png"));

        private static Stream Open(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("Container.Resources." + name);
        }
    }
}
