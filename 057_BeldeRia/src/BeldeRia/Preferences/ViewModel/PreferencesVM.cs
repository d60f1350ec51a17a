/*
 * A view model for the preferences window that holds the list of tab view models chosen by
 * EPreferencesJob flags. Init adds, keeps or disposes the Workspaces, Data, Trading and Misc tabs,
 * re-subscribes to their PropertyChanged events and selects a tab. Changes to a tab's HazErrors
 * are re-raised as this object's HazErrors. SaveSettings and RevertSettings pass the call on to
 * every tab, and Dispose releases the shared container and all tabs.
 */
using ComAutomationWrappers;
using BeldeRia.Preferences.Data.ViewModel;
using BeldeRia.Preferences.EnumsType;
using BeldeRia.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BeldeRia.Preferences.Misc.ViewModel;
using BeldeRia.Preferences.Trading.ViewModel;
using BeldeRia.Preferences.Workspaces.ViewModel;
using BrineLia;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace BeldeRia.Preferences.ViewModel {
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    public class PreferencesVM : BaseViewModel {
        /// <summary>
        /// When built from empty, the tab order is Workspaces, Data, Trading, Misc. Tabs added by a
        /// later Init call are appended at the end.
        /// </summary>
        private List<TabItemComAuto>    _contextsVM         = new List<TabItemComAuto>();

        // ------------------------------------------------------
        public PreferencesVM() : this( EPreferencesJob.All, 0, new ContainerWrapper() ) {
        }

        /// <summary>
        /// Container must be assigned before Init because every tab is constructed with it.
        /// </summary>
        public PreferencesVM( EPreferencesJob reg, int tabIndex, ContainerWrapper container ) : base( (System.Windows.Window)null ) {
            Container   = container;
            Init( reg, tabIndex );
        }

        public static string    RegMain => "Preferences";

        /// <summary>
        /// This is true if at least one tab reports errors, and false when there are no tabs.
        /// </summary>
        public bool             HazErrors               { get { return _contextsVM != null && _contextsVM.Any( context => context.HazErrors ); } }
        private ContainerWrapper Container              { get; set; }


        public IEnumerable<TabItemComAuto>  ContextsVM  { get { return _contextsVM; } }

        /// <summary>
        /// This returns null unless exactly one tab exists, for example when Init was called with a
        /// single flag.
        /// </summary>
        public TabItemComAuto SingleContextVM { 
            get {
                if( _contextsVM.Count != 1 ) {
                    return null;
                }

                return _contextsVM.First(); 
            } 
        }

        private int _tabIndexSelected = 0;
        public int  TabIndexSelected    { 
            get { return _tabIndexSelected; } 
            set {
                if( _tabIndexSelected != value ) {
                    // Example: with 3 tabs, setting 5 leaves the index unchanged. PropertyChanged
                    // is still raised, so bound controls re-read the kept value.
                    if(value >= 0 && value < _contextsVM.Count) {
                        _tabIndexSelected = value;
                    }

                    OnPropertyChanged( () => TabIndexSelected );
                }
            }
        }

        /// <summary>
        /// Init can be called again. Handlers are removed first so they are not attached twice. A
        /// tab whose flag is still set is kept as it is, not rebuilt, and a tab whose flag was
        /// cleared is disposed and removed. Adding only when none exists keeps at most one tab per
        /// type, which SingleOrDefault relies on.
        /// </summary>
        public void Init( EPreferencesJob reg, int tabIndex = 0 ) {

            _contextsVM.ForEach( con => { con.PropertyChanged -= Context_PropertyChanged; } );

            var     wnd     = _contextsVM.SingleOrDefault( con => con is WorkspacesVM );

            // All is checked on its own as well as through HasFlag, so All enables every tab
            // whatever its bit pattern.
            if( reg == EPreferencesJob.All || reg.HasFlag( EPreferencesJob.Workspaces ) ) {
                if( wnd == null ) {
                    _contextsVM.Add( new WorkspacesVM( Container, false ) );
                }
            } else {
                if( wnd != null ) {
                    wnd.Dispose();
                    _contextsVM.Remove( wnd );
                }
            }
            
            wnd     = _contextsVM.SingleOrDefault( con => con is DataVM );
            if( reg == EPreferencesJob.All || reg.HasFlag( EPreferencesJob.Data ) ) {
                if( wnd == null ) {
                    _contextsVM.Add( new DataVM( Container, false ) );
                }
            } else {
                if( wnd != null ) {
                    wnd.Dispose();
                    _contextsVM.Remove( wnd );
                }
            }
                
            wnd     = _contextsVM.SingleOrDefault( con => con is TradingSettingsAdapterVM );
            if( reg == EPreferencesJob.All || reg.HasFlag( EPreferencesJob.Trading ) ) {
                if( wnd == null ) {
                    _contextsVM.Add( new TradingSettingsAdapterVM( Container, false ) );
                }
            } else {
                if( wnd != null ) {
                    wnd.Dispose();
                    _contextsVM.Remove( wnd );
                }
            }

            wnd     = _contextsVM.SingleOrDefault( con => con is MiscVM );
            if( reg == EPreferencesJob.All || reg.HasFlag( EPreferencesJob.Misc ) ) {
                if( wnd == null ) {
                    _contextsVM.Add( new MiscVM( Container, false ) );
                }
            } else {
                if( wnd != null ) {
                    wnd.Dispose();
                    _contextsVM.Remove( wnd );
                }
            }

            _contextsVM.ForEach( con => { con.PropertyChanged += Context_PropertyChanged; } );

            // The list change is announced before TabIndexSelected is set, so the range check uses
            // the new tab count.
            OnPropertyChanged( () => ContextsVM );
            TabIndexSelected    = tabIndex;
        }

        void Context_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e ) {
            var     item        = sender as TabItemComAuto;
            
            if( item != null ) {
                // Only HazErrors changes are passed on; other property changes on a tab are
                // ignored here.
                if( e.PropertyName == Notify.GetPropertyName(() => item.HazErrors) ) {
                    OnPropertyChanged( () => HazErrors );
                }
            }
        }

        public void SaveSettings( System.IntPtr hwnd ) {
            foreach( var item in _contextsVM ) {
                // hwnd is passed to each tab in list order.
                item.SaveSettings( hwnd );
            }
        }

        public void RevertSettings() {
            foreach( var item in _contextsVM ) {
                item.RevertSettings();
            }
        }

        // ------------------------------------------------------
        public override void Dispose() {
            // Clearing Container and the list makes a second Dispose call do nothing. Each tab is
            // unsubscribed before it is disposed, so it cannot call back into this object during
            // teardown.
            if( Container != null ) {
                Container.Dispose();
                Container = null;
            }

            if( _contextsVM.Any() ) {
                foreach( var item in _contextsVM ) {
                    item.PropertyChanged  -= Context_PropertyChanged;
                    item.Dispose();
                }
                _contextsVM.Clear();
            }
        }
    }
}
