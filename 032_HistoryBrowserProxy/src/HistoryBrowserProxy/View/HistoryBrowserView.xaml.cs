/*
 * Hosts the history window and holds back error messages until the window has drawn. The
 * constructor takes the view model from DataContext, or makes a new one, subscribes to its
 * OnErrors and initializes it. An error raised before the first OnRender goes to a background
 * thread that polls every 200 ms under synckRender until OnRender sets _isFirstRender or OnClosed
 * sets _isClosed, and it is shown only if rendering happened. OnShowError posts itself to the
 * context captured at construction. Closing disposes the model with the window handle.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using HistoryBrowserProxy.Model_COM;
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Properties;
using ProductPathInfo;
using System.Threading;
using BrineLia;




namespace HistoryBrowserProxy.View
{
    /// <summary>
    /// Окно истории
    /// </summary>
    public partial class HistoryBrowserView : Window
    {
        bool _isFirstRender;
        bool _isClosed;
        /// <summary>
        /// Captured in the constructor; OnShowError compares it with the current context to decide
        /// whether to post.
        /// </summary>
        protected SynchronizationContext syncContext { get; set; }


        /// <summary>
        /// Создать окно 
        /// </summary>
        /// <param name="env"></param>
        /// <param name="parameters"></param> 
        public HistoryBrowserView(HBLogEnviroment env, ShowParameters parameters, IHBCallBack callBack)
        {
            InitializeComponent();
            syncContext = BaseViewModel.GetSynchronizationContext();
            HistoryBrowserProxy.ViewModel.HistoryBrowserVM model = this.DataContext as HistoryBrowserProxy.ViewModel.HistoryBrowserVM;
            if (model == null) model = new HistoryBrowserProxy.ViewModel.HistoryBrowserVM();
            model.OnErrors += (string error) =>
                {
                    bool isAwait = true;
                    // Read under the lock shared with OnRender, OnClosed and the polling threads.
                    lock (synckRender) isAwait = !_isFirstRender;
                    if (isAwait)
                    {
                        Thread th = new Thread(() =>
                        {
                            while (isAwait)
                            {
                                Thread.Sleep(200); 
                                // Stops waiting once the window has rendered or has been closed;
                                // an error for a window closed before drawing is dropped.
                                lock (synckRender) isAwait = !_isFirstRender && !_isClosed; 
                            }
                            bool rendered;
                            lock (synckRender) rendered = _isFirstRender;
                            if (rendered) OnShowError(error);
                        });
                        // A background thread does not keep the process alive if the window never
                        // renders.
                        th.IsBackground = true;
                        th.Start();
                    }
                    else
                        OnShowError(error);
                };
            model.Initialize(env, callBack, parameters); 
        }

        private void OnShowError(string error)
        {
            if (syncContext != SynchronizationContext.Current)
            {
                // Post returns at once, and the message box opens later on the captured context's
                // thread.
                syncContext.Post(__ => OnShowError(error), null);
                return;
            }
            MessageBox.Show(this, error, ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// для первого события отрисовки
        /// </summary>
        private object synckRender = new object();
        /// <summary>
        /// Событие окончания рендринга
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (!_isFirstRender)
            {
                // Only the first render changes the flag; later renders skip the lock.
                lock (synckRender) _isFirstRender = true;
            }
        }

        /// <summary>
        /// Закрыть окно
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            //сообщение вызвавшему UI окну сообщение чтобы отсоели  этот поток
            HistoryBrowserProxy.ViewModel.HistoryBrowserVM model = this.DataContext as HistoryBrowserProxy.ViewModel.HistoryBrowserVM;
            // Passes the window's native handle as a long to the model's Dispose before the window
            // closes.
            if (model != null) model.Dispose(new System.Windows.Interop.WindowInteropHelper(this).Handle.ToInt64());
            base.OnClosing(e);
        }

        protected override void OnClosed(System.EventArgs e)
        {
            lock (synckRender) _isClosed = true;
            base.OnClosed(e);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window through the normal OnClosing and OnClosed path.
            if (e.Key == Key.Escape)
                this.Close();
        }
    }
}
