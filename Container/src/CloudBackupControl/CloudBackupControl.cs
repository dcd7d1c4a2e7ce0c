using System.Windows.Forms;

namespace Container.CloudBackupControl
{
    /// <summary>
    /// The content of the Cloud Backup tab, which the main window does not show.
    /// </summary>
    public class CloudBackupControl : UserControl
    {
    }
}
