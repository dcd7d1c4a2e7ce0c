/*
 * Status panel contract. Its setters take preformatted strings for status, sizes and backup times.
 * RunNowRequired is a Task-returning event, and a button can be enabled or disabled.
 */
using System;
using System.Threading.Tasks;

namespace Container.StatusControl
{
	internal interface IStatusView
	{
		void SetSystemStatusText(SystemStatusText systemStatus);
		void SetCompletedSizeTotal(string sizeText);
		void SetNextBackupText(string nextBackupText);
		void SetLastBackupText(string lastBackupText);
		void SetBackedOnTheLastRunSize(string sizeText);
		void SetFreeOnDiskSize(string sizeText);

		event Func<Task> RunNowRequired;

		void SetButtonEnabled(bool enabled);
	}
}
