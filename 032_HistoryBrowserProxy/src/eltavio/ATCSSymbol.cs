/*
 * Holds the description of a trading symbol: its name, exchange, data feed, category, expiration,
 * pricing fields, option fields and currency. It also provides two formatted views, one of the
 * expiration date and one of the tick size. The instance IsSymbolEquals compares a fixed set of
 * four fields, unless the broker flag is set. In that case it defers to the static comparison,
 * which first requires equal meaninglessFieldsMask values. The static comparison then always
 * compares name and dataFeed, and checks other fields only when Is_Field_Meaning says their bit is
 * not set in the mask.
 */
using System;

namespace eltavio {
    /// <summary>
    /// Описание символа.
    /// </summary>
    public class ATCSSymbol {
        public string Str_expirationDate {
            get {
                // expirationDate is treated as an OLE Automation day number. Values of 2 or less,
                // including 0, give an empty string, and larger values are formatted in the
                // current culture's short date pattern.
                if (expirationDate > 2) {
                    return DateTime.FromOADate(expirationDate).ToShortDateString();
                }
                return "";
            }
        }


        public string MinTick {
            get {
                // The tick is priceScale times minMove; for example, 0.01 × 5 gives 0.05. That
                // product is passed to the shared string helper for formatting.
                return BrineLia.StringHelpers.GetStringViewFormatValue((priceScale * minMove)
                    , 2, 9, 2, true, true);
            }
        }

        
        /// <summary>
        /// Проверяет описание символа на равенство с другим.
        /// </summary>
        /// <param name="symbol">Проверяемый символ</param>
        /// <param name="isBroker">Является ли определение символа определением от брокера.<br/>
        /// Если да, то в определении от брокера не всегда определены все поля (например, для фьючерсов-продолжений),
        /// что сказывается на методе сравнения.</param>
        /// <returns></returns>
        public bool IsSymbolEquals(ATCSSymbol symbol, bool isBroker) {
            // The broker path puts this instance first, so the comparison is driven by the mask
            // both symbols must share. A null symbol still yields false, because the static method
            // rejects nulls.
            if (isBroker) {
                return IsSymbolEquals(this, symbol);
            }
            // Outside the broker path the mask is ignored. Name, exchange and dataFeed are
            // compared ignoring case, and the category must match exactly.
            return symbol != null && string.Equals(name, symbol.name, StringComparison.InvariantCultureIgnoreCase)
                          && string.Equals(exchange, symbol.exchange, StringComparison.InvariantCultureIgnoreCase)
                          && string.Equals(dataFeed, symbol.dataFeed, StringComparison.InvariantCultureIgnoreCase)
                          && symbolCategory.Equals(symbol.symbolCategory);
        }


