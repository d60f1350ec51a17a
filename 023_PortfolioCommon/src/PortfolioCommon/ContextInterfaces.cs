/*
 * Wraps selections (integer ids, owned grid ranges, owned signal ids) as read-only,
 * index-addressable contexts. The generic base holds a List<T>. Each derived class only fixes the
 * element type and the selection interface it exposes. Depending on the constructor, the list is
 * either shared with the caller or copied.
 */
using System;
using System.Collections.Generic;

namespace PortfolioCommon
{
    public abstract class CurrentContext<T> : PMAdapterInterface.environment.ICurrentSelection<T>,
                                                PMAdapterInterface.environment.ICurrentContext
                where T : IComparable
    { 
        
        protected System.Collections.Generic.List<T> data;
        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes by the caller show
        /// through Count and the indexer.
        /// </summary>
        protected CurrentContext(System.Collections.Generic.List<T> _data)
        {
            data = _data;
        }
        /// <summary>
        /// Wraps a single item into a one-element list.
        /// </summary>
        public CurrentContext(T _data)
        {
            System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
            list.Add(_data);
            data = list;
        }
        /// <summary>
        /// Copies element by element, so later changes to _from are not seen here.
        /// </summary>
        protected CurrentContext(PMAdapterInterface.environment.ICurrentSelection<T> _from)
        {
            data = new System.Collections.Generic.List<T>(_from.Count);
            for (int i = 0; i < _from.Count; i++)
                data.Add(_from[i]);
        }
        public int Count
        {
            get { return data.Count; }
        }
        /// <summary>
        /// An index outside 0..Count-1 throws from the underlying List.
        /// </summary>
        public T this[int index]
        {
            get { return data[index]; }
        }
        /// <summary>
        /// Returns the internal list itself; adding or removing through it changes this context.
        /// </summary>
        public System.Collections.Generic.List<T> AsList()
        {
            return data;
        }
    }

    /// <summary>
    /// Not the same type as PMAdapterInterface.CurrentStrategyContext; this one is only an int
    /// selection exposed as ICurrentStrategies.
    /// </summary>
    public class CurrentStrategyContext : CurrentContext<int>,PMAdapterInterface.environment.ICurrentStrategies
    {
        public CurrentStrategyContext(int _data)
            : base(_data)
        {
        }
        public CurrentStrategyContext(System.Collections.Generic.List<int> _data)
            : base(_data)
        {
        }
    
    }

    public class CurrentSymbolsContext : CurrentContext<PMAdapterInterface.GridRangeOwned>, PMAdapterInterface.environment.ICurrentSymbols
    {
        public CurrentSymbolsContext(PMAdapterInterface.GridRangeOwned _data)
            : base(_data)
        {
        }
        public CurrentSymbolsContext(System.Collections.Generic.List<PMAdapterInterface.GridRangeOwned> _data)
            : base(_data)
        {
        }
    }

    public class CurrentSignalsContext : CurrentContext<PMAdapterInterface.SignalIdOwned>, PMAdapterInterface.environment.ICurrentSignals
    {
        public CurrentSignalsContext(PMAdapterInterface.SignalIdOwned _data)
            : base(_data)
        {
        }
        public CurrentSignalsContext(System.Collections.Generic.List<PMAdapterInterface.SignalIdOwned> _data)
            : base(_data)
        {
        }
    
    }


    /// <summary>
    /// Offers only the single-value constructor, so it always holds exactly one int.
    /// </summary>
    public class CurrentSymbolListContext : CurrentContext<int>, PMAdapterInterface.environment.ICurrentSymbolList
    {
        public CurrentSymbolListContext(int _data)
            : base(_data)
        {
        }
    }

    public class CurrentSignalListContext : CurrentContext<int>, PMAdapterInterface.environment.ICurrentSignalList
    {
        public CurrentSignalListContext(int _data)
            : base(_data)
        {
        }
    }
}
