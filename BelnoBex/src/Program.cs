using System;
using System.Threading;
using System.Windows.Forms;
using Container;

namespace BelnoBex {
	static class Program {
		[STAThread]
		static void Main(string[] args) {
			// Awaits on this thread come back to it: under Mono the first control would otherwise tie
			// them to the splash window's thread.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			var application = new NativeApplication(new Lazy<IAppDataProvider>(() => {
				// The splash thread draws first and this one builds the views after it: under Mono two
				// threads that use fonts at the same time crash libgdiplus.
				SplashForm.Drawn.WaitOne(TimeSpan.FromSeconds(10));
				return new BelnoBexAppDataProvider(args);
			}));
			if (application.IsAlreadyRunning()) {
				application.ActivateAndExit();
			} else {
				application.Run(args);
			}
		}
	}
}
