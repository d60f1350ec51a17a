/*
 * Data types shared by the LMAX server and the processes that call it, marked [Serializable] so
 * .NET Remoting copies them by value. A LoginParams is stored as XML text: Utils.ToString writes
 * it, ParamsStorage.Load reads that text from the registry, and Utils.FromString rebuilds it.
 * Because XmlSerializer skips Password and goes through ProtectedPassword, the stored text holds
 * only the DPAPI-protected form. Order quantities stay unsigned beside an IsBuy flag and get a
 * sign only when they go to the broker.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace LMAX.Common
{
    [Serializable]
    public sealed class LoginParams
    {
        public string Url;
        public string UserName;
        /// <summary>Kept out of the stored form, which holds ProtectedPassword instead.</summary>
        [XmlIgnore]
        public string Password;
        public Com.Lmax.Api.ProductType ProductType;

        /// <summary>The password as the stored form holds it: protected for the current user (DPAPI), base64.</summary>
        [XmlElement("Password")]
        public string ProtectedPassword
        {
            // Null and empty pass through unchanged; any other password has its UTF-8 bytes
            // protected by DPAPI for the current Windows user, with no extra entropy, and is then
            // base64-encoded, so only that user can read it back.
            get { return string.IsNullOrEmpty(Password) ? Password : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(Password), null, DataProtectionScope.CurrentUser)); }
            // This reverses the getter. Text protected by another user, or text that is not
            // base64, makes Unprotect or FromBase64String throw, and the error surfaces from the
            // deserialization.
            set { Password = string.IsNullOrEmpty(value) ? value : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser)); }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild the object in
        /// Utils.FromString.
        /// </summary>
        public LoginParams() { }
        public LoginParams(string _url, string _user_name, string _password, Com.Lmax.Api.ProductType _product_type)
        {
            Url = _url; UserName = _user_name; Password = _password; ProductType = _product_type;
        }

        public bool IsFull { get { return !string.IsNullOrEmpty(Url) && !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password); } }

        /// <summary>One server core serves one login: user, url and product.</summary>
        public string Hash { get { return string.Format("{0}@{1}/{2}", UserName, Url, ProductType); } }

        /// <summary>
        /// Equality includes Password while Hash leaves it out, so equal objects hash alike. Two
        /// logins that differ only in password share a hash without being equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            LoginParams o = obj as LoginParams;
            return o != null && o.Url == Url && o.UserName == UserName && o.Password == Password && o.ProductType == ProductType;
        }
        public override int GetHashCode() { return Hash.GetHashCode(); }

        /// <summary>The form the host stores; Utils.FromString reads it back.</summary>
        public override string ToString() { return Utils.ToString(this); }
    }

    /// <summary>
    /// Connection parameters stored per context (e.g. "Feed"): a string value of that name under the
    /// product's LMAX registry key, in the form LoginParams.ToString gives.
    /// </summary>
    public static class ParamsStorage
    {
        public static LoginParams Load(string _ctx)
        {
            string value = Microsoft.Win32.Registry.GetValue(ProductPathInfo.ProductPathInfo.LMAXDatafeedRegistry, _ctx, null) as string;
            // A missing key, a missing value or a non-string value gives an empty LoginParams,
            // whose IsFull is false. Any other text must be the XML that ToString wrote.
            return string.IsNullOrEmpty(value) ? new LoginParams() : Utils.FromString<LoginParams>(value);
        }
    }

    [Serializable]
    public sealed class Instrument
    {
        /// <summary>
        /// ISymbolFinder.GetByName returns this shared instance for an unknown name, so callers can
        /// test for it by reference. Its MyID is 0 and its Name is null.
        /// </summary>
        public static readonly Instrument Empty = new Instrument();

        public long MyID;
        public string Name;
        public string Description;
        public string Currency;
        public decimal LotSize = 1;
        public decimal TickSize;
    }

    public enum OrderCategory { Market, Limit, Stop }

    [Serializable]
    public sealed class OrderPlaceParams
    {
        public long InstrumentID;
        public OrderCategory Category;
        public bool IsBuy;
        public double Price;
        /// <summary>Unsigned quantity.</summary>
        public decimal Conracts;
        public Com.Lmax.Api.TimeInForce TIF;

        /// <summary>The broker takes sells as negative quantities.</summary>
        public decimal ConractsForPlace { get { return IsBuy ? Conracts : -Conracts; } }

        public override string ToString()
        {
            // This prints the unsigned Conracts with the word buy or sell, not the signed
            // ConractsForPlace, so a Limit sell of 5 shows as "Limit sell 5 of ...".
            return string.Format("{0} {1} {2} of {3} at {4} {5}", Category, IsBuy ? "buy" : "sell", Conracts, InstrumentID, Price, TIF);
        }
    }

    public enum OrderState { Working, PartiallyFilled, Filled, Cancelled, Rejected }

    [Serializable]
    public sealed class Order
    {
        /// <summary>The instruction id the order was placed with.</summary>
        public string OrderId;
        /// <summary>The id that ITrading.PlaceOrder returned for it.</summary>
        public string BrokerOrderId;
        public long InstrumentId;
        public decimal Quantity;
        public decimal FilledQuantity;
        public double AvgFillPrice;
        public OrderState State;
        public string RejectReason = "";
        /// <summary>False for a state the server assumed before the broker confirmed it.</summary>
        public bool IsRealStatus = true;

        /// <summary>
        /// Working and PartiallyFilled are the only open states; the other three end the order.
        /// </summary>
        public bool IsFinalState { get { return State == OrderState.Filled || State == OrderState.Cancelled || State == OrderState.Rejected; } }
    }

    [Serializable]
    public sealed class Position
    {
        public Instrument Instrument;
        public long AccountID;
        public decimal MP;
        public double AvgPrice;
        public double RealizedPnL;
        public double OpenPL;
    }

    [Serializable]
    public sealed class Account
    {
        public string ID;
        public string Currency;
    }

    [Serializable]
    public sealed class AccountBalance
    {
        public string ID;
        public string Currency;
        public decimal Balance;
        public decimal Available2Trade;
        public decimal UnrealisedProfitAndLoss;
        public decimal Margin;
        public decimal MarginPrcnt;
    }

    /// <summary>
    /// Each value is its own bit, so one request can ask for several fields at once. For example,
    /// Bid | Ask is 3, and all three fields together are 7.
    /// </summary>
    [Flags]
    public enum FieldType { Bid = 1, Ask = 2, Trade = 4 }

    [Serializable]
    public sealed class RTDataRequest
    {
        public RTDataRequest(Instrument _instrument, FieldType _fields) { Instrument = _instrument; Fields = _fields; }
        public Instrument Instrument { get; private set; }
        public FieldType Fields { get; private set; }
    }

    [Serializable]
    public struct RTData
    {
        public FieldType Field;
        public decimal Price;
        public decimal Volume;
    }

    [Serializable]
    public sealed class RTTick
    {
        public long InstrumentID;
        public RTData Data;
    }
}
