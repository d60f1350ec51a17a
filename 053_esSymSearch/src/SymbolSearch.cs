/*
 * COM-visible symbol lookup. Search turns its arguments into a query path with filters, and
 * SendRequest fetches that path asynchronously with the key header and parses the JSON into
 * SymbolResults. It then raises OnSymbolCount, one OnSymbol per result and finally OnFinish. Any
 * failure raises OnErrorMsg instead, and HTTP failures also delete the cached key through
 * ApiKey.OnError. m_bStop, set by Stop, makes later Search calls return at once and makes a
 * request still in flight drop its results; m_bRun backs IsRunning.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace esSymSearch
{
	[Guid("2043f078-2f13-4529-b40d-a695299c51cc")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[ComSourceInterfaces(typeof(_ISymbolSearchEvents))]
	public class SymbolSearch : ISymbolSearch
	{
		private delegate void OnErrorMsgDelegate(string error);

		private delegate void OnFinishDelegate();

		private delegate void OnSymbolCountDelegate(int count);

		private delegate void OnSymbolDelegate(string Symbol, string Description, string Type, string Exchange, string Cusip);

		private readonly string host = "https://lookup.dataservices.theice.com";

		/// <summary>
		/// Created along with each instance, so reading or downloading the key happens during
		/// construction.
		/// </summary>
		private ApiKey m_key = new ApiKey();

		private bool m_bStop;

		private bool m_bRun;

		private int m_sort;

		/// <summary>
		/// Raised to COM clients through the _ISymbolSearchEvents source interface, which they are
		/// matched to by name.
		/// </summary>
		private event OnErrorMsgDelegate OnErrorMsg;

		private event OnFinishDelegate OnFinish;

		private event OnSymbolCountDelegate OnSymbolCount;

		private event OnSymbolDelegate OnSymbol;

		public SymbolSearch()
		{
			Trace.TraceInformation("SymbolSearch()");
		}

		/// <summary>
		/// For example, Search(0, "IBM", "NYSE", 1, 0, 50) builds
		/// "/search?s=IBM&amp;start=0&amp;rows=50&amp;filter.exchange=NYSE&amp;filter.type=Stock,ETF".
		/// After Stop it raises no event, and an empty value raises only OnFinish.
		/// </summary>
		public void Search(int SearchBy, string sSearchValue, string sExchange, int Instrument, int lOffset, int lRows)
		{
			if (m_bStop)
			{
				return;
			}
			if (string.IsNullOrEmpty(sSearchValue))
			{
				if (this.OnFinish != null)
				{
					this.OnFinish();
				}
				return;
			}
			Trace.TraceInformation($"Search: {sSearchValue}");
			StringBuilder stringBuilder = new StringBuilder("/search?s=");
			// "*" leaves the s parameter empty.
			if (sSearchValue != "*")
			{
				stringBuilder.Append(Uri.EscapeDataString(sSearchValue));
			}
			// -1 omits the parameter; rows is sent only together with start.
			if (lOffset != -1)
			{
				stringBuilder.Append("&start=");
				stringBuilder.Append(lOffset);
				if (lRows != -1)
				{
					stringBuilder.Append("&rows=");
					stringBuilder.Append(lRows);
				}
			}
			// 8 is instrForex, which forces exchange FX and ignores sExchange.
			if (Instrument != 8)
			{
				if (!string.IsNullOrEmpty(sExchange))
				{
					stringBuilder.Append("&filter.exchange=");
					stringBuilder.Append(sExchange);
				}
			}
			else
			{
				stringBuilder.Append("&filter.exchange=FX");
			}
			string text = null;
			switch ((SymSearchInstrument)Instrument)
			{
			case SymSearchInstrument.instrStock:
				text = "Stock,ETF";
				break;
			case SymSearchInstrument.instrStockOption:
				text = "Stock Option";
				break;
			case SymSearchInstrument.instrFuture:
				text = "Future";
				break;
			case SymSearchInstrument.instrFutureOption:
				text = "Future Option";
				break;
			case SymSearchInstrument.instrIndices:
				text = "Index";
				break;
			case SymSearchInstrument.instrMoneyFund:
				text = "Fundamental";
				break;
			case SymSearchInstrument.instrMutualFund:
				text = "Fund";
				break;
			case SymSearchInstrument.instrGarvinBonds:
				text = "Bond";
				break;
			case SymSearchInstrument.instrForex:
				text = "Forex";
				break;
			// instrNone, instrCurrencyOption and out-of-range values set Instrument to 0, so no
			// type filter is added.
			default:
				Instrument = 0;
				break;
			}
			if (Instrument != 0)
			{
				stringBuilder.Append("&filter.type=");
				stringBuilder.Append(text);
			}
			// SendRequest is async void, so Search logs completion and returns before the download
			// ends.
			SendRequest(stringBuilder.ToString());
			Trace.TraceInformation("Search complete");
		}

		public void Stop()
		{
			Trace.TraceInformation("Stop search");
			m_bStop = true;
		}

		public int SortBy
		{
			get
			{
				return m_sort;
			}
			set
			{
				m_sort = value;
			}
		}

		public bool IsRunning => m_bRun;

		private async void SendRequest(string sRequest)
		{
			try
			{
				m_bRun = true;
				string url = host + sRequest;
				Trace.TraceInformation($"Download url: {url}");
				string text = await HttpGet(url);
				// Cleared before parsing, so IsRunning is already false while result events are
				// raised.
				m_bRun = false;
				Trace.TraceInformation($"Download complete: {text?.Length ?? 0} ({m_bStop})");
				// A Stop during the download discards the result without raising OnFinish.
				if (!m_bStop)
				{
					SymbolResults symbolResults = JSONUtils.FromJson<SymbolResults>(text);
					Trace.TraceInformation($"{symbolResults.size} symbols was found, {symbolResults.offset + symbolResults.size} from {symbolResults.numFound} ");
					if (this.OnSymbolCount != null)
					{
						this.OnSymbolCount(symbolResults.numFound);
					}
					foreach (SymbolInfo current in symbolResults.results)
					{
						// Each OnSymbol call is isolated: an exception thrown by a handler is
						// swallowed and the loop moves on; Cusip is always passed empty.
						try
						{
							if (this.OnSymbol != null)
							{
								this.OnSymbol(current.t, current.d ?? "", current.type, current.e, "");
							}
						}
						catch (Exception)
						{
						}
					}
					if (this.OnFinish != null)
					{
						this.OnFinish();
					}
				}
			}
			catch (HttpRequestException ex)
			{
				// Only HTTP failures delete the cached key; the reported text is the inner
				// exception's message when there is one.
				m_bRun = false;
				m_key.OnError();
				Trace.TraceError(ex.ToString());
				if (this.OnErrorMsg != null)
				{
					OnErrorMsgDelegate onErrorMsg = this.OnErrorMsg;
					string error = (ex.InnerException == null) ? ex.Message : ex.InnerException.Message;
					onErrorMsg(error);
				}
			}
			catch (Exception ex2)
			{
				m_bRun = false;
				Trace.TraceError(ex2.ToString());
				if (this.OnErrorMsg != null)
				{
					OnErrorMsgDelegate onErrorMsg2 = this.OnErrorMsg;
					string error2 = (ex2.InnerException == null) ? ex2.Message : ex2.InnerException.Message;
					onErrorMsg2(error2);
				}
			}
		}

		private async Task<string> HttpGet(string url)
		{
			try
			{
				// Adds TLS 1.2 to the enabled protocols without removing the others.
				ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
			}
			catch (Exception)
			{
			}
			// Sends the key as an Authorization header with scheme IDDS1 and parameter "apikey="
			// followed by the key.
			HttpClient httpClient = new HttpClient
			{
				DefaultRequestHeaders =
				{
					Authorization = new AuthenticationHeaderValue("IDDS1", "apikey=" + m_key.Key)
				}
			};
			string result = await httpClient.GetStringAsync(url);
			return result;
		}
	}
}
