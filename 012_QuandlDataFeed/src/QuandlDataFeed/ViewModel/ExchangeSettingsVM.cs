/*
 * View model for editing one ExchangeSettings. The constructor copies each setting into a property
 * that raises change notification, and ToExchangeSettings builds a new settings object from the
 * current values. Category and price scale are also offered as arrays of display strings with a
 * selected index, so a list control can bind to the index while the enum stays the stored value.
 * Setting either enum also raises change for its index property, which keeps the list selection in
 * step when the enum is set directly.
 */
using System;
using System.Linq;
using BrineLia;
using System.Linq.Expressions;
using QuandlDataFeed.Helper;
using IxteTo.DataFeeds;
using QuandlServerProxy;

namespace QuandlDataFeed.ViewModel {
	public class ExchangeSettingsVM : BrineLia.Notify {
		private string _exchange = "";
		public string Exchange {
			get { return _exchange; }
			set {
				_exchange = value; 
				OnPropertyChanged(() => Exchange);
			}
		}

		private SymbolCategory _category= SymbolCategory.eSC_STOCK;
		public SymbolCategory Category {
			get {return _category;}
			set {
				_category = value; 
				OnPropertyChanged(() => Category);
				OnPropertyChanged(() => SelectedIndexCategory);
			}
		}
		/// <summary>
		/// Built once for all instances, in enum declaration order; a category's position here is
		/// the index that SelectedIndexCategory reports.
		/// </summary>
		public static string[] _categories = Enum.GetValues(typeof(SymbolCategory)).Cast<SymbolCategory>().Select(sc => ResourceSymbolCategory2String.ToString(sc)).ToArray();
		public string[] Categories { 
			get { return _categories; }
		}
		public int SelectedIndexCategory { 
			get {
				// Maps the enum to its display string and looks up that string's position in
				// Categories.
				return Categories.IndexOf(ResourceSymbolCategory2String.ToString(Category));
			}
			set { 
				// Goes back through the display string to the enum; an index outside the array
				// range throws from the array access before Category is touched.
				Category = ResourceSymbolCategory2String.FromString(Categories[value]);
			}
		}

		private PriceScaleCodes _priceScale = PriceScaleCodes.BASECODE_E;
		public PriceScaleCodes PriceScale {
			get {	return _priceScale;}
			set {
				_priceScale = value; 
				OnPropertyChanged(() => PriceScale);
				OnPropertyChanged(() => SelectedIndexPriceScale);
			}
		}
		public static PriceScaleCodes[] _priceScaleCodes =  (from pricescale in Enum.GetValues(typeof(PriceScaleCodes)).Cast<PriceScaleCodes>() select pricescale).ToArray();
		/// <summary>
		/// Parallel to _priceScaleCodes position for position, so an index chosen in PriceScales
		/// selects the matching code.
		/// </summary>
		public static string[] _priceScales = (from pricescale in _priceScaleCodes select PriceScaleCodes2String.ToString(pricescale)).ToArray();
		public string[] PriceScales {
			get { return _priceScales; }
		}
		public int SelectedIndexPriceScale {
			// Unlike the category index, this looks up the enum value itself rather than its
			// display string.
			get { return _priceScaleCodes.IndexOf(PriceScale); }
			set { PriceScale = _priceScaleCodes[value]; }
		}

		private double _pointValue = 1;
		public double PointValue {
			get { return _pointValue; }
			set { 
				_pointValue = value;
				OnPropertyChanged(() => PointValue);
			}
		}

		private double _minMovement = 1;
		public double MinMovement {
			get { return _minMovement; }
			set {
				_minMovement = value;
				OnPropertyChanged(() => MinMovement);
			}
		}


		public ExchangeSettingsVM(ExchangeSettings settings) {
			Exchange = settings.Exchange;
			Category = settings.Category;
			PriceScale = settings.PriceScale;
			PointValue = settings.PointValue;
			MinMovement = settings.MinMovement;
		}
		/// <summary>
		/// Keeps the field defaults: empty exchange, stock category, BASECODE_E scale, and a point
		/// value and minimum movement of 1.
		/// </summary>
		public ExchangeSettingsVM() {}

		public ExchangeSettings ToExchangeSettings() {
			return new ExchangeSettings(Exchange, Category, PriceScale, PointValue, MinMovement);
		}
	}
}
