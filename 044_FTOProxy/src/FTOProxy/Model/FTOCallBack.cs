/*
 * Implements the WCF callback contract by forwarding each notification to an assignable delegate,
 * doing nothing when that delegate is unset. Multiple concurrency lets callbacks arrive on several
 * threads at once, so the delegates may run concurrently.
 */
using System;
using FTOProxy.Interface;
using System.ServiceModel;

namespace FTOProxy.Model
{
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class FTOCallBack : IFTOCallBack
    {
        /// <summary>
        /// Receives the native window handle as a 64-bit value.
        /// </summary>
        public delegate void WindowOperation(Int64 handle);

        public WindowOperation OnShowed { get; set; }

        public WindowOperation OnClosed { get; set; }

        public Action OnPing { get; set; }

        public Func<bool> OnIsBreak { get; set; }

        public virtual void Ping()
        {
            if (OnPing != null)
            {
                OnPing();
            }
        }

        public virtual void Showed(Int64 handle)
        {
            if (OnShowed != null)
            {
                OnShowed(handle);
            }
        }
        
        public virtual void Closed(Int64 handle)
        {
            if (OnClosed != null)
            {
                OnClosed(handle);
            }
        }

        /// <summary>
        /// Without an OnIsBreak handler the answer defaults to false.
        /// </summary>
        public virtual bool IsBreak()
        {
            bool _isBreak = false;

            if (OnIsBreak != null)
            {
                _isBreak = OnIsBreak();
            }

            return _isBreak;
        }
    }
}
