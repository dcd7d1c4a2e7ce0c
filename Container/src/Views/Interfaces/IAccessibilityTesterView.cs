/*
 * Test dialog with in-progress, success and failure states and a separate hide call.
 */
using Container.StaticData;

namespace Container.Views.Interfaces
{
	public interface IAccessibilityTesterView : ICommonView
	{
		void Initialize(object parentObject, ITexts texts);
		void ShowTestInProgress();
		void ShowTestSuccess();
		void ShowTestFailure();
		void HideView();
	}
}
