/*
 * SymbolInfo is a serializable record for one instrument. CSymbolList fills a list of these
 * records from a SQL join over portfolio, data feed and exchange tables, read through a COM table
 * object, and finds entries in it. Equality, ordering and lookup all compare data feed name,
 * symbol name, exchange name and category, never the numeric ids.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using HistoryLoaderLib.Helpers;

namespace HistoryLoaderLib
{
	/// <summary>
	/// Only the private fields carry DataMember, so serialization sees the fields and not the
	/// read-only properties. The default constructor leaves the strings empty and the category at
	/// Nothing.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public sealed class SymbolInfo 
	{
        public int SymbolID { get { return this.m_Symbol; } }
		public string SymbolName { get { return this.m_SymbolName; } }
		public int DataFeedID { get { return m_DataFeed; } }
		public string DataFeedName { get { return this.m_DataFeedName; } }
		public string ExchangeName { get { return this.m_ExchangeName; } }
		public TsBaseEnums.TagTsCategories Category { get { return this.m_Category; } }

		[System.Runtime.Serialization.DataMember]
		private int		m_Symbol;
		[System.Runtime.Serialization.DataMember]
		private string  m_SymbolName = "";
		[System.Runtime.Serialization.DataMember]
		private int      m_DataFeed;
		[System.Runtime.Serialization.DataMember]
		private string  m_DataFeedName = "";
		[System.Runtime.Serialization.DataMember]
		private string  m_ExchangeName = "";
		[System.Runtime.Serialization.DataMember]
		private TsBaseEnums.TagTsCategories  m_Category = TsBaseEnums.TagTsCategories.Nothing;

		public SymbolInfo()
		{
		}

		public SymbolInfo(int symbolId, string symbolName, int dataFeedID, string dataFeedName, string exchange, TsBaseEnums.TagTsCategories category)
		{
			m_Symbol = symbolId;
			m_SymbolName = symbolName;
			m_DataFeed = dataFeedID;
			m_DataFeedName = dataFeedName;
			m_ExchangeName = exchange;
			m_Category = category;
		}
		
		/// <summary>
		/// Orders by data feed name, then symbol name, then exchange name, then category, using
		/// String.Compare at each string step. For example, feeds "A" and "B" give true whatever
		/// the symbols are. A null on either side returns false.
		/// </summary>
		public static bool operator <(SymbolInfo _obj1, SymbolInfo _obj2)
		{
			if(_obj1 != null && _obj2 != null)
			{
				if ( _obj1.m_DataFeedName == _obj2.m_DataFeedName )
				{
					if( _obj1.m_SymbolName == _obj2.m_SymbolName )
					{
						if ( _obj1.m_ExchangeName == _obj2.m_ExchangeName )
						{
							return (_obj1.m_Category < _obj2.m_Category);
						}
						else
						{
							return (String.Compare(_obj1.m_ExchangeName, _obj2.m_ExchangeName) < 0);
						}
					}
					else
					{
						return (String.Compare(_obj1.m_SymbolName, _obj2.m_SymbolName) < 0);
					}
				}
				else
				{
					return (String.Compare(_obj1.m_DataFeedName, _obj2.m_DataFeedName) < 0);
				}
			}
			return false;
		}

		public static bool operator >(SymbolInfo _obj1, SymbolInfo _obj2)
		{
			if(_obj1 != null && _obj2 != null)
			{
				if ( _obj1.m_DataFeedName == _obj2.m_DataFeedName )
				{
					if( _obj1.m_SymbolName == _obj2.m_SymbolName )
					{
						if ( _obj1.m_ExchangeName == _obj2.m_ExchangeName )
						{
							return (_obj1.m_Category > _obj2.m_Category);
						}
						else
						{
							return (String.Compare(_obj1.m_ExchangeName, _obj2.m_ExchangeName) > 0);
						}
					}
					else
					{
						return (String.Compare(_obj1.m_SymbolName, _obj2.m_SymbolName) > 0);
					}
				}
				else
				{
					return (String.Compare(_obj1.m_DataFeedName, _obj2.m_DataFeedName) > 0);
				}
			}
			return false;
		}

		/// <summary>
		/// Two nulls are equal, and a null against a non-null is not. SymbolID and DataFeedID are
		/// not compared, so records with different ids but the same names and category are equal.
		/// </summary>
		public static bool operator ==(SymbolInfo _obj1, SymbolInfo _obj2)
		{
			if( Object.ReferenceEquals(_obj1, null) && Object.ReferenceEquals(_obj2, null)) 
			{
				return true;
			}
			if((!Object.ReferenceEquals(_obj1, null)) && (!Object.ReferenceEquals(_obj2, null)))
			{
				if(( _obj1.m_DataFeedName == _obj2.m_DataFeedName ) &&
					( _obj1.m_SymbolName == _obj2.m_SymbolName ) && 
					( _obj1.m_ExchangeName == _obj2.m_ExchangeName ) &&
					( _obj1.m_Category == _obj2.m_Category ))
				{
					return true;
				}
			}
			return false;
		}

		public static bool operator !=(SymbolInfo _obj1, SymbolInfo _obj2)
		{
			return !(_obj1 == _obj2);
		}

		#region Equals
		/// <summary>
		/// Applies the same four-field test as == to loose values. CSymbolList.Get relies on it.
		/// </summary>
		public bool Equals(string symbolName, string dataFeedName, string exchangeName, TsBaseEnums.TagTsCategories category)
		{
			if(( m_DataFeedName == dataFeedName ) &&
				( m_SymbolName == symbolName ) && 
				( m_ExchangeName == exchangeName ) &&
				( m_Category == category ))
			{
				return true;
			}
			return false;
		}
		#endregion
	}

	public sealed class CSymbolList
	{
		/// <summary>
		/// Entries are appended in row order by FillList. Load does not clear the list, so a second
		/// Load appends every row again.
		/// </summary>
		private List<SymbolInfo>		m_Symbols = new List<SymbolInfo>();

		/// <summary>
		/// The instruments loaded, in their order; the scheduler's add-instrument picker lists them.
		/// </summary>
		public IEnumerable<SymbolInfo> Symbols { get { return m_Symbols; } }

		/// <summary>
		/// Creates a COM table, runs the join query into it, copies the rows with FillList and
		/// releases the table. Any exception raises a Trace.Assert failure and returns false.
		/// </summary>
		public bool Load(fbStorage.interop.IqmStorage qmStorage)
		{
			try
			{
				fbStorage.interop.ItsTable tsTable = (fbStorage.interop.ItsTable)new udfcom.interop.CTable();
                // The inner joins drop portfolio rows that have no matching data feed or exchange
                // row.
                qmStorage.ExecuteSQL("Select p.SYMBOL, p.SYMBOL_NAME, p.CATEGORY, p.DATA_FEED, df.DATA_FEED_NAME, e.exchange_name From PORTFOLIO p Join data_feeds df on p.data_feed = df.data_feed Join exchanges e on p.exchange = e.exchange", null, tsTable);
				FillList(tsTable);
				ComUtils.ReleaseComRef(tsTable);
				return true;			
			}
			catch(Exception ex)
			{
				Trace.Assert(false, "CSymbolList.Load() throw the exception: " + ex.Message);
			}
			return false;
		}
		
		/// <summary>
		/// Each column is read by TagTsFieldID index rather than by position. First rewinds the
		/// cursor, and Next advances it until Eof becomes non-zero. An empty table adds nothing.
		/// </summary>
		public void FillList(fbStorage.interop.ItsTable tsTable)
		{
			for(tsTable.First(); Convert.ToBoolean(tsTable.Eof) == false; )
			{
				int symbolId = tsTable[(int)TsEnums.TagTsFieldID.Symbol].AsLong;
				string symbolName  = tsTable[(int)TsEnums.TagTsFieldID.SymbolName].AsString;
				int dataFeedID = tsTable[(int)TsEnums.TagTsFieldID.DataFeed].AsLong;
				string dataFeedName = tsTable[(int)TsEnums.TagTsFieldID.DataFeedName].AsString;
				string exchangeName = tsTable[(int)TsEnums.TagTsFieldID.Exchange].AsString;
				// The category is stored as a number and cast straight to the enum, with no range
				// check.
				TsBaseEnums.TagTsCategories category = (TsBaseEnums.TagTsCategories)tsTable[(int)TsEnums.TagTsFieldID.Category].AsLong;
				m_Symbols.Add(new SymbolInfo(symbolId, symbolName, dataFeedID, dataFeedName, exchangeName, category));
				tsTable.Next();
			}
		}
		
		/// <summary>
		/// Does a linear scan and returns the first match. When nothing matches, si stays null and
		/// the result is false.
		/// </summary>
		public bool Get(string symbolName, string dataFeedName, string exchangeName, TsBaseEnums.TagTsCategories category, out SymbolInfo si)
		{
			si = null;

			foreach(SymbolInfo item in m_Symbols)
			{
				if(item.Equals(symbolName, dataFeedName, exchangeName, category))
				{
					si = item;
					return true;
				}
			}
			return false;
		}
	}
}
