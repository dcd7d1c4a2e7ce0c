// SHELL: to be replaced
using System;
using Container;
namespace BelnoBex {
	public class BelnoBexBackupExceptionDetector : BackupExceptionDetector {
		public override bool TryGetFriendlyMessage(Exception ex, out string friendlyMessage) { friendlyMessage = string.Empty; return false; }
	}
}
