/*
 * Lets a caller set a control's WinForms dock style.
 */
namespace Container.Views.Interfaces
{
	public interface IDockable
	{
		void SetDockStyle(System.Windows.Forms.DockStyle docStyle);
	}
}
