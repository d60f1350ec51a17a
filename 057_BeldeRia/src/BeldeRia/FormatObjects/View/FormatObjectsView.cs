/*
 * Dialog window for the format-objects view model. The constructor gives it the owner passed in as
 * a number, builds the view model from four containers (or an empty one), and restores saved
 * window state. The view model is disposed when the window closes. OK, Cancel, Enter and Escape
 * all set DialogResult, and page buttons run commands stored in their Tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using BeldeRia.FormatObjects.ViewModel;

namespace BeldeRia.FormatObjects.View
{
	/// <summary>
	/// Interaction logic for FormatObjectsView.xaml
	/// </summary>
	public partial class FormatObjectsView : Window
	{
		#region properties

		public FormatObjectsVM VMContext
		{
			get
			{
				return DataContext as FormatObjectsVM;
			} //get
		} //VMContext

		/// <summary>
		/// Cached after the first non-zero read. EnsureHandle creates the native window if it does
		/// not exist yet, so the getter can be used before Show.
		/// </summary>
		nint _handle = IntPtr.Zero;
		public nint Handle
		{
			get
			{
				if (_handle != IntPtr.Zero)
				    return _handle;

				var handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;

				if (handle != IntPtr.Zero)
					_handle = handle;
				else
					_handle = new System.Windows.Interop.WindowInteropHelper(this).EnsureHandle();

				return _handle;
			} //get
		} //Handle

		#endregion

		

		#region constructor

		/// <summary>
		/// Delegates with no containers, so the overload builds a default view model.
		/// </summary>
		public FormatObjectsView(long parent)
			:this(parent /*owner*/, 0 /*startTabIndex*/, null, null, null, null)
		{
			InitializeComponent();
            
		} //constructor

		public FormatObjectsView(long parent, int startTabIndex, 
				torlelio.interop.IFormatObjectsContainer instruments,
				torlelio.interop.IFormatObjectsContainer studies,
				torlelio.interop.IFormatObjectsContainer drawings,
				torlelio.interop.IFormatObjectsContainer signals
			)
		{
			InitializeComponent();

            BrineLia.SimplesWPF.ButtonsHidder.CreateHidder(this);

			BrineLia.UIHelper.SetWindowOwner(this, parent, forceShowActivated:true);

			// Only instruments is checked: a null instruments gives the parameterless view model
			// and discards the other three arguments.
			DataContext = (instruments == null) ?
				new FormatObjectsVM():
				new FormatObjectsVM(startTabIndex, instruments, studies, drawings, signals);

			var holdSize = false;
            var holdPosition = false;
			BrineLia.SimplesWPF.WPFWindowState.AppendState(this, FormatObjectsVM.RegMain, "wnd", true, holdSize:holdSize, holdPosition:holdPosition);
		} //constructor

		#endregion constructor

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (VMContext != null){
				VMContext.Dispose();
			}

			base.OnClosing(e);
		} //OnClosing

		#region events handlers

		private void OK_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		} //OK_Click

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		} //Cancel_Click

        

		/// <summary>
		/// The page commands that take their arguments as an array (format, remove, status,
		/// script): the button's command (its Tag) gets this window, the owner of what they open.
		/// </summary>
		private void ArrayCommand_Click(object sender, RoutedEventArgs e)
		{
			// A sender without a Tag holding an ICommand is ignored.
			var command = (sender as FrameworkElement)?.Tag as System.Windows.Input.ICommand;
			if (command != null)
				command.Execute(new object[] { this });
		}

		private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Both keys call the click handlers with nulls, which neither handler reads.
			if (e.Key == System.Windows.Input.Key.Escape) {
				Cancel_Click(null, null);
			} else if (e.Key == System.Windows.Input.Key.Enter) {
				OK_Click(null, null);
			}
		} //Window_KeyDown

		#endregion event handlers

		
	} //class
} //namespace
