using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PowerLanguage.Editor.windows.Exchange
{
    partial class ExchangeDialog<TItem>
    {
        private System.ComponentModel.IContainer components;
        private Label IndicatorInfo;
        private CheckBox IndicatorCheckBox;
        private Label SignalInfo;
        private CheckBox signalCheckBox;
        private ListView TechList;
        private Button Ok;
        private Button Cancel;
        private Button SelectAllButton;
        private Button ClearAllButton;
        private TextBox TotalTechs;
        private TextBox CheckedTechs;
        private Label TextLabel;
        private Label FunctionLabel;
        private CheckBox FunctionCheckBox;
        private Label labelStudyType;
        private PictureBox pictureBox1;
        private ImageList ExchangeDialogImageList;
        private ComboBox ObfuscatorComboBox;
        private CheckBox ObfuscationCheckBox;
        private CheckBox checkCompareSource;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FunctionLabel = new System.Windows.Forms.Label();
            this.IndicatorInfo = new System.Windows.Forms.Label();
            this.IndicatorCheckBox = new System.Windows.Forms.CheckBox();
            this.SignalInfo = new System.Windows.Forms.Label();
            this.signalCheckBox = new System.Windows.Forms.CheckBox();
            this.FunctionCheckBox = new System.Windows.Forms.CheckBox();
            this.TechList = new System.Windows.Forms.ListView();
            this.Ok = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.ClearAllButton = new System.Windows.Forms.Button();
            this.TotalTechs = new System.Windows.Forms.TextBox();
            this.CheckedTechs = new System.Windows.Forms.TextBox();
            this.TextLabel = new System.Windows.Forms.Label();
            this.labelStudyType = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ExchangeDialogImageList = new System.Windows.Forms.ImageList(this.components);
            this.ObfuscatorComboBox = new System.Windows.Forms.ComboBox();
            this.ObfuscationCheckBox = new System.Windows.Forms.CheckBox();
            this.checkCompareSource = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // FunctionLabel
            // 
            this.FunctionLabel.AutoSize = true;
            this.FunctionLabel.Location = new System.Drawing.Point(153, 57);
            this.FunctionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FunctionLabel.Name = "FunctionLabel";
            this.FunctionLabel.Size = new System.Drawing.Size(41, 20);
            this.FunctionLabel.TabIndex = 1;
            this.FunctionLabel.Text = "label";
            // 
            // IndicatorInfo
            // 
            this.IndicatorInfo.AutoSize = true;
            this.IndicatorInfo.Location = new System.Drawing.Point(332, 57);
            this.IndicatorInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.IndicatorInfo.Name = "IndicatorInfo";
            this.IndicatorInfo.Size = new System.Drawing.Size(41, 20);
            this.IndicatorInfo.TabIndex = 3;
            this.IndicatorInfo.Text = "label";
            // 
            // IndicatorCheckBox
            // 
            this.IndicatorCheckBox.AutoSize = true;
            this.IndicatorCheckBox.Location = new System.Drawing.Point(228, 55);
            this.IndicatorCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.IndicatorCheckBox.Name = "IndicatorCheckBox";
            this.IndicatorCheckBox.Size = new System.Drawing.Size(97, 24);
            this.IndicatorCheckBox.TabIndex = 2;
            this.IndicatorCheckBox.Text = "Индикаторы";
            this.IndicatorCheckBox.UseVisualStyleBackColor = true;
            this.IndicatorCheckBox.CheckedChanged += new System.EventHandler(this.IndicatorCheckBox_CheckedChanged);
            // 
            // SignalInfo
            // 
            this.SignalInfo.AutoSize = true;
            this.SignalInfo.Location = new System.Drawing.Point(495, 57);
            this.SignalInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SignalInfo.Name = "SignalInfo";
            this.SignalInfo.Size = new System.Drawing.Size(41, 20);
            this.SignalInfo.TabIndex = 5;
            this.SignalInfo.Text = "label";
            // 
            // signalCheckBox
            // 
            this.signalCheckBox.AutoSize = true;
            this.signalCheckBox.Location = new System.Drawing.Point(410, 55);
            this.signalCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.signalCheckBox.Name = "signalCheckBox";
            this.signalCheckBox.Size = new System.Drawing.Size(79, 24);
            this.signalCheckBox.TabIndex = 4;
            this.signalCheckBox.Text = "Стратегии";
            this.signalCheckBox.UseVisualStyleBackColor = true;
            this.signalCheckBox.CheckedChanged += new System.EventHandler(this.signalCheckBox_CheckedChanged);
            // 
            // FunctionCheckBox
            // 
            this.FunctionCheckBox.AutoSize = true;
            this.FunctionCheckBox.Location = new System.Drawing.Point(54, 55);
            this.FunctionCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.FunctionCheckBox.Name = "FunctionCheckBox";
            this.FunctionCheckBox.Size = new System.Drawing.Size(97, 24);
            this.FunctionCheckBox.TabIndex = 0;
            this.FunctionCheckBox.Text = "Функции";
            this.FunctionCheckBox.UseVisualStyleBackColor = true;
            this.FunctionCheckBox.CheckedChanged += new System.EventHandler(this.FunctionCheckBox_CheckedChanged);
            // 
            // TechList
            // 
            this.TechList.CheckBoxes = true;
            this.TechList.FullRowSelect = true;
            this.TechList.Location = new System.Drawing.Point(20, 120);
            this.TechList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.TechList.Name = "TechList";
            this.TechList.OwnerDraw = true;
            this.TechList.Size = new System.Drawing.Size(838, 616);
            this.TechList.TabIndex = 7;
            this.TechList.UseCompatibleStateImageBehavior = false;
            this.TechList.View = System.Windows.Forms.View.Details;
            this.TechList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.TechList_ColumnClick);
            this.TechList.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.TechList_DrawColumnHeader);
            this.TechList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.TechList_DrawItem);
            this.TechList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.TechList_ItemChecked);
            this.TechList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TechList_MouseDoubleClick);
            // 
            // Ok
            // 
            this.Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Ok.Location = new System.Drawing.Point(613, 839);
            this.Ok.Margin = new System.Windows.Forms.Padding(4, 5, 4, 15);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(112, 35);
            this.Ok.TabIndex = 6;
            this.Ok.Text = "Выполнить";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(734, 839);
            this.Cancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 15);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(112, 35);
            this.Cancel.TabIndex = 5;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.Location = new System.Drawing.Point(22, 753);
            this.SelectAllButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(112, 35);
            this.SelectAllButton.TabIndex = 9;
            this.SelectAllButton.Text = "Выбрать все";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // ClearAllButton
            // 
            this.ClearAllButton.Location = new System.Drawing.Point(144, 753);
            this.ClearAllButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ClearAllButton.Name = "ClearAllButton";
            this.ClearAllButton.Size = new System.Drawing.Size(112, 35);
            this.ClearAllButton.TabIndex = 10;
            this.ClearAllButton.Text = "Очистить";
            this.ClearAllButton.UseVisualStyleBackColor = true;
            this.ClearAllButton.Click += new System.EventHandler(this.ClearAllButton_Click);
            // 
            // TotalTechs
            // 
            this.TotalTechs.Location = new System.Drawing.Point(592, 753);
            this.TotalTechs.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.TotalTechs.Name = "TotalTechs";
            this.TotalTechs.ReadOnly = true;
            this.TotalTechs.Size = new System.Drawing.Size(114, 26);
            this.TotalTechs.TabIndex = 11;
            // 
            // CheckedTechs
            // 
            this.CheckedTechs.Location = new System.Drawing.Point(716, 753);
            this.CheckedTechs.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CheckedTechs.Name = "CheckedTechs";
            this.CheckedTechs.ReadOnly = true;
            this.CheckedTechs.Size = new System.Drawing.Size(130, 26);
            this.CheckedTechs.TabIndex = 12;
            // 
            // TextLabel
            // 
            this.TextLabel.AutoSize = true;
            this.TextLabel.Location = new System.Drawing.Point(20, 94);
            this.TextLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new System.Drawing.Size(209, 20);
            this.TextLabel.TabIndex = 14;
            this.TextLabel.Text = "Список технологичиских элементов";
            // 
            // labelStudyType
            // 
            this.labelStudyType.AutoSize = true;
            this.labelStudyType.Location = new System.Drawing.Point(15, 14);
            this.labelStudyType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelStudyType.Name = "labelStudyType";
            this.labelStudyType.Size = new System.Drawing.Size(88, 20);
            this.labelStudyType.TabIndex = 15;
            this.labelStudyType.Text = "TechFilter::";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Location = new System.Drawing.Point(108, 25);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(738, 0);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // ExchangeDialogImageList
            // 
            this.ExchangeDialogImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ExchangeDialogImageList.ImageSize = new System.Drawing.Size(24, 24);
            this.ExchangeDialogImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ObfuscatorComboBox
            // 
            this.ObfuscatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ObfuscatorComboBox.FormattingEnabled = true;
            this.ObfuscatorComboBox.Location = new System.Drawing.Point(144, 807);
            this.ObfuscatorComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ObfuscatorComboBox.Name = "ObfuscatorComboBox";
            this.ObfuscatorComboBox.Size = new System.Drawing.Size(229, 28);
            this.ObfuscatorComboBox.TabIndex = 19;
            // 
            // ObfuscationCheckBox
            // 
            this.ObfuscationCheckBox.AutoSize = true;
            this.ObfuscationCheckBox.Location = new System.Drawing.Point(22, 811);
            this.ObfuscationCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ObfuscationCheckBox.Name = "ObfuscationCheckBox";
            this.ObfuscationCheckBox.Size = new System.Drawing.Size(86, 24);
            this.ObfuscationCheckBox.TabIndex = 20;
            this.ObfuscationCheckBox.Text = "Защита";
            this.ObfuscationCheckBox.UseVisualStyleBackColor = true;
            this.ObfuscationCheckBox.CheckedChanged += new System.EventHandler(this.ObfuscationCheckBox_CheckedChanged);
            // 
            // checkCompareSource
            // 
            this.checkCompareSource.AutoSize = true;
            this.checkCompareSource.Location = new System.Drawing.Point(22, 847);
            this.checkCompareSource.Name = "checkCompareSource";
            this.checkCompareSource.Size = new System.Drawing.Size(191, 24);
            this.checkCompareSource.TabIndex = 21;
            this.checkCompareSource.Text = "Проверка id инструмента";
            this.checkCompareSource.UseVisualStyleBackColor = true;
            // 
            // ExchangeDialog
            // 
            this.AcceptButton = this.Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.checkCompareSource);
            this.Controls.Add(this.ObfuscationCheckBox);
            this.Controls.Add(this.ObfuscatorComboBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelStudyType);
            this.Controls.Add(this.FunctionLabel);
            this.Controls.Add(this.TextLabel);
            this.Controls.Add(this.SignalInfo);
            this.Controls.Add(this.signalCheckBox);
            this.Controls.Add(this.CheckedTechs);
            this.Controls.Add(this.FunctionCheckBox);
            this.Controls.Add(this.IndicatorInfo);
            this.Controls.Add(this.TotalTechs);
            this.Controls.Add(this.IndicatorCheckBox);
            this.Controls.Add(this.ClearAllButton);
            this.Controls.Add(this.SelectAllButton);
            this.Controls.Add(this.TechList);
            this.Controls.Add(this.Ok);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExchangeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Объекты, необходимые для переноса";
            this.Load += new System.EventHandler(this.ExportDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
