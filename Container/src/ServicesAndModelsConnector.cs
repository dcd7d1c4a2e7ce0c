/*
 * Wires the backup scheduler, space monitor and license controller to the status model and the
 * persisted config by subscribing handlers and setting getters. It keeps no state of its own. Each
 * call adds another full set of subscriptions, so calling it twice on the same objects makes every
 * event run its handler twice.
 */
using System.Linq;
using Container;
using Container.Models.Interfaces;
using Container.Services.Config;
using Container.Services.BackupEngine;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.SpaceMonitor;
using Container.StaticData;


namespace Container
{
    public class ServicesAndModelsConnector
    {
        public static void Connect(IConfigProps configProps, IStatusModel statusModel, IBackupScheduler backupRunner, ISpaceMonitor spaceMonitor, LicenseController licenseController, IStaticData staticData)
        {
            backupRunner.BackupStarted += () =>
            {
                statusModel.BackupStarted.Fire();
            };

            // Each completion writes the same three values to both the status model and
            // configProps. The getters assigned at the end read them back from configProps.
            backupRunner.BackupCompleted += (bcr) =>
            {
                statusModel.BackedBytesOnTheLastRun.Change(bcr.BackupCompletedState.BackedBytesOnTheLastRun);
                statusModel.LastBackupAt.Change(bcr.BackupCompletedState.LastBackupAt);
                statusModel.NextBackupAt.Change(bcr.BackupCompletedState.NextBackupAt);
                statusModel.BackupCompleteResult.Change(bcr.Exception);

                configProps.BackedBytesOnTheLastRun = bcr.BackupCompletedState.BackedBytesOnTheLastRun;
                configProps.LastBackupAt = bcr.BackupCompletedState.LastBackupAt;
                configProps.NextBackupAt = bcr.BackupCompletedState.NextBackupAt;
            };

            // Any change to the destination list restarts the monitor on the first destination
            // only. If the list becomes empty, the monitor stays stopped.
            configProps.BackupDestinations.CollectionChanged += (o, e) =>
            {
                spaceMonitor.Stop();

                IBackupDestination bd = configProps.BackupDestinations.FirstOrDefault();

                if (bd != null)
                {
                    spaceMonitor.Start(bd, staticData);
                }
            };

            spaceMonitor.CalculationCompleted += (args) =>
            {
                statusModel.TotalBytesCompleted.Change(args.TotalBackedBytes);
                configProps.TotalBytesCompleted = args.TotalBackedBytes;
            };

            licenseController.ProcessingAllowed += (sender, args) => statusModel.OperationsAllowed.Fire();
            licenseController.ProcessingDisallowed += (sender, args) => statusModel.OperationsDisallowed.Fire();

            // The task returned by RunBackupAsync is not awaited here, so its outcome is not
            // observed by this handler.
            statusModel.RunNowRequired.Fired += () => backupRunner.RunBackupAsync();

            // The model reads current values lazily from configProps, so anything written to
            // configProps elsewhere is also what the model reports.
            statusModel.BackedBytesOnTheLastRun.Getter = () => configProps.BackedBytesOnTheLastRun;
            statusModel.LastBackupAt.Getter = () => configProps.LastBackupAt;
            statusModel.NextBackupAt.Getter = () => configProps.NextBackupAt;
            statusModel.TotalBytesCompleted.Getter = () => configProps.TotalBytesCompleted;
        }
    }
}
