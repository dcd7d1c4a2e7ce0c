// SHELL: to be replaced
using System;
using Container.StaticData;
using Container.Views.Interfaces;
namespace Container.Views
{
    public class DropboxAuthView : CommonView, IDropboxAuthView
    {
        public void Initialize(object parent, IStaticData staticData) { }
        public event Action<string> AuthCompleted;
    }
}
