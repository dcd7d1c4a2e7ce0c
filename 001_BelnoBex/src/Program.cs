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
			var application = new NativeApplication(new Lazy<IAppDataProvider>(() => new BelnoBexAppDataProvider(args)));
			if (application.IsAlreadyRunning()) {
				application.ActivateAndExit();
			} else {
				application.Run(args);
			}
		}
	}
}
