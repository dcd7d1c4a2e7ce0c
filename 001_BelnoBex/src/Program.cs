using System;
using Container;

namespace BelnoBex {
	static class Program {
		[STAThread]
		static void Main(string[] args) {
			var application = new NativeApplication(new Lazy<IAppDataProvider>(() => new BelnoBexAppDataProvider(args)));
			if (application.IsAlreadyRunning()) {
				application.ActivateAndExit();
			} else {
				application.Run(args);
			}
		}
	}
}
