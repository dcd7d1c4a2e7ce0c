/*
 * Asynchronous first-run step that the app data provider supplies.
 */
using System.Threading.Tasks;

namespace Container.Services.FirstRunner
{
	public interface IFirstRunner
	{
		Task Run();
	}
}
