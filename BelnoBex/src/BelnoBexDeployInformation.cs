/*
 * Names BelnoBex's executable, its config file and its symbol file as its own deploy files.
 */
using System.Collections.Generic;
using Container.Deploy;

namespace BelnoBex {
	public class BelnoBexDeployInformation : DeployInformation {
		public override List<string> SpecificDeployFiles => new List<string> { "BelnoBex.exe", "BelnoBex.exe.config", "BelnoBex.pdb" };
	}
}
