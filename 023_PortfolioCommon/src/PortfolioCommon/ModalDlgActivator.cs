/*
 * Declares a hook for activating a modal dialog by window handle, and a delegate that takes the
 * environment and returns a bool.
 */
using System;

namespace PortfolioCommon
{
    public interface IModalDlgActivator
    {
        void Activate(IntPtr _hwnd);
    }

    public delegate bool TExternalCommandEnabler(PMAdapterInterface.environment.IEnvironment env);
}
