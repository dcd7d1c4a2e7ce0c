/*
 * Repeatedly measures the used space of one backup destination and reports each figure through
 * CalculationCompleted. The first reading comes at once, then one per
 * DefaultBackedBytesCheckPeriod. Stop cancels the token that the wait between readings observes,
 * which ends the loop in Start.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Container.Services.BackupEngine.BackupDestinations;
using Container.StaticData;
using Utils;

namespace Container.Services.SpaceMonitor
{
    public class CalculationCompletedArgs
    {
        public CalculationCompletedArgs(long bytes)
        {
            TotalBackedBytes = bytes;
        }

        public long TotalBackedBytes { get; private set; }
    }

    class SpaceMonitor : ISpaceMonitor
    {
        public event Action<CalculationCompletedArgs> CalculationCompleted;

        CancellationTokenSource cancellationTokenSource = null;
        bool started = false;

        public async Task Start(IBackupDestination backupDestinationToMonitor, IStaticData staticData)
        {
            Logger.Trace("SpaceMonitor.Run: begin: backupDestinationToMonitor: {0}", backupDestinationToMonitor.ToString());

            started = true;

            // Each Start replaces the source, so Stop reaches only the most recent loop.
            cancellationTokenSource = new CancellationTokenSource();

            while (true)
            {
                try
                {
                    long bytes = await backupDestinationToMonitor.GetBackupDestinationUsedSpaceBytesAsync();

                    // Handlers run on this loop; an exception from them or from the size query is
                    // not caught and ends Start.
                    CalculationCompleted?.Invoke(new CalculationCompletedArgs(bytes));

                    // If Stop came during the size query, this delay sees the already cancelled
                    // token and throws at once, after one more event.
                    await Task.Delay(staticData.DefaultBackedBytesCheckPeriod, cancellationTokenSource.Token);
                }
                catch (TaskCanceledException)
                {
                    Logger.Trace("SpaceMonitor.Run: task cancelled exception");
                    break;
                }
            }

            Logger.Trace("SpaceMonitor.Run: end");
        }

        public void Stop()
        {
            // started is never reset, so calling Stop after the loop has ended only cancels the
            // finished loop's token source.
            if (started)
            {
                cancellationTokenSource?.Cancel();

                if (cancellationTokenSource == null)
                {
                    Logger.Error("SpaceMonitor.Stop: cancellationTokenSource is null");
                }
            }
            else
            {
                Logger.Warn("SpaceMonitor.Stop: space monitor hasn't been started");
            }
        }
    }
}
