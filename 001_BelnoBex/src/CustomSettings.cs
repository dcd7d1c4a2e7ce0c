// SHELL: to be replaced
using System.Windows.Forms;
using Container.Models.Interfaces;
using Container.Presenters.Interfaces;
using Container.StaticData;
using Container.Views.Interfaces;
namespace BelnoBex {
	public class CustomSettingsModel : ICustomSettingsModel {
		public CustomSettingsModel(BelnoBexConfigProps configProps, ITexts texts) { }
		public string CustomSettingsGroupName { get; }
	}
	public class CustomSettingsView : UserControl, ICustomSettingsView {
		public void SetDockStyle(DockStyle docStyle) { Dock = docStyle; }
	}
	public class CustomSettingsPresenter : ICustomSettingsPresenter {
		public CustomSettingsPresenter(CustomSettingsModel model, CustomSettingsView view) { }
		public ICustomSettingsModel CustomSettingsModel { get; }
		public ICustomSettingsView CustomSettingsView { get; }
		public void Run() { }
	}
}
