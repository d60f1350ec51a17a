/*
 * Holds one selectable, named entry for a list view: its display name, an arbitrary tag object,
 * and flags and widths for dragging, resizing and deleting it. Every property setter stores the
 * new value and then raises a change notification through the inherited OnPropertyChanged, so
 * bound views update. Name and Tag can only be set by the constructor; the other properties can be
 * changed at any time.
 */
using System;
using BrineLia;
using VisualLibrary.Controls.ListViewDragDrop.Interfaces;

namespace HistoryBrowserProxy.ViewModel
{
    public class SelectPropertyHelper : Notify, IDragDropItem
    {
        #region Fields

        private string _name;
        /// <summary>
        /// New items start selected, draggable and resizable; deletion stays off until
        /// CanDeleteItem is set.
        /// </summary>
        private bool _isSelected = true;
        private object _tag;
        private bool _canDragedItem = true;
        private bool _canResize = true;
        private bool _canDeleteItem;
        /// <summary>
        /// Width starts at 100 and MinWidth at 20; neither setter compares one with the other.
        /// </summary>
        private double _minWidth = 20;
	    private double _width = 100;
        private Func<double> _actualAutoWidth;

        #endregion

        #region Ctor

        /// <summary>
        /// Values are assigned through the property setters, so each assignment already raises a
        /// notification while the object is being built.
        /// </summary>
        public SelectPropertyHelper(string name, object tag, bool isSelected = true)
        {
            Name = name;
            IsSelected = isSelected;
            Tag = tag;
        }

        #endregion
        #region Properties

        public string Name
        {
            get { return _name; }
            private set
            {
                _name = value;
                OnPropertyChanged(() => Name);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Notifies on every assignment, even when the new value equals the old one.
            set
            {
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        public object Tag
        {
            get { return _tag; }
            private set
            {
                _tag = value;
                OnPropertyChanged(() => Tag);
            }
        }

        public bool CanDeleteItem
        {
            get { return _canDeleteItem; }
            set
            {
                _canDeleteItem = value;
                OnPropertyChanged(() => CanDeleteItem);
            }
        }

        public bool CanDragedItem
        {
            get { return _canDragedItem; }
            set
            {
                _canDragedItem = value;
                OnPropertyChanged(() => CanDragedItem);
            }
        }

        public bool CanResize
        {
            get { return _canResize; }
            set
            {
                _canResize = value;
                OnPropertyChanged(() => CanResize);
            }
        }

        public double MinWidth
        {
            get { return _minWidth; }
            set
            {
                _minWidth = value;
                OnPropertyChanged(() => MinWidth);
            }
        }

	    public double Width
	    {
            get { return _width; }
            set
            { 
                _width = value;
                OnPropertyChanged(() => Width);
            }
	    }

        /// <summary>
        /// Only the delegate is stored here; it is never invoked in this class and stays null until
        /// assigned.
        /// </summary>
        public Func<double> ActualAutoWidth
        {
            get { return _actualAutoWidth; }
            set
            {
                _actualAutoWidth = value;
                OnPropertyChanged(() => ActualAutoWidth);
            }
        }

        #endregion
    }
}
