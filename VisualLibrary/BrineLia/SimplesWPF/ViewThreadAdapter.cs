using System;
using System.Threading;
using System.Windows.Threading;

namespace BrineLia.SimplesWPF
{
    public delegate void ViewThreadStoppingHandler(ViewThreadAdapter sender);

    /// <summary>
    /// A thread of its own for windows (STA, with a WPF dispatcher): work handed to Invoke runs there, in order.
    /// </summary>
    public class ViewThreadAdapter : IDisposable
    {
        private readonly Thread _thread;
        private Dispatcher _dispatcher;

        /// <summary>Raised (on the view thread) when the thread's dispatcher is stopping.</summary>
        public event ViewThreadStoppingHandler ViewThreadStopping;

        public ViewThreadAdapter()
        {
            using (var started = new ManualResetEventSlim(false))
            {
                _thread = new Thread(() =>
                {
                    _dispatcher = Dispatcher.CurrentDispatcher;
                    SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(_dispatcher));
                    _dispatcher.ShutdownStarted += (s, e) => ViewThreadStopping?.Invoke(this);
                    started.Set();
                    Dispatcher.Run();
                });
                _thread.SetApartmentState(ApartmentState.STA);
                _thread.IsBackground = true;
                _thread.Name = "ViewThread";
                _thread.Start();
                started.Wait();
            }
        }

        public Dispatcher Dispatcher => _dispatcher;

        public bool IsAlive => _thread.IsAlive && !_dispatcher.HasShutdownStarted;

        /// <summary>Runs the action on the view thread; waits for it unless isAsync.</summary>
        public void Invoke(Action action, bool isAsync = false)
        {
            if (_dispatcher.HasShutdownStarted) return;
            if (_dispatcher.CheckAccess())
                action();
            else if (isAsync)
                _dispatcher.BeginInvoke(action);
            else
                _dispatcher.Invoke(action);
        }

        public void Dispose()
        {
            if (!_dispatcher.HasShutdownStarted)
                _dispatcher.InvokeShutdown();
            if (Thread.CurrentThread != _thread)
                _thread.Join(TimeSpan.FromSeconds(5));
        }
    }
}
