using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WPFHosting
{ // This is an helper class for Grid force refresh
	public static class ControlForceRefresh
	{

		private static Action EmptyDelegate = delegate() { };

		// This class contains a method named Refresh that refreshes the UI for a control
		public static void Refresh(this UIElement uiElement) {            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);        }
	}
}
