/*
 * A modal Yes/No confirmation window that binds to itself and shows two messages, a caption and a
 * "do not ask" flag. Show calls Create, which builds the window and sets its owner, then shows it
 * modally and returns Result. The constructor applies optional size and style overrides and picks
 * the default button from defaultResult. Result is set by the Yes and No buttons, which pair the
 * choice with DoNotAsk to give one of four values. OnClosing turns None into No.
 */
using BrineLia.SimplesWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace BeldeRia.FormatObjects.View {
    public partial class FormatObjectsConfirmView {
        /// <summary>
        /// Starting at No means closing by Escape, N or the title bar reports No, even when
        /// DoNotAsk is ticked.
        /// </summary>
        private FormatObjectsConfirmViewResult  _result             = FormatObjectsConfirmViewResult.No;


        /// <summary>
        /// These are plain properties with no change notification, so they are only seen by
        /// bindings because the constructor sets them before the window is shown.
        /// </summary>
        public string       TopMessageBoxText   { get; set; }
        public string       CenterMessageBoxText{ get; set; }
        public string       Caption             { get; set; }
        private bool        _doNotAsk;
        public bool         DoNotAsk            { 
            get { return _doNotAsk; }
            set { _doNotAsk = value; }
        }
        


        public FormatObjectsConfirmViewResult   Result { 
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Example: with maxWindowWidth NaN and sizeToContent null, no MaxWidth is set and the
        /// window sizes to its content. With 500, MaxWidth becomes 500 and SizeToContent is left as
        /// it is.
        /// </summary>
        private FormatObjectsConfirmView( string topMessageBoxText, string centerMessageBoxText, string caption, FormatObjectsConfirmViewResult defaultResult, double maxWindowWidth = 500, Style style = null, Brush background = null, Thickness? padding = null, double maxWindowHeight = System.Double.NaN, double minWindowWidth = System.Double.NaN, double minWindowHeight = System.Double.NaN, SizeToContent? sizeToContent = null ) {
            this.InitializeComponent();

            if( style != null ) {
                this.Style      = style;
            }
            if( background != null ) {
                this.Background = background;
            }
            if( padding != null ) {
                this.Padding    = (Thickness)padding;
            }

            if ( !System.Double.IsNaN( maxWindowWidth ) && !System.Double.IsInfinity( maxWindowWidth ) && maxWindowWidth > 0 ) {
                this.MaxWidth       = maxWindowWidth;
            }else {
                this.SizeToContent  = SizeToContent.WidthAndHeight;
            }
            // The minimum sizes accept 0, but the maximum sizes need a value above 0. NaN or
            // infinity leaves the property unchanged.
            if( !System.Double.IsNaN( minWindowHeight ) && !System.Double.IsInfinity( minWindowHeight ) && minWindowHeight >= 0 ) {
                this.MinHeight      = minWindowHeight;
            }
            if( !System.Double.IsNaN( minWindowWidth ) && !System.Double.IsInfinity( minWindowWidth ) && minWindowWidth >= 0 ) {
                this.MinWidth       = minWindowWidth;
            }
            if( !System.Double.IsNaN( maxWindowHeight ) && !System.Double.IsInfinity( maxWindowHeight ) && maxWindowHeight > 0 ) {
                this.MaxHeight      = maxWindowHeight;
            }
            if( sizeToContent != null ) {
                this.SizeToContent  = (SizeToContent)sizeToContent;
            }

            ButtonsHidder.CreateHidder( this );

            // The window is its own DataContext, so the XAML binds straight to TopMessageBoxText,
            // CenterMessageBoxText, Caption and DoNotAsk.
            this.DataContext            = this;
            this.TopMessageBoxText      = topMessageBoxText;
            this.CenterMessageBoxText   = centerMessageBoxText;
            this.Caption                = caption;
            
            // The NotAsk variants also tick DoNotAsk. A defaultResult of None matches no case, so
            // neither button becomes default and neither gets focus.
            switch( defaultResult ) {
                case FormatObjectsConfirmViewResult.Yes:
                    btnYes.IsDefault    = true;
                    btnYes.Focus();
                    break;


                case FormatObjectsConfirmViewResult.YesNotAsk:
                    btnYes.IsDefault    = true;
                    btnYes.Focus();
                    this.DoNotAsk       = true;
                    break;

                case FormatObjectsConfirmViewResult.NoNotAsk:
                    btnNo.IsDefault     = true;
                    btnNo.Focus();
                    this.DoNotAsk       = true;
                    break;

                case FormatObjectsConfirmViewResult.No:
                    btnNo.IsDefault     = true;
                    btnNo.Focus();
                    break;
            }
        }
        /// <summary>
        /// Create passes every size argument explicitly, so the constructor's own defaults are not
        /// used on this path. The default here is an 800-pixel width cap with sizing to content.
        /// </summary>
        public static FormatObjectsConfirmViewResult Show( string topMessageBoxText, string centerMessageBoxText, string caption, FormatObjectsConfirmViewResult defaultResult, Window owner, long ownerHwnd, double maxWindowWidth = 800, double maxWindowHeight = System.Double.NaN, double minWindowWidth = System.Double.NaN, double minWindowHeight = System.Double.NaN, SizeToContent? sizeToContent = SizeToContent.WidthAndHeight, Style style = null, Brush background = null, Thickness? padding = null ) {

            FormatObjectsConfirmView    dlg = Create( topMessageBoxText, centerMessageBoxText, caption, defaultResult, owner, ownerHwnd, maxWindowWidth, maxWindowHeight, minWindowWidth, minWindowHeight, sizeToContent, style, background, padding );
            dlg.ShowDialog();

            return dlg.Result;
        }

        /// <summary>
        /// The caller must show the returned window and read Result itself.
        /// </summary>
        public static FormatObjectsConfirmView Create( string topMessageBoxText, string centerMessageBoxText, string caption, FormatObjectsConfirmViewResult defaultResult, Window owner, long ownerHwnd, double maxWindowWidth, double maxWindowHeight, double minWindowWidth, double minWindowHeight, SizeToContent? sizeToContent, Style style = null, Brush background = null, Thickness? padding = null ) {
            FormatObjectsConfirmView    dlg = new FormatObjectsConfirmView( topMessageBoxText, centerMessageBoxText, caption, defaultResult, maxWindowWidth, style, background, padding, maxWindowHeight, minWindowWidth, minWindowHeight, sizeToContent );

            // An owner Window takes priority over ownerHwnd. An ownerHwnd of 0 means the window
            // gets no owner.
            if( owner != null ) {
                BrineLia.UIHelper.SetWindowOwner( dlg, owner, true );
            } else {
                if( ownerHwnd != 0 ) {
                    BrineLia.UIHelper.SetWindowOwner( dlg, ownerHwnd, true );
                }
            }

            return dlg;
        }

        /// <summary>
        /// Example: with DoNotAsk ticked, Yes gives YesNotAsk; without it, Yes gives Yes.
        /// </summary>
        private void BtnYes_Click( object sender, RoutedEventArgs e ) {
            if( this.DoNotAsk ) {
                this.Result     = FormatObjectsConfirmViewResult.YesNotAsk;
            }else {
                this.Result     = FormatObjectsConfirmViewResult.Yes;
            }

            Close();
        }

        private void BtnNo_Click( object sender, RoutedEventArgs e ) {
            if( this.DoNotAsk ) {
                this.Result     = FormatObjectsConfirmViewResult.NoNotAsk;
            }else {
                this.Result     = FormatObjectsConfirmViewResult.No;
            }
            
            Close();
        }

        private void Window_KeyDown( object sender, KeyEventArgs e ) {
            // With Alt held, WPF reports the letter in SystemKey and not in Key, so both are
            // checked. This path closes without touching Result, so the current value (No unless
            // set elsewhere) is returned.
            if( e.Key == Key.Escape || e.Key == Key.N || ( e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.N ) ) {
                e.Handled           = true;
                Close();
            }
            // Y or Alt+Y acts like clicking Yes, so DoNotAsk is respected and the window closes.
            if( e.Key == Key.Y || ( e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.Y ) ) {
                this.BtnYes_Click( null, null );
                e.Handled           = true;
            }
        }

        protected override void OnClosing( CancelEventArgs e ) {
            // Result can only be None if a caller set it through the public setter, and this stops
            // None from ever being returned.
            if( this.Result == FormatObjectsConfirmViewResult.None ) {
                this.Result         = FormatObjectsConfirmViewResult.No;
            }

            base.OnClosing(e);
        }
    }
}
