/*
 * Represents one column of an export table: an export type, its display name and a sort direction.
 * The Empty type is a placeholder that always reports no sorting and ignores attempts to set one.
 * The index property lets a selector bind the direction by position in TypeSortings.
 */
using BrineLia;
using System;
using System.Linq;
using FTOProxy.EnumsType;
using FTOProxy.Helper;
using FTOProxy.Properties;

namespace FTOProxy.Model.Settings
{
    public class ExportColumn : Notify
    {
        string _name;
        ETypeExport _typeExport;

        public string Name { get { return _name; } }

        public ETypeExport TypeExport { get { return _typeExport; } }

        ETypeSorting _typeSorting;

        /// <summary>
        /// Shared by every instance and listed in enum declaration order.
        /// </summary>
        private static ETypeSorting[] _typeSortings = Enum.GetValues(typeof(ETypeSorting)).Cast<ETypeSorting>().ToArray();

        public ETypeSorting TypeSorting
        {
            get { return TypeExport == ETypeExport.Empty ? ETypeSorting.None : _typeSorting; }
            set
            {
                if (_typeSorting != value)
                {
                    // For Empty the new value is dropped, but the change events still fire so the
                    // view re-reads None.
                    if (TypeExport != ETypeExport.Empty)
                        _typeSorting = value;
                    OnPropertyChanged(() => TypeSorting);
                    OnPropertyChanged(() => TypeSortingSelectedIndex);
                }
            }
        }

        public ETypeSorting[] TypeSortings { get { return _typeSortings; } }
        
        public int TypeSortingSelectedIndex
        {
            // This is the enum's underlying value. It matches a position in TypeSortings only
            // while the members are numbered from zero in declaration order.
            get { return (int)TypeSorting; }
            set { TypeSorting = (ETypeSorting)value; }
        }

        public ExportColumn(ETypeExport typeExport, ETypeSorting typeSorting)
        {
            _typeExport = typeExport;
            _name = Utils.ToResourceName(typeExport);
            if (typeExport != ETypeExport.Empty)
                _typeSorting = typeSorting;
        }
    }
}
