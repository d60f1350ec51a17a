using System;
using ComAutomationWrappers;
using BeldeRia.Interfaces;
using BrineLia;

namespace BeldeRia.Helper
{
    /// <summary>
    /// базовый класс для ViewModel-ей IMCDialog. производит управление container'ом, поскольку одна и та же ViewModel используется
    /// и в MCDialogVM, и в MCDialogManaged, устанавливаться или будет флаг IsContainerRelease обязует очищать ресурноы
    /// в Dispose()
    /// </summary>
    public abstract class TabItemComAuto : BaseViewModel, ITabItem
    {
        #region ITabItem implementation

        public abstract bool HazErrors { get; }
        public abstract string Title { get; }
        public abstract void SaveSettings(IntPtr hwnd);
        public abstract void RevertSettings();

        /// <summary>
        /// Saves with no owner window handle (IntPtr.Zero).
        /// </summary>
        public void SaveSettings()
        {
            SaveSettings(IntPtr.Zero);
        }

        #endregion        

        protected ContainerWrapper Container { get; private set; }
        protected bool IsContainerRelease { get; private set; }

        /// <summary>
        /// True only when the wrapper exists and still holds its inner container.
        /// </summary>
        public bool IsContainerInit { get { return Container != null && Container.Container != null; } }

        public TabItemComAuto(ContainerWrapper container, bool isContainerRelease) : base()
        {
            Container = container;
            IsContainerRelease = isContainerRelease;
        }

        /// <summary>
        /// Disposes the container only when this instance was told it owns it; the reference is
        /// dropped either way, so repeated calls do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (Container != null)
            {
                if (IsContainerRelease)
                {
                    Container.Dispose();
                }
                Container = null;
            }
        }
    }
}
