using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace BrineLia
{
    /// <summary>Base of the view models that work on the UI thread they were made on.</summary>
    [Serializable]
    public class BaseViewModel : Notify, IDisposable
    {
        [NonSerialized]
        private SynchronizationContext _syncContext;

        protected SynchronizationContext syncContext
        {
            get { return _syncContext; }
            set { _syncContext = value; }
        }

        /// <summary>The object that owns this model (a window, a COM host, a parent model).</summary>
        protected object owner;

        // Kept as object, so that loading a view model needs no WPF (Mono has none).
        [NonSerialized]
        private object _window;

        /// <summary>The window that shows this model, set by the view.</summary>
        public Window Window
        {
            get { return _window as Window; }
            set { _window = value; }
        }

        public BaseViewModel() : this(null)
        {
        }

        public BaseViewModel(object owner)
        {
            this.owner = owner;
            syncContext = GetSynchronizationContext();
        }

        /// <summary>The current thread's context; on a thread without one, a WPF dispatcher context is installed.</summary>
        public static SynchronizationContext GetSynchronizationContext()
        {
            var context = SynchronizationContext.Current;
            if (context == null)
            {
                context = CreateDispatcherContext();
                SynchronizationContext.SetSynchronizationContext(context);
            }
            return context;
        }

        // Apart, so that a thread which already has a context never loads WPF (Mono has none).
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SynchronizationContext CreateDispatcherContext()
        {
            return new DispatcherSynchronizationContext(Application.Current != null
                ? Application.Current.Dispatcher
                : Dispatcher.CurrentDispatcher);
        }

        [NonSerialized]
        private readonly object _safeLock = new object();

        /// <summary>Runs the action under this model's lock, so that threads do not interleave in it.</summary>
        protected void ActionSafe(Action action)
        {
            lock (_safeLock ?? this)
            {
                action();
            }
        }

        public virtual void Dispose()
        {
        }
    }
}
