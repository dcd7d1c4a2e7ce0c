/*
 * Runs one AccessibilityTester, built on the given temp directory, behind a view that reports test
 * progress and outcome. The view is initialized once in the constructor. Run moves the view to
 * in-progress, awaits the tester, then shows success or failure.
 */
using Container.Presenters.Interfaces;
using Container.Services.BackupEngine;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Views.Interfaces;
using System.Threading.Tasks;
using System;
using Container.StaticData;

namespace Container.Presenters
{
    public class AccessibilityTesterPresenter : IAccessibilityTesterPresenter
    {
        private Services.BackupEngine.AccessibilityTester accessibilityTester = null;
        private IAccessibilityTesterView view = null;

        public AccessibilityTesterPresenter(string tempDirectory, IAccessibilityTesterView view, object parentView, ITexts texts)
        {
            accessibilityTester = new Services.BackupEngine.AccessibilityTester(tempDirectory);
            this.view = view;
            this.view.Initialize(parentView, texts);
        }

        public async Task<bool> Run(IBackupDestination backupDestination, bool hideOnSuccess)
        {
            bool result = false;
            view.ShowTestInProgress();
            result = await accessibilityTester.IsDestinationAccessible(backupDestination);
            // The view is hidden only on success and only when asked; a failed test leaves it open
            // showing the failure, and the result is returned either way.
            if (result)
            {
                view.ShowTestSuccess();

                if (hideOnSuccess)
                {
                    view.HideView();
                }
            }
            else
            {
                view.ShowTestFailure();
            }

            return result;
        }
    }
}
