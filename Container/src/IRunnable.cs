/*
 * Provides a single Run entry point; the custom settings and Dropbox auth presenter interfaces
 * extend it.
 */
namespace Container
{
	public interface IRunnable
	{
		void Run();
	}
}
