/*
 * Pairs one DataFields value with a checked flag so that a list of fields can be bound and toggled
 * in the UI. Setting Field also announces FieldView, whose display text comes from
 * Utils.ToViewSource. Name returns Field.ToString() and raises no notification of its own.
 */
namespace ASCIIExportSchedulerDialogs.Windows
{
    using System.Linq.Expressions;
    using ASCIIExportSchedulerLib;
    using BrineLia;

    public class AdditionalFields : Notify
    {
        private bool _checked;
        private ASCIIExportSchedulerLib.DataFields _field;

        public AdditionalFields(ASCIIExportSchedulerLib.DataFields _fld, bool _chk)
        {
            Field = _fld;
            Checked = _chk;
        }

        public bool Checked
        {
            get
            {
                return _checked;
            }

            set
            {
                // No equality guard, so every assignment raises a notification, even when the
                // value is unchanged.
                _checked = value;
                OnPropertyChanged(() => Checked);
            }
        }

        public ASCIIExportSchedulerLib.DataFields Field
        {
            get
            {
                return _field;
            }

            set
            {
                _field = value;
                OnPropertyChanged(() => Field);
                // FieldView is computed from Field on each read, so this notification is the only
                // thing that refreshes its display text.
                OnPropertyChanged(() => FieldView);
            }
        }

        public string FieldView
        {
            get
            {
                return Utils.ToViewSource(Field);
            }
        }


        public string Name
        {
            get
            {
                return Field.ToString();
            }
        }
    }
}
