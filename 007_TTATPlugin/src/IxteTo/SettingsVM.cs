/*
 * Holds the settings window's state as bindable properties. Each setter stores the value and
 * raises PropertyChanged. IsGTD and TIFDate derive from other fields, so the setters they depend
 * on announce them as well.
 */
using System;
using System.ComponentModel;

namespace IxteTo
{
    /// <summary>
    /// The settings window's model: the app key and its type, and in AT mode the account, time in
    /// force and GTD days.
    /// </summary>
    public sealed class SettingsVM : INotifyPropertyChanged
    {
        public delegate void MailSettingsShowEvent(int parent);

        public SettingsVM(bool _is_at, string _title)
        {
            m_is_at = _is_at;
            Title = _title;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local first, so a listener that leaves between the check and
        /// the call cannot null it.
        /// </summary>
        private void Changed(string _name) { PropertyChangedEventHandler h = PropertyChanged; if (h != null) h(this, new PropertyChangedEventArgs(_name)); }

        public string Title { get; private set; }

        private string m_app_key = "";
        /// <summary>
        /// Null is stored as an empty string, so AppKey never reads null.
        /// </summary>
        public string AppKey { get { return m_app_key; } set { m_app_key = value ?? ""; Changed("AppKey"); } }

        private int m_selected_type;
        /// <summary>Index into KeyTypes.</summary>
        public int SelectedType { get { return m_selected_type; } set { m_selected_type = value; Changed("SelectedType"); } }
        /// <summary>
        /// Each read builds a new array; SelectedType 0 is Production and 1 is Simulation.
        /// </summary>
        public string[] KeyTypes { get { return new[] { "Production", "Simulation" }; } }

        private string m_account = "";
        public string Account { get { return m_account; } set { m_account = value ?? ""; Changed("Account"); } }

        public void SetAccountProp(string _account) { Account = _account; }

        private int m_selected_tif;
        /// <summary>Index into TIFs; 2 is GTD, which uses GTDDays.</summary>
        public int SelectedTIF { get { return m_selected_tif; } set { m_selected_tif = value; Changed("SelectedTIF"); Changed("IsGTD"); } }
        public string[] TIFs { get { return new[] { "Day", "GTC", "GTD" }; } }
        public bool IsGTD { get { return m_selected_tif == 2; } }

        private int m_gtd_days = 1;
        /// <summary>
        /// Also raises TIFDate; for example, GTDDays 3 read on a Monday gives Thursday of the same
        /// week.
        /// </summary>
        public int GTDDays { get { return m_gtd_days; } set { m_gtd_days = value; Changed("GTDDays"); Changed("TIFDate"); } }

        /// <summary>The GTD expiry: today plus GTDDays.</summary>
        public DateTime TIFDate { get { return DateTime.Today.AddDays(m_gtd_days); } }

        private bool m_is_at;
        public bool IsAT { get { return m_is_at; } set { m_is_at = value; Changed("IsAT"); } }

        public bool IsBroker { get; set; }

        public MailSettingsShowEvent MailSettingsDelegate { get; set; }
    }
}
