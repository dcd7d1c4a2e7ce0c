/*
 * Fixed application data: default periods for backups, version checks and backed-byte checks, plus
 * the texts, identifiers, the Dropbox API key and a set of web links. Of all the members, only
 * DeployUrl is settable. PrepareTemporaryDirectory returns a string.
 */
using System;

namespace Container.StaticData
{
	public interface IStaticData
	{
		TimeSpan DefaultBackupPeriod { get; }

		TimeSpan DefaultVersionCheckPeriod { get; }

		TimeSpan DefaultBackedBytesCheckPeriod { get; }

		ITexts Texts { get; }

		string PrepareTemporaryDirectory();

		string DropboxApiKey { get; }

		string EnableCloudBackupLink { get; }

		int AppCode { get; }

		string DeployUrl { get; set; }

		string AppGuid { get; }

		string ProductUrl { get; }

		string UninstallSurveyUrl { get; }

		string BuyNowUrl { get; }

		string ContactSupportUrl { get; }

		string ProvideFeedbackUrl { get; }

		string WebsiteUrl { get; }

		string KnowledgeBaseUrl { get; }

		string UpdateVersionLink { get; }

		string OnlineKBLink { get; }

		string AboutWebsiteLink { get; }
	}
}
