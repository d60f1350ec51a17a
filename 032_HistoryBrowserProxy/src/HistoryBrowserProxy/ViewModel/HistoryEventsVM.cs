/*
 * Holds one log environment and listens to its change notifications. Once the environment is both
 * initialized and filled, its current session goes to CreateLogsDocument, which first moves onto
 * the stored synchronization context when called from another thread. Setting a new environment
 * unsubscribes the old one before subscribing the new one.
 */
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.Logs;
using BrineLia;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;

namespace HistoryBrowserProxy.ViewModel
{
	public class HistoryEventsVM : BaseViewModel
	{
		public HBLogEnviroment LogEnviroment { get; private set; }


		public HistoryEventsVM(HBLogEnviroment env) : base(null)
		{
			SetHBEnviroment(env);
		}

		#region LogEnviroment
		public void SetHBEnviroment(HBLogEnviroment env)
		{
			// Unsubscribing first stops a replaced environment from still triggering document
			// creation.
			if (LogEnviroment != null)
			{
				LogEnviroment.PropertyChanged -= LogEnviroment_PropertyChanged;
			}

			LogEnviroment = env;

			if (LogEnviroment != null)
			{
				OnPropertyChanged(() => LogEnviroment);
                LogEnviroment.PropertyChanged += LogEnviroment_PropertyChanged;
                // A simulated IsInitialized notification makes an environment that is already
                // initialized and filled get handled at once, not only on its next change.
                LogEnviroment_PropertyChanged(LogEnviroment, new PropertyChangedEventArgs(Notify.GetPropertyName(() => LogEnviroment.IsInitialized)));
			}
		}


		private void CreateLogsDocument(LogsSession sessia)
		{
			if (syncContext != null && syncContext != SynchronizationContext.Current)
			{
				// Send blocks until the repeated call has run on the captured context's thread.
				syncContext.Send((__) => CreateLogsDocument(sessia), null);
				return;
			}

		}


		private void LogEnviroment_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			HBLogEnviroment env = sender as HBLogEnviroment;
			if (env != null)
			{
                if (e.PropertyName == Notify.GetPropertyName(() => env.IsInitialized) 
                    || e.PropertyName == Notify.GetPropertyName(() => env.IsFilled))
                {
                    if (env.IsInitialized && env.IsFilled)
                    {
                        CreateLogsDocument(env.CurrentSessia);
                    }
                }
			}
		}
        #endregion //LogEnviroment

        public override void Dispose()
		{
			
		}
	}
}
