/*
 * Mirrors the files of the account service into a local directory. It reads each folder listing as
 * HTML, follows every link that ends in a slash as a subfolder and downloads every other link as a
 * file. A file is written only when it is missing or its bytes differ, and it is then reported as
 * Create or Update. After the walk, any local file that the listing did not name is deleted and
 * reported as Delete. Every request carries the configured login and password in a Basic
 * authorization header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Container;
using Container.Services.BackupEngine;
using Container.Services.BackupEngine.Sync;
using Utils.Updater;

namespace BelnoBex {
	/// <summary>
	/// Copies every file of the account, folders kept, from the account service into the download
	/// directory and reports what it created, changed and removed there.
	/// </summary>
	public class BelnoBexBackupPerformer : IBackupPerformer {
		private readonly BelnoBexConfigProps configProps;
		private readonly BelnoBexStaticData staticData;

		public BelnoBexBackupPerformer(BelnoBexConfigProps configProps, BelnoBexStaticData staticData) {
			this.configProps = configProps;
			this.staticData = staticData;
		}

		public async Task<List<BackupResultDataCommand>> MakeBackupAsync(string downloadDirectory, CancellationToken cancellationToken) {
			Utils.Logger.Trace("BelnoBexBackupPerformer.MakeBackupAsync: begin; {0}", downloadDirectory);

			// This check runs before any request, so an empty login or password never reaches the
			// server; the backup exception detector passes this message on to the user.
			if (string.IsNullOrEmpty(configProps.Login) || string.IsNullOrEmpty(configProps.Password)) {
				throw new BackupErrorException("Please enter the account's login and password in Settings.");
			}

			var result = new List<BackupResultDataCommand>();
			// Holds the full local paths of every file the listings name; the deletion pass spares
			// only these.
			var accountFiles = new HashSet<string>();

			try {
				await BackupFolderAsync(staticData.ServiceUrl, downloadDirectory, accountFiles, result, cancellationToken);
			}
			catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized) {
				Utils.Logger.Warn("BelnoBexBackupPerformer.MakeBackupAsync: sign-in refused: {0}", ex.Message);
				throw new BackupErrorException("Wrong login or password. Please check them in Settings.");
			}

			// Local files that the account no longer has.
			foreach (string localPath in Directory.EnumerateFiles(downloadDirectory, "*", SearchOption.AllDirectories).Where(f => !accountFiles.Contains(f)).ToList()) {
				cancellationToken.ThrowIfCancellationRequested();
				File.Delete(localPath);
				Utils.Logger.Trace("BelnoBexBackupPerformer.MakeBackupAsync: deleted {0}", localPath);
				result.Add(new BackupResultDataCommand(new DataCommandParams(Sourceable.No, Command.Delete, DataType.File), localPath));
			}

			Utils.Logger.Trace("BelnoBexBackupPerformer.MakeBackupAsync: end; {0} changes", result.Count);

			return result;
		}

		private async Task BackupFolderAsync(string folderUrl, string localFolder, HashSet<string> accountFiles, List<BackupResultDataCommand> result, CancellationToken cancellationToken) {
			string html = await Downloader.GetResponseFromServer(CreateRequest(folderUrl));

			foreach (Match match in Regex.Matches(html, "<a href=\"(?<name>[^\"]*)\"")) {
				cancellationToken.ThrowIfCancellationRequested();

				string href = match.Groups["name"].Value;
				// The trailing slash is trimmed and percent escapes are decoded before the name
				// joins the local folder; for example, href "My%20Docs/" under d becomes d\My
				// Docs.
				string localPath = Path.Combine(localFolder, Uri.UnescapeDataString(href.TrimEnd('/')));

				if (href.EndsWith("/")) {
					// The URL is built by plain concatenation, which works because the default
					// ServiceUrl and every folder href end with a slash.
					await BackupFolderAsync(folderUrl + href, localPath, accountFiles, result, cancellationToken);
				}
				else {
					// The path is recorded before the download, which keeps it out of the deletion
					// pass.
					accountFiles.Add(localPath);
					await BackupFileAsync(folderUrl + href, localPath, result, cancellationToken);
				}
			}
		}

		private async Task BackupFileAsync(string fileUrl, string localPath, List<BackupResultDataCommand> result, CancellationToken cancellationToken) {
			byte[] content;

			using (WebResponse response = await CreateRequest(fileUrl).GetResponseAsync())
			using (Stream stream = response.GetResponseStream())
			using (var memory = new MemoryStream()) {
				// The whole file is held in memory so that it can be compared with the local copy
				// byte for byte.
				await stream.CopyToAsync(memory, 81920, cancellationToken);
				content = memory.ToArray();
			}

			Command command;

			if (!File.Exists(localPath)) {
				command = Command.Create;
			}
			else if (!File.ReadAllBytes(localPath).SequenceEqual(content)) {
				command = Command.Update;
			}
			else {
				// The content is identical, so nothing is written and nothing is reported.
				return;
			}

			// Creates any missing parent folders and does nothing when they already exist.
			Directory.CreateDirectory(Path.GetDirectoryName(localPath));
			File.WriteAllBytes(localPath, content);
			Utils.Logger.Trace("BelnoBexBackupPerformer.BackupFileAsync: {0} {1}", command, localPath);
			result.Add(new BackupResultDataCommand(new DataCommandParams(Sourceable.Yes, command, DataType.File), localPath));
		}

		private HttpWebRequest CreateRequest(string url) {
			var request = (HttpWebRequest)WebRequest.Create(url);
			// Basic authorization: the login and password are joined by a colon, encoded as UTF-8
			// and then converted to Base64.
			request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(configProps.Login + ":" + configProps.Password));
			return request;
		}
	}
}
