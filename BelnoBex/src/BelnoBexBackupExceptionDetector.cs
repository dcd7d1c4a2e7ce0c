using System;
using Container;

namespace BelnoBex {
	/// <summary>
	/// The performer's BackupErrorException already holds the text meant for the user.
	/// </summary>
	public class BelnoBexBackupExceptionDetector : BackupExceptionDetector {
		public override bool TryGetFriendlyMessage(Exception ex, out string friendlyMessage) {
			friendlyMessage = ex is BackupErrorException ? ex.Message : string.Empty;
			return ex is BackupErrorException;
		}
	}
}
