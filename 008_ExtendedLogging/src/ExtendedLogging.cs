/*
 * Shows a dialog for picking modules and copying each one from either the bin_logs or the bin_pure
 * folder tree into the working directory. On start it loads saved settings from an XML file. It
 * lists each file found under the same relative path in both trees and checks items from the saved
 * selection. Apply stores the checked items, copies each checked file from the tree chosen by the
 * switch, and writes the settings back. Cancel leaves files and settings untouched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ExtendedLogging {
    public class ExtendedLogging : Form {

        /// <summary>
        /// XmlSerializer reads and writes this file as XML. Like both module folders, it is
        /// relative to the working directory.
        /// </summary>
        private const String DataFile = "ExtendedLogging.bin";
        private const String ModulePure = "bin_pure";
        private const String ModuleLogs = "bin_logs";

        /// <summary>
        /// Loaded before the controls are built and not null afterwards. The switch state and the
        /// checked list live here until Apply saves them.
        /// </summary>
        private LoggingData m_loggingData;

        private System.ComponentModel.IContainer components;
        private ListView listViewModules;
        private Label labelModules;
        private Button buttonSwitch;
        private Button buttonSelectAll;
        private Button buttonClearAll;
        private Button OK;
        private Button buttonCancel;
        private ColumnHeader Modules;
        
        public ExtendedLogging() {
            // Settings must be loaded before the list is filled, because item check states come
            // from them. The switch colouring needs the controls, so it runs after
            // InitializeComponent.
            deserialize_data_impl();
            InitializeComponent();

            buttonSwitch_apply_extended_logging();
            fill_list_view_items();
        }

        private void deserialize_data_impl() {
            // With no saved file, defaults apply: the switch is off and every listed module is
            // checked.
            if (!File.Exists(DataFile)) {
                m_loggingData = new LoggingData();
                return;
            }
            try {
                Stream stream = File.Open(DataFile, FileMode.Open);
                XmlSerializer bin = new XmlSerializer(typeof(LoggingData));

                m_loggingData = (LoggingData)bin.Deserialize(stream);
                stream.Close();
            }
            catch(Exception ex) {
                // A failed read only reports the message. The null check below then falls back to
                // defaults so the form still opens.
                Trace.Assert(false, "Deserialization exception: \n" + ex.Message);
            }
            if (m_loggingData == null) {
                m_loggingData = new LoggingData();
            }
        }

        private void serialize_data_impl() {
            try {
                // FileMode.Create truncates an existing file, so no older, longer content is left
                // behind.
                Stream stream = File.Open(DataFile, FileMode.Create);
                XmlSerializer bin = new XmlSerializer(typeof(LoggingData));

                bin.Serialize(stream, m_loggingData);
                stream.Close();
            }
            catch(Exception ex) {
                Trace.Assert(false, "Serialization exception: \n" + ex.Message);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            // The checked list is rebuilt from the controls before saving, so the file matches the
            // screen. Cancel skips all three steps and so discards a switch toggle as well.
            apply_data();
            apply_modules();
            serialize_data_impl();
        }

        private void fill_list_view_items() {
            try {
                // Both roots are needed, because an item is shown only when a file exists in both
                // trees.
                if (!Directory.Exists(ModulePure) || !Directory.Exists(ModuleLogs)) {
                    MessageBox.Show("Checking folders bin_pure and bin_logs. Directory not found.");
                    return;
                }
                check_dirs(ModulePure, ModuleLogs);
                listViewModules.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            catch(Exception ex) {
                Trace.Assert(false, "Fill list view exception:\n" + ex.Message);
            }
        }

        private void check_dirs(String pureDir, String logsDir) {
            // Gives the prefix below the bin_pure root. For pureDir bin_pure\a\b the index is 0,
            // and 0 + 8 + 1 = 9 gives a\b. A separator is then appended, so items read like
            // a\b\x.dll.
            String extDir = (pureDir == ModulePure) ? "" : (pureDir.Substring(pureDir.IndexOf(ModulePure) + ModulePure.Length + 1));
            if (extDir.Length > 0) {
                extDir += Path.DirectorySeparatorChar;
            }

            List<String> pureModules = new List<String>(Directory.GetFiles(pureDir));
            List<String> logsModules = new List<String>();

            foreach (String logsFile in Directory.GetFiles(logsDir)) {
                logsModules.Add(Path.GetFileName(logsFile));
            }

            // setup files into ListView
            foreach (String file in pureModules) {
                // List.Contains compares names case-sensitively, so a file is listed only when the
                // exact same name exists in both folders.
                if (logsModules.Contains(Path.GetFileName(file))) {
                    ListViewItem item = listViewModules.Items.Add(extDir + Path.GetFileName(file));

                    // A null list means no selection was ever saved, so every module starts
                    // checked.
                    item.Checked = (m_loggingData.CheckedModules == null) || (m_loggingData.CheckedModules.Contains(item.Text));
                }
            }

            // go deeper
            {
                List<String> pures = new List<String>();

                foreach(String pure in Directory.GetDirectories(pureDir)) {
                    pures.Add(new DirectoryInfo(pure).Name);
                }

                // Only subfolders found under both roots are entered, so the two trees are walked
                // in step.
                foreach(String dir in Directory.GetDirectories(logsDir)) {
                    String folderName = new DirectoryInfo(dir).Name;
                    if (pures.Contains(folderName)) {
                        check_dirs(pureDir + Path.DirectorySeparatorChar + folderName, logsDir + Path.DirectorySeparatorChar + folderName);
                    }
                }
            }
        }

        private void apply_data() {
            try {
                // A fresh list replaces the old one, so unchecked modules drop out of the saved
                // selection.
                m_loggingData.CheckedModules = new List<String>();

                foreach(ListViewItem item in listViewModules.Items) {
                    if (item.Checked) {
                        m_loggingData.CheckedModules.Add(item.Text);
                    }
                }
            }
            catch(Exception ex) {
                Trace.Assert(false, "Apply data exception caught:\n" + ex.Message);
            }
        }

        private void apply_modules() {
            try {
                foreach(ListViewItem item in listViewModules.CheckedItems) {
                    if (item.Checked) {
                        String checkedModule = item.Text;
                        // The source depends on the switch at the moment Apply is pressed. With it
                        // on, a\b\x.dll is copied from bin_logs\a\b\x.dll to a\b\x.dll under the
                        // working directory, overwriting any existing file.
                        String checkedModulePath = (m_loggingData.ExtendedLogs ? ModuleLogs : ModulePure) + Path.DirectorySeparatorChar + checkedModule;
                        File.Copy(checkedModulePath, checkedModule, true);
                    }
                }
            }
            catch(Exception ex) {
                // The first failing copy ends the loop, so later checked modules are not copied.
                // The settings are still saved afterwards.
                MessageBox.Show(this, "Apply modules exception caught:\n" + ex.Message, "ExtendedLogging", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonSelectAll_Click(object sender, EventArgs e) {
            foreach(ListViewItem item in listViewModules.Items) {
                item.Checked = true;
            }
            // Apply stays enabled only while at least one module is checked.
            OK.Enabled = true;
        }

        private void buttonClearAll_Click(object sender, EventArgs e) {
            foreach(ListViewItem item in listViewModules.Items) {
                item.Checked = false;
            }
            OK.Enabled = false;
        }

        private void buttonSwitch_Click(object sender, EventArgs e) {
            // Only the in-memory setting changes here. It reaches the file on Apply.
            m_loggingData.ExtendedLogs = !m_loggingData.ExtendedLogs;

            buttonSwitch_apply_extended_logging();
        }

        private void buttonSwitch_apply_extended_logging() {
            if (m_loggingData.ExtendedLogs) {
                buttonSwitch.BackColor = Color.LightGreen;
                buttonSwitch.Text = "switched on";
            }
            else {
                buttonSwitch.BackColor = Color.Red;
                buttonSwitch.Text = "switched off";
            }
        }

        /// <summary>
        /// Enables Apply if any item is checked and disables it otherwise. It runs after every
        /// check change.
        /// </summary>
        private void check_check() {
            foreach(ListViewItem item in listViewModules.Items) {
                if (item.Checked) {
                    OK.Enabled = true;
                    return;
                }
            }
            OK.Enabled = false;
        }

        private void listViewModules_ItemChecked(object sender, ItemCheckedEventArgs e) {
            check_check();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Apply and Cancel carry dialog results, so either one closes the
        /// modal dialog; Apply does so after its Click handler has done its work.
        /// </summary>
        private void InitializeComponent() {
            this.listViewModules = new ListView();
            this.Modules = new ColumnHeader();
            this.labelModules = new Label();
            this.buttonSwitch = new Button();
            this.buttonSelectAll = new Button();
            this.buttonClearAll = new Button();
            this.OK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // listViewModules
            // 
            this.listViewModules.CheckBoxes = true;
            this.listViewModules.Columns.AddRange(new ColumnHeader[] {
                this.Modules});
            this.listViewModules.FullRowSelect = true;
            this.listViewModules.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewModules.Location = new Point(12, 49);
            this.listViewModules.Name = "listViewModules";
            this.listViewModules.Size = new Size(283, 236);
            this.listViewModules.TabIndex = 0;
            this.listViewModules.UseCompatibleStateImageBehavior = false;
            this.listViewModules.View = View.Details;
            this.listViewModules.ItemChecked += new ItemCheckedEventHandler(this.listViewModules_ItemChecked);
            // 
            // Modules
            // 
            this.Modules.Text = "Modules";
            this.Modules.Width = 279;
            // 
            // labelModules
            // 
            this.labelModules.AutoSize = true;
            this.labelModules.Location = new Point(12, 22);
            this.labelModules.Name = "labelModules";
            this.labelModules.Size = new Size(204, 13);
            this.labelModules.TabIndex = 1;
            this.labelModules.Text = "Extended logging for checked modules is ";
            // 
            // buttonSwitch
            // 
            this.buttonSwitch.Location = new Point(220, 17);
            this.buttonSwitch.Name = "buttonSwitch";
            this.buttonSwitch.Size = new Size(75, 23);
            this.buttonSwitch.TabIndex = 2;
            this.buttonSwitch.UseVisualStyleBackColor = false;
            this.buttonSwitch.Click += new EventHandler(this.buttonSwitch_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Location = new Point(12, 291);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new Size(75, 23);
            this.buttonSelectAll.TabIndex = 3;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.Location = new Point(94, 291);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new Size(75, 23);
            this.buttonClearAll.TabIndex = 4;
            this.buttonClearAll.Text = "Clear All";
            this.buttonClearAll.UseVisualStyleBackColor = true;
            this.buttonClearAll.Click += new EventHandler(this.buttonClearAll_Click);
            // 
            // OK
            // 
            this.OK.DialogResult = DialogResult.OK;
            this.OK.Location = new Point(139, 345);
            this.OK.Name = "OK";
            this.OK.Size = new Size(75, 23);
            this.OK.TabIndex = 5;
            this.OK.Text = "Apply";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(220, 345);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ExtendedLogging
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(307, 380);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.buttonClearAll);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.buttonSwitch);
            this.Controls.Add(this.labelModules);
            this.Controls.Add(this.listViewModules);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ExtendedLogging";
            this.Text = "Extended Logging";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
