/*
 * Dropbox sign-in dialog that reports a string result through AuthCompleted.
 */
using Container.StaticData;
using System;

namespace Container.Views.Interfaces
{
	public interface IDropboxAuthView : ICommonView
	{
		void Initialize(object parent, IStaticData staticData);

		event Action<string> AuthCompleted;
	}
}