        /// <summary>
        /// Проверить описание символов на их равенство.
        /// </summary>
        /// <param name="symbol1">Первое описание</param>
        /// <param name="symbol2">Второе описание</param>
        /// <returns>Равны ли символы</returns>
        public static bool IsSymbolEquals(ATCSSymbol symbol1, ATCSSymbol symbol2) {
            // The masks must match exactly, so reading symbol1's mask below also describes
            // symbol2's.
            if (symbol1 != null && symbol2 != null
                                && symbol1.meaninglessFieldsMask.Equals(symbol2.meaninglessFieldsMask)) {
                // The value is true when all 32 bits are set, for example a mask of -1, because
                // the int is sign-extended to long. In that case only name and dataFeed are
                // compared.
                var meaninglessFieldsAreEquals = !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 0xFFFFFFFFL);
                // The bits are 1 for root, 4 for exchange, 8 for description, 16 for category, 32
                // for expiration, 64 for PutOrCall, 128 for strike and 512 for currency. For
                // example, a mask of 4 skips only the exchange check. priceScale, minMove and
                // bigPointValue are never compared.
                return
                    string.Equals(symbol1.name, symbol2.name, StringComparison.InvariantCultureIgnoreCase) && string.Equals(symbol1.dataFeed, symbol2.dataFeed, StringComparison.InvariantCultureIgnoreCase)
                    && (meaninglessFieldsAreEquals || !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 1L) || string.Equals(symbol1.root, symbol2.root
                        , StringComparison.InvariantCultureIgnoreCase))
                    && (meaninglessFieldsAreEquals || !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 8L) || string.Equals(symbol1.description, symbol2.description
                        , StringComparison.InvariantCultureIgnoreCase))
                    && (meaninglessFieldsAreEquals || !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 4L) || string.Equals(symbol1.exchange, symbol2.exchange
                        , StringComparison.InvariantCultureIgnoreCase))
                    && (meaninglessFieldsAreEquals || !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 16L) || symbol1.symbolCategory.Equals(symbol2.symbolCategory))
                    && (meaninglessFieldsAreEquals || !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 32L) || symbol1.expirationDate.Equals(symbol2.expirationDate))
                    && (meaninglessFieldsAreEquals || !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 64L) || symbol1.PutOrCall.Equals(symbol2.PutOrCall))
                    && (meaninglessFieldsAreEquals || !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 128L) || symbol1.strikePrice.Equals(symbol2.strikePrice))
                    && (meaninglessFieldsAreEquals || !Is_Field_Meaning(symbol1.meaninglessFieldsMask, 512L) || symbol1.currencyCode.Equals(symbol2.currencyCode))
                    ;
            }
            // Reached when either symbol is null or the masks differ.
            return false;
        }


        /// <summary>
        /// Узнать, имеет ли значение какое-то поле в "маске бесполезных данных".
        /// </summary>
        /// <param name="meaninglessFieldsMask">Маска интересующего нас символа</param>
        /// <param name="_fld">Поле, которое нужно проверить</param>
        /// <returns>Имеет ли значение каждое проверяемое поле, или все</returns>
        public static bool Is_Field_Meaning(long meaninglessFieldsMask, long _fld) {
            // A field is meaningful unless every bit of _fld is set in the mask. With mask 12,
            // _fld 4 gives 12 & 4 = 4, so the result is false; _fld 1 gives 0, so the result is
            // true.
            return !(_fld == (meaninglessFieldsMask & _fld));
        }


        public string name { get; set; }

        public string root { get; set; }

        public string description { get; set; }

        public string exchange { get; set; }

        public string dataFeed { get; set; }

        public CSGeneratorEnums.tagTSCATEGORIES symbolCategory { get; set; }

        /// <summary>
        /// An OLE Automation day number, as read by Str_expirationDate.
        /// </summary>
        public int expirationDate { get; set; }

        public int priceScaleCode { get; set; }

        public double priceScale { get; set; }

        public int minMove { get; set; }

        public double bigPointValue { get; set; }

        public bool PutOrCall { get; set; }

        public double strikePrice { get; set; }

        /// <summary>
        /// Each set bit marks a field that the static IsSymbolEquals skips. The value is an int, so
        /// it is widened to long before the masks are checked.
        /// </summary>
        public int meaninglessFieldsMask { get; set; }

        public CSGeneratorEnums.tagTSCURRENCY currencyCode { get; set; }


        /// <summary>
        /// The 15 data property names, in declaration order. nameof keeps them in step with
        /// renames, and the computed properties Str_expirationDate and MinTick are not included.
        /// </summary>
        public static string[] properties = new string[]{
            nameof(name), nameof(root), nameof(description), nameof(exchange), nameof(dataFeed)
            , nameof(symbolCategory), nameof(expirationDate), nameof(priceScaleCode), nameof(priceScale)
            , nameof(minMove), nameof(bigPointValue), nameof(PutOrCall), nameof(strikePrice)
            , nameof(meaninglessFieldsMask), nameof(currencyCode)
        };
    }
}
