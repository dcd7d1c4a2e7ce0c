/*
 * Gives the container BelnoBex's display texts, and turns exceptions into user messages through a
 * translator built around the detector that recognises BackupErrorException.
 */
using System;
using Container;
using Container.StaticData;

namespace BelnoBex {
	public class BelnoBexTexts : Texts {
		public override string AppName => "BelnoBex";
		public override string DropboxDefaultChangeablePath => "BelnoBex";
		public override string CustomSettingsGroupBoxName => "Account";

		/// <summary>
		/// BelnoBex's own detector first, then the system one.
		/// </summary>
		public override bool TryGetFriendlyMessageForException(Exception ex, out string message) {
			return new BackupExceptionTranslator(new BelnoBexBackupExceptionDetector()).TryTranslate(ex, out message);
		}
	}
}
