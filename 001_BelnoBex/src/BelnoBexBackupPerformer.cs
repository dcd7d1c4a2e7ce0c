// SHELL: to be replaced
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Container.Services.BackupEngine;
namespace BelnoBex {
	public class BelnoBexBackupPerformer : IBackupPerformer {
		public BelnoBexBackupPerformer(BelnoBexConfigProps configProps, BelnoBexStaticData staticData) { }
		public Task<List<BackupResultDataCommand>> MakeBackupAsync(string downloadDirectory, CancellationToken cancellationToken) { throw new System.NotImplementedException(); }
	}
}
