/*
 * Tree node for an instance, holding a fixed integer ID and an editable name that also serves as
 * its tool tip.
 */
using FTOProxy.Properties;
using BrineLia;
using System.Runtime.CompilerServices;
using System.Windows;

namespace FTOProxy.Model.MCData
{
    public class MCInstance : MCBaseData
    {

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

        private string _name = "";
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(() => Name);
                // ToolTip is derived from Name, so its change is raised as well; otherwise a bound
                // tool tip would keep showing the old name.
                OnPropertyChanged(() => ToolTip);
            }
        }

        private int _id;
        public int ID
        {
            get { return _id; }
            private set { _id = value; }
        }

        public override string ToolTip
        {
            get { return Name; }
        }

        /// <summary>
        /// The fields are written directly, so no change events fire while the object is being
        /// built.
        /// </summary>
        public MCInstance(int id, string name)
        {
            _id = id;
            _name = name;
        }

        public override MCBaseData CopyWithoutTree()
        {
            // The copy is a new object built from ID and Name with the four flags copied. Its
            // initializer setters raise events on the new object only.
            return new MCInstance(ID, Name) { CanDelete = CanDelete, IsReadOnly = IsReadOnly, IsSelected = IsSelected, OverDelete = OverDelete };
        }
    }
}
