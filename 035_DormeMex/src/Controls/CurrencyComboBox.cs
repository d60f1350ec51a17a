/*
 * Keeps a drop-down and a portfolio's currency property in step in both directions. Init fills the
 * list and subscribes to the property's Changed event and to the box's own selection event. Init
 * and Load set the selection with can_generate_event off, so a selection made by code neither
 * raises PortfolioChanged nor writes back. A selection made by the user raises the event and then
 * calls Save. Dispose removes both handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PortfolioCommon;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;

namespace DormeMex.Controls {
    public class CurrencyComboBox : ComboBox {

        public CurrencyComboBox() {
            GenerateWspChanges = true;
        }

        /// <summary>
        /// Must run once before Load, Save or any selection change, because those use m_env and
        /// m_data. A second call would subscribe twice and add the items again.
        /// </summary>
        public void Init(IPortfolioProperties _data, IEnvironment _env) {
            m_env = _env;
            m_data = _data;
            m_data.Currency.Changed += new EventHandler(Currency_Changed);
            SelectedIndexChanged += new EventHandler(CurrencyComboBox_SelectedIndexChanged);
            List<string> items = new List<string>();
            items.AddRange(m_data.Currency.Items);
            // "None" is taken out before sorting and added at index 0 so it always comes first.
            // For example, USD, None, EUR ends up as None, EUR, USD.
            items.Remove("None");
            items.Sort();
            Items.Add("None");
            Items.AddRange(items.ToArray());
            can_generate_event = false;
            try {
                SelectedIndex = 0;
            } finally {
                can_generate_event = true;
            }
        }

        private void Currency_Changed(object sender, EventArgs e) {
            Load();
        }

        public bool GenerateWspChanges { get; set; }

        public void Load() {
            can_generate_event = false;
            try {
                SelectedItem = m_data.Currency.Value;
            } finally {
                can_generate_event = true;
            }
        }

        public void Save() {
            m_data.Currency.Value = SelectedItem.ToString();
        }

        private void CurrencyComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (can_generate_event && GenerateWspChanges) {
                // PortfolioChanged is raised before Save writes the value. If writing the value
                // fires Currency.Changed, Load runs with the flag off, so the change does not loop
                // back here.
                m_env.EventsGenerators.GetGenerator(EventsID.PortfolioChanged).Generate(null);
                Save();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // A new delegate for the same instance method compares equal to the one added in
                // Init, so this removes that subscription.
                m_data.Currency.Changed -= new EventHandler(Currency_Changed);
                SelectedIndexChanged -= new EventHandler(CurrencyComboBox_SelectedIndexChanged);
            }
            base.Dispose(disposing);
        }
        private PMAdapterInterface.environment.IEnvironment m_env;
        private PMAdapterInterface.portfolio.IPortfolioProperties m_data;
        private bool can_generate_event = true;
    }
}
