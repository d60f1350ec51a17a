using System;
using System.Drawing;
using System.Windows.Forms;

namespace FlexRenko
{
    partial class PluginSettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ComboBox BoxSizeTypeCombo;
        private CheckBox ShowWickCheck;
        private CheckBox ShowPhantomCheck;
        private CheckBox ShowRealOpenCheck;
        private ComboBox InputTypeCombo;
        private Label label1;
        private Label label2;
        private TextBox BoxSizeEdit;
        private Label label3;
        private Label label4;
        private TextBox TrendOffsetEdit;
        private TextBox ReversalOffsetEdit;
        private CheckBox ClassicCheck;
        private CheckBox ShowTrendRealPriceOnlyCheck;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginSettingsPanel));
            this.BoxSizeTypeCombo = new System.Windows.Forms.ComboBox();
            this.ShowWickCheck = new System.Windows.Forms.CheckBox();
            this.ShowPhantomCheck = new System.Windows.Forms.CheckBox();
            this.ShowRealOpenCheck = new System.Windows.Forms.CheckBox();
            this.InputTypeCombo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.BoxSizeEdit = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.TrendOffsetEdit = new System.Windows.Forms.TextBox();
            this.ReversalOffsetEdit = new System.Windows.Forms.TextBox();
            this.ClassicCheck = new System.Windows.Forms.CheckBox();
            this.ShowTrendRealPriceOnlyCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // BoxSizeTypeCombo
            // 
            this.BoxSizeTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BoxSizeTypeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.BoxSizeTypeCombo, "BoxSizeTypeCombo");
            this.BoxSizeTypeCombo.Name = "BoxSizeTypeCombo";
            this.BoxSizeTypeCombo.SelectedIndexChanged += new System.EventHandler(this.BoxSizeTypeCombo_SelectedIndexChanged);
            // 
            // ShowWickCheck
            // 
            resources.ApplyResources(this.ShowWickCheck, "ShowWickCheck");
            this.ShowWickCheck.Name = "ShowWickCheck";
            this.ShowWickCheck.UseVisualStyleBackColor = true;
            this.ShowWickCheck.CheckedChanged += new System.EventHandler(this.ShowWickCheck_CheckedChanged);
            // 
            // ShowPhantomCheck
            // 
            resources.ApplyResources(this.ShowPhantomCheck, "ShowPhantomCheck");
            this.ShowPhantomCheck.Name = "ShowPhantomCheck";
            this.ShowPhantomCheck.UseVisualStyleBackColor = true;
            this.ShowPhantomCheck.CheckedChanged += new System.EventHandler(this.ShowPhantomCheck_CheckedChanged);
            // 
            // ShowRealOpenCheck
            // 
            resources.ApplyResources(this.ShowRealOpenCheck, "ShowRealOpenCheck");
            this.ShowRealOpenCheck.Name = "ShowRealOpenCheck";
            this.ShowRealOpenCheck.UseVisualStyleBackColor = true;
            this.ShowRealOpenCheck.CheckedChanged += new System.EventHandler(this.ShowRealOpenCheck_CheckedChanged);
            // 
            // InputTypeCombo
            // 
            this.InputTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InputTypeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.InputTypeCombo, "InputTypeCombo");
            this.InputTypeCombo.Name = "InputTypeCombo";
            this.InputTypeCombo.SelectedIndexChanged += new System.EventHandler(this.InputTypeCombo_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // BoxSizeEdit
            // 
            resources.ApplyResources(this.BoxSizeEdit, "BoxSizeEdit");
            this.BoxSizeEdit.Name = "BoxSizeEdit";
            this.BoxSizeEdit.TextChanged += new System.EventHandler(this.BoxSizeEdit_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // TrendOffsetEdit
            // 
            resources.ApplyResources(this.TrendOffsetEdit, "TrendOffsetEdit");
            this.TrendOffsetEdit.Name = "TrendOffsetEdit";
            this.TrendOffsetEdit.TextChanged += new System.EventHandler(this.TrendOffsetEdit_TextChanged);
            // 
            // ReversalOffsetEdit
            // 
            resources.ApplyResources(this.ReversalOffsetEdit, "ReversalOffsetEdit");
            this.ReversalOffsetEdit.Name = "ReversalOffsetEdit";
            this.ReversalOffsetEdit.TextChanged += new System.EventHandler(this.ReversalOffsetEdit_TextChanged);
            // 
            // ClassicCheck
            // 
            resources.ApplyResources(this.ClassicCheck, "ClassicCheck");
            this.ClassicCheck.Name = "ClassicCheck";
            this.ClassicCheck.UseVisualStyleBackColor = true;
            this.ClassicCheck.CheckedChanged += new System.EventHandler(this.ClassicCheck_CheckedChanged);
            // 
            // ShowTrendRealPriceOnlyCheck
            // 
            resources.ApplyResources(this.ShowTrendRealPriceOnlyCheck, "ShowTrendRealPriceOnlyCheck");
            this.ShowTrendRealPriceOnlyCheck.Name = "ShowTrendRealPriceOnlyCheck";
            this.ShowTrendRealPriceOnlyCheck.UseVisualStyleBackColor = true;
            this.ShowTrendRealPriceOnlyCheck.CheckedChanged += new System.EventHandler(this.ShowTrendRealPriceOnlyCheck_CheckedChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BoxSizeEdit);
            this.Controls.Add(this.BoxSizeTypeCombo);
            this.Controls.Add(this.ShowWickCheck);
            this.Controls.Add(this.ShowPhantomCheck);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TrendOffsetEdit);
            this.Controls.Add(this.ShowRealOpenCheck);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ReversalOffsetEdit);
            this.Controls.Add(this.ClassicCheck);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.InputTypeCombo);
            this.Controls.Add(this.ShowTrendRealPriceOnlyCheck);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PluginSettingsPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
