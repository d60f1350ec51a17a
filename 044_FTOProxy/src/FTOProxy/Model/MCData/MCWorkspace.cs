/*
 * Tree node for a workspace that is identified only by its name, which also serves as its tool
 * tip; unlike the instance node, it has no ID.
 */
using FTOProxy.Properties;
using BrineLia;
using System.Runtime.CompilerServices;
using System.Windows;

namespace FTOProxy.Model.MCData
{
    public class MCWorkspace : MCBaseData
    {
        private string _name = "";
        public string Name 
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(() => Name);
                // ToolTip is derived from Name, so its change is raised too; otherwise a bound
                // tool tip would go stale.
                OnPropertyChanged(() => ToolTip);
            }
        }

        public override string ToolTip
        {
            get { return Name; }
        }

        private bool _isReadOnly;
        public override bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                OnPropertyChanged(() => IsReadOnly);
            }
        }

        public MCWorkspace(string name)
        {
            _name = name;
        }

        public override MCBaseData CopyWithoutTree()
        {
            // The copy is a new workspace with the same name and the four flags copied over.
            return new MCWorkspace(Name) { CanDelete = CanDelete, IsReadOnly = IsReadOnly, IsSelected = IsSelected, OverDelete = OverDelete };
        }
    }
}
