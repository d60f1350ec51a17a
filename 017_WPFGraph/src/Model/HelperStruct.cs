using BrineLia;

namespace WPFGraph.Model
{
    /// <summary>
    /// Вспомогательный тип хранения полей в дереве
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    public class HelperStruct<T1, T2> : TreeBase
    {
        /// <summary>
        /// The first stored value. This type derives from TreeBase, so instances can be placed in a
        /// tree.
        /// </summary>
        public T1 Val1 { get; set; }
        public T2 Val2 { get; set; }
        public HelperStruct(T1 val1, T2 val2)
        {
            this.Val1 = val1;
            this.Val2 = val2;
        }
    }

    /// <summary>
    /// Вспомогательный тип хранения полей в словаре
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    public class HelperStruct<T1, T2, T3>
    {
        /// <summary>
        /// The three-value form does not derive from TreeBase, so it can only be used as a plain
        /// holder, for example as a dictionary value.
        /// </summary>
        public T1 Val1 { get; set; }
        public T2 Val2 { get; set; }
        public T3 Val3 { get; set; }
        public HelperStruct(T1 val1, T2 val2, T3 val3)
        {
            this.Val1 = val1;
            this.Val2 = val2;
            this.Val3 = val3;
        }
    }
}
