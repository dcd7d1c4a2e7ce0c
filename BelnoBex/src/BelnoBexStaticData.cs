using System;
using Container.StaticData;

namespace BelnoBex {
	/// <summary>
	/// BelnoBex's codes, links and addresses; the environment variables named in the README point
	/// the service and deploy addresses at another server.
	/// </summary>
	public class BelnoBexStaticData : StaticData {
		public BelnoBexStaticData() : base(new BelnoBexTexts()) {
			DeployUrl = Environment.GetEnvironmentVariable("BELNOBEX_DEPLOY_URL") ?? "https://deploy.obladex.example/belnobex";
		}

		public override int AppCode => 7;
		public override string AppGuid => "5f0c2a9e-3b7d-4c61-9a8e-b1e4d2f7c053";
		public override string ProductUrl => "https://www.obladex.example/belnobex";
		public override string BuyNowUrl => "https://www.obladex.example/belnobex/buy";
		public override string DeployUrl { get; set; }

		/// <summary>
		/// The account service that the backup reads the files from.
		/// </summary>
		public string ServiceUrl => Environment.GetEnvironmentVariable("BELNOBEX_SERVICE_URL") ?? "https://files.obladex.example/belnobex/";
	}
}
