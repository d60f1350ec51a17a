/*
 * Picks the preferences page template by the runtime type of the view model, looking the template
 * up by resource key from the container. It returns null for other types, or when the container is
 * not a FrameworkElement or the item is null.
 */
using BeldeRia.Preferences.Data.ViewModel;
using BeldeRia.Preferences.Misc.ViewModel;
using BeldeRia.Preferences.Trading.ViewModel;
using BeldeRia.Preferences.Workspaces.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.Preferences.TemplateSelectors
{
	internal class PreferenceItemTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			FrameworkElement element = container as FrameworkElement;

			if (element != null && item != null)
			{
				if (item is WorkspacesVM)
					return element.FindResource("WorkspacesTemplate") as DataTemplate;

				if (item is DataVM)
					return element.FindResource("DataTemplate") as DataTemplate;

				if (item is MiscVM)
					return element.FindResource("MiscTemplate") as DataTemplate;

				if (item is TradingSettingsAdapterVM)
					return element.FindResource("TradingTemplate") as DataTemplate;
			}

			return null;
		}
	}
}
