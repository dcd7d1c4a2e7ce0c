/*
 * Lists the files to deploy: a shared list that every subclass inherits, plus an abstract list
 * that each concrete subclass supplies for itself.
 */
using System.Collections.Generic;

namespace Container.Deploy
{
	public abstract class DeployInformation
	{
		public List<string> CommonDeployFiles = new List<string>
		{
			"Utils.dll",
			"Utils.pdb",
			"Container.dll",
			"Container.pdb",
			"Humanizer.dll",
            "JoeBlogs.dll",
            "JoeBlogs.pdb",
            "CookComputing.XmlRpcV2.dll",
            "Dropbox.Api.dll",
            "Newtonsoft.Json.dll"
        };

		public abstract List<string> SpecificDeployFiles { get; }
	}
}
