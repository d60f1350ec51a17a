using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using BrineLia;
using BugSlayerClientNET;
using torlelio.interop;

namespace BeldeRia.AutoTrading.ViewModel
{
    /// <summary>
    /// The auto-trading activation notice: the brokers the strategy trades through, each with a
    /// link to its properties, and whether the strategy stops when the session ends.
    /// </summary>
    public class AutoTradingActivateMessageVM : BaseViewModel
    {
        /// <summary>A broker of the notice; its command opens the broker's properties over the given window.</summary>
        public class BrokerItem
        {
            private IMCBrokerHandler _handler;

            public BrokerItem(string name, IMCBrokerHandler handler)
            {
                Name = name;
                _handler = handler;
                ShowPropertiesCommand = new BaseCommand(wnd =>
                {
                    var window = wnd as Window;
                    ulong hwnd = window == null ? 0 : (ulong)new WindowInteropHelper(window).Handle.ToInt64();
                    _handler.ShowTraderProperty(IDSGeneratorNet.nextCmdID(), hwnd);
                });
            }

            public string Name { get; private set; }

            public ICommand ShowPropertiesCommand { get; private set; }

            internal void Release()
            {
                COMUtils.ReleaseComRef(_handler);
                _handler = null;
            }
        }

        public List<BrokerItem> Brokers { get; private set; } = new List<BrokerItem>();

        public bool IsBreakOnSessionOff { get; private set; }

        public void Init(Dictionary<string, IMCBrokerHandler> brokers, bool isBreakOnSessionOff)
        {
            Brokers = brokers.Select(b => new BrokerItem(b.Key, b.Value)).ToList();
            IsBreakOnSessionOff = isBreakOnSessionOff;
            OnPropertyChanged(() => Brokers);
            OnPropertyChanged(() => IsBreakOnSessionOff);
        }

        public override void Dispose()
        {
            Brokers.ForEach(b => b.Release());
            Brokers.Clear();
        }
    }
}
