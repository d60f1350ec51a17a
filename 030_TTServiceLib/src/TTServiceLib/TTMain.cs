/*
 * Holds the strongly typed accessor for the TTServiceLib.TTResource string table, used for the
 * service's user-facing texts, and TTUtils, which converts records from the TTAPIWrap layer into
 * the Symbol and DOMLevel contract types sent to clients.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;
using ProductPathInfo;
using TTATPlugin.TTServiceRef;

namespace TTServiceLib
{
	#region Resource
	[System.Diagnostics.DebuggerNonUserCode()]
	[System.Runtime.CompilerServices.CompilerGenerated()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	internal class TTResource
	{
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal TTResource()
		{
		}
		
		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// Built lazily on first access from the TTServiceLib.TTResource resources in this
				// assembly, then reused for every later lookup.
				if ((resourceMan == null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TTServiceLib.TTResource", typeof(TTResource).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				// Stays null unless set, and in that case GetString uses the current thread's UI
				// culture.
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to TimeTrader BackEnd Service.
		/// </summary>
		internal static string App {
			get {
				// Passes resourceCulture, so setting Culture changes every lookup made through
				// this class.
				return ResourceManager.GetString("App", resourceCulture);
			}
		}
		
		/// <summary>
		/// Text shown in the message box when the service host faults and is restarted.
		/// </summary>
		internal static string WeServiceHost_MHostOnFaulted_TODO__Faulted_State_ {
			get {
				return ResourceManager.GetString("WeServiceHost_MHostOnFaulted_TODO__Faulted_State_", resourceCulture);
			}
		}
	}
	#endregion
	#region Translations
	/// <summary>
	/// Holds no state, so the single instance in TTService serves all conversions.
	/// </summary>
	[Serializable]
	public class TTUtils
	{
		//Translations
		public Symbol SymbolData2Symbol(TTAPIWrap.SymbolData symbol)
		{
			// Copies the four constructor fields, then the pricing fields; the wrapper's Expiry
			// member becomes ExpiryDate.
			return new Symbol(symbol.Name, symbol.Desc, symbol.Exch, symbol.Type)
			{
				PriceScale = symbol.PriceScale,
				MinMove = symbol.MinMove,
				PointValue = symbol.PointValue,
				ExpiryDate = symbol.Expiry
			};
		}

		public DOMLevel NativeLevel2DOMLevel(TTAPIWrap.DOMlvl level)
		{
			// Argument order is ask, bid, ask volume, bid volume, matching the DOMLevel
			// constructor.
			return new DOMLevel(level.Ask, level.Bid, level.AskVolume, level.BidVolume);
		}
	}
	#endregion
}
