using System.Collections.Generic;

namespace RSUtility.Interfaces
{
    /// <summary>Интерфейс к переменнам, составляющие окно.
    /// </summary>
    public interface IGlobalRegs
    {
        /// <summary>Oбьекты, отображающие значения реестров.
        /// </summary>
        IEnumerable<IRegItem> RegItems { get; }

    }
}
