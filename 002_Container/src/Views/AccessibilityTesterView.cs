// SHELL: to be replaced
using Container.StaticData;
using Container.Views.Interfaces;
namespace Container.Views
{
    public class AccessibilityTesterView : CommonView, IAccessibilityTesterView
    {
        public void Initialize(object parentObject, ITexts texts) { }
        public void ShowTestInProgress() { }
        public void ShowTestSuccess() { }
        public void ShowTestFailure() { }
        public void HideView() { }
    }
}
