using System.Threading.Tasks;

namespace Container.Views.Interfaces
{
	/// <summary>
	/// The view fills the path; the presenter's handler sets Result, which the view awaits.
	/// </summary>
	public class AccessibilityTestArgs
	{
		public string RemotePath { get; set; }

		public bool HideOnSuccess { get; set; }

		public Task<bool> Result { get; set; }
	}
}
