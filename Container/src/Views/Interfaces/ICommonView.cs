/*
 * Shared dialog base; ShowView defaults isDialog to true.
 */
namespace Container.Views.Interfaces
{
	public interface ICommonView
	{
		void Initialize(string headerText, object parent);

		void ShowView(bool isDialog = true);
	}
}
