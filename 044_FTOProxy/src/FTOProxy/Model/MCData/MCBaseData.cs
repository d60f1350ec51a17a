/*
 * Base for tree nodes that carry selection and delete-hover state, raising a property change on
 * each set so bound views refresh. Subclasses supply read-only state, a tool tip and a copy that
 * has only these flags and their own values.
 */
using FTOProxy.Properties;
using BrineLia;
using System.Runtime.CompilerServices;
using System.Windows;

namespace FTOProxy.Model.MCData
{
    public abstract class MCBaseData : TreeBaseView
    {
        public abstract bool IsReadOnly { get; set; }

        /// <summary>
        /// MCInstance and MCWorkspace do not override this, so both report false.
        /// </summary>
        public virtual bool IsSelectable { get { return false; } }

        protected bool _isSelected = false;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        private bool _canDelete;
        public bool CanDelete
        {
            get { return _canDelete; }
            // Only derived types can set this. Both subclasses use this setter in CopyWithoutTree
            // to carry the flag onto the copy.
            protected set { _canDelete = value; OnPropertyChanged(() => CanDelete); }
        }

        private bool _overDelete;
        public bool OverDelete
        {
            get { return _overDelete; }
            set { _overDelete = value; OnPropertyChanged(() => OverDelete); }
        }

        public abstract string ToolTip { get; }

        public abstract MCBaseData CopyWithoutTree();
    }
}
