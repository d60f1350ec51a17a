using System.Collections.Generic;
using System.ComponentModel;

namespace BrineLia
{
    /// <summary>A BindingList that a grid binds to, filled from a sequence at once.</summary>
    public class ExtBindingList<T> : BindingList<T>
    {
        public ExtBindingList()
        {
        }

        public ExtBindingList(IList<T> list) : base(list)
        {
        }
    }
}
