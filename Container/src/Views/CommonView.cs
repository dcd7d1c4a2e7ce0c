using System.Windows.Forms;
using Container.Views.Interfaces;

namespace Container.Views
{
    /// <summary>
    /// Base of the program's windows. A window shown without a dialog loop is hidden instead of
    /// closed, so it can be shown again; ForceClose lets it really close.
    /// </summary>
    public class CommonView : Form, ICommonView
    {
        private IWin32Window owner = null;

        public bool ForceClose { get; set; }

        public void Initialize(string headerText, object parent)
        {
            Text = headerText;
            owner = (parent as Control)?.FindForm() ?? parent as IWin32Window;
            StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
        }

        public void ShowView(bool isDialog = true)
        {
            if (isDialog)
            {
                ShowDialog(owner);
            }
            else
            {
                Show(owner);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!ForceClose && !Modal && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }

            base.OnFormClosing(e);
        }
    }
}
