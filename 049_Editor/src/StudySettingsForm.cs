/*
 * A dialog that either creates a function study or edits an existing one, depending on which
 * constructor is used. In create mode, OK asks the main form to create a study from the trimmed
 * name, the simple or full choice, the return type and the language, and the dialog stays open if
 * that throws InvalidStudyNameException or ExceptionDroppedByUser. In edit mode, kind and type are
 * disabled. OK checks a changed name, writes the settings back, and for a new name replaces the
 * study in the workspace with a renamed clone. After OK in create mode, GetFunctionStudy returns
 * the created study.
 */
using System;
using System.Windows.Forms;
using PowerLanguage.Common;

internal sealed class StudySettingsForm
  : Form
{
    /// <summary>
    /// The main form, which provides study creation, the name check and the study workspace.
    /// </summary>
    private readonly MainForm m_plEditor;
    /// <summary>
    /// True for the create-mode constructor and false for edit mode; StudyDialogOkClick branches on
    /// it.
    /// </summary>
    private readonly bool m_needToAdd;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button m_buttonCancel;
    private System.Windows.Forms.Button m_buttonOk;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label m_nameLabel;
    private System.Windows.Forms.TextBox m_nameTextBox;
    private System.Windows.Forms.Label m_kindLabel;
    private System.Windows.Forms.RadioButton m_isSimpleRadioButton;
    private System.Windows.Forms.RadioButton m_isFullRadioButton;
    private System.Windows.Forms.Label m_typeLabel;
    private System.Windows.Forms.ComboBox m_typeCombo;
    private System.Windows.Forms.PictureBox m_horizontalDivisionLine;
    private System.Windows.Forms.ComboBox m_currentLanguageCombo;
    private System.Windows.Forms.Label m_languageLabel;
    /// <summary>
    /// In create mode this stays null until OK succeeds. In edit mode it holds the study passed in,
    /// and after a rename it still refers to that study, not the clone.
    /// </summary>
    private IFunctionStudy m_functionStudy;

    public StudySettingsForm ( MainForm plEditor )
    {
        m_plEditor = plEditor;
        m_needToAdd = true;
        InitializeComponent ();
        // Index 1 of the type list filled in InitializeComponent (bool, double, int, string,
        // DateTime) selects double as the default return type.
        m_typeCombo.SelectedIndex = 1;
        ActiveControl = m_nameTextBox;
        // Only create mode fills the language list, since only the create path reads the language.
        StudyLanguageItem.FillLanguages ( m_currentLanguageCombo, StudyType.Function );
    }
    public StudySettingsForm ( IStudy study , MainForm plEditor )
    {
        InitializeComponent ();

        {
            // The cast throws InvalidCastException if the study passed in is not an
            // IFunctionStudy.
            SetFunctionStudy ( (IFunctionStudy) study );
        }

        m_plEditor = plEditor;
        m_needToAdd = false;
        // Kind and return type can't be changed when editing. SaveUI still writes them back, using
        // the values StudyToUI loads into the disabled controls.
        BlockUIStateChanges ();
        StudyToUI ();
        ActiveControl = m_nameTextBox;
    }
    public IFunctionStudy GetFunctionStudy ()
    {
        return m_functionStudy;
    }
    public void SetFunctionStudy ( IFunctionStudy functionStudy )
    {
        m_functionStudy = functionStudy;
    }
    /// <summary>
    /// The OK button has no DialogResult of its own, so the dialog closes only when this handler
    /// sets DialogResult.OK; leaving it unset keeps the dialog open.
    /// </summary>
    private void StudyDialogOkClick ( object sender , EventArgs e )
    {
        if ( m_needToAdd )
        {
            try
            {
                // The name is trimmed before creation. GetSelectedLanguage also stores the chosen
                // language as the new default.
                SetFunctionStudy ( (IFunctionStudy) m_plEditor.CreateFunctionStudy ( m_nameTextBox.Text.Trim () ,
                                                                     m_isSimpleRadioButton.Checked ,
                                                                     (Type) m_typeCombo.SelectedItem , StudyLanguageItem.GetSelectedLanguage ( m_currentLanguageCombo ) ) );
                // Reached only if creation didn't throw. Either caught exception leaves
                // DialogResult unchanged so the user can correct the input.
                DialogResult = DialogResult.OK;
            }
            catch ( InvalidStudyNameException )
            {
                // KEEP dialog
            }
            catch ( ExceptionDroppedByUser )
            {
                // KEEP dialog
            }
        }
        else
        {
            if ( !VerifyExistingName () )
            {
                // Set explicitly to None so that this click does not close the dialog.
                DialogResult = DialogResult.None;
                return;
            }

            SaveUI ();
            DialogResult = DialogResult.OK;
        }
    }
    /// <summary>
    /// Returns true at once when the text equals the current name, so an unchanged name is not
    /// checked again. Otherwise it passes the text to m_plEditor.NoOp and treats either caught
    /// exception as a rejected name. Unlike the create path, the text is not trimmed, so a name
    /// that differs only by surrounding spaces counts as a new name.
    /// </summary>
    private bool VerifyExistingName ()
    {
      if ( GetFunctionStudy ().Name != m_nameTextBox.Text )
      {
        try
        {
          m_plEditor.NoOp ( m_nameTextBox.Text ,
                                     StudyType.Function );
        }
        catch ( ExceptionDroppedByUser )
        {
          // KEEP dialog
          return false;
        }
        catch ( InvalidStudyNameException )
        {
          // KEEP dialog
          return false;
        }
      }

      return true;
    }
    private void BlockUIStateChanges ()
    {
        m_horizontalDivisionLine.Enabled = false;
        m_kindLabel.Enabled = false;
        m_typeLabel.Enabled = false;
        m_isFullRadioButton.Enabled = false;
        m_isSimpleRadioButton.Enabled = false;
        m_typeCombo.Enabled = false;
    }
    private void StudyToUI ()
    {
        m_nameTextBox.Text = GetFunctionStudy ().Name;
        m_typeCombo.SelectedItem = GetFunctionStudy ().ReturnType;
        m_isSimpleRadioButton.Checked = GetFunctionStudy ().IsSimple;
        // Both radio buttons are set explicitly so that the pair matches IsSimple, even though the
        // designer starts with Simple checked.
        m_isFullRadioButton.Checked = !GetFunctionStudy ().IsSimple;
    }
    private void SaveUI ()
    {
        // Kind and type are written before any rename, so the clone made below carries them.
        GetFunctionStudy ().IsSimple = m_isSimpleRadioButton.Checked;
        GetFunctionStudy ().ReturnType = (Type) m_typeCombo.SelectedItem;

        // The document is looked up by the current study before any rename. The same document is
        // renamed at the end, so it follows the study to its new ID.
        StudyDocument studyDocument = m_plEditor.GetStudyWorkspace ().GetDocument ( GetFunctionStudy () );

        // Batch changes are begun on both paths and ended on each of them.
        studyDocument.BeginBatchStudyChanges ();

        if (  
               GetFunctionStudy ().Name == m_nameTextBox.Text )
        {
          // When the name is unchanged, the edited study is reported to the workspace inside the
          // batch.
          m_plEditor.GetStudyWorkspace ().Change ( GetFunctionStudy () );
          studyDocument.EndBatchStudyChanges ();
        }
        else
        {
          // The batch is closed before the old study is deleted, so the delete, add and text
          // change below run outside it.
          studyDocument.EndBatchStudyChanges ();

          IStudy oldStudy = GetFunctionStudy ();
          // The clone gets the new name with type Function. The old ID is deleted before the clone
          // is added.
          IStudy newStudy = oldStudy.Clone ( new StudyID ( m_nameTextBox.Text , StudyType.Function ) );

          m_plEditor.GetStudyWorkspace ().Delete ( oldStudy.ID );

          m_plEditor.GetStudyWorkspace ().Add ( newStudy );

          // The study text passes through StringReplacer.ReplaceName with the old and new names,
          // and the result is stored before Change reports the clone to the workspace.
          newStudy.Text = StringReplacer.ReplaceName ( newStudy.Text , oldStudy.Name , newStudy.ID.Name );

          m_plEditor.GetStudyWorkspace ().Change ( newStudy );

          // Called last, once the clone with its updated text is in the workspace.
          studyDocument.ChangeStudyName ( newStudy );
        }
    }
    protected override void Dispose ( bool disposing )
    {
        if ( disposing && ( components != null ) )
        {
            components.Dispose ();
        }
        base.Dispose ( disposing );
    }
    private void InitializeComponent ()
    {
        m_buttonCancel = new System.Windows.Forms.Button ();
        m_buttonOk = new System.Windows.Forms.Button ();
        panel1 = new System.Windows.Forms.Panel ();
        m_horizontalDivisionLine = new System.Windows.Forms.PictureBox ();
        m_typeCombo = new System.Windows.Forms.ComboBox ();
        m_nameLabel = new System.Windows.Forms.Label ();
        m_nameTextBox = new System.Windows.Forms.TextBox ();
        m_kindLabel = new System.Windows.Forms.Label ();
        m_isSimpleRadioButton = new System.Windows.Forms.RadioButton ();
        m_isFullRadioButton = new System.Windows.Forms.RadioButton ();
        m_typeLabel = new System.Windows.Forms.Label ();
        m_currentLanguageCombo = new System.Windows.Forms.ComboBox ();
        m_languageLabel = new System.Windows.Forms.Label ();
        panel1.SuspendLayout ();
        ((System.ComponentModel.ISupportInitialize) ( m_horizontalDivisionLine )).BeginInit ();
        SuspendLayout ();
        // Cancel closes the dialog through its own DialogResult; AcceptButton and CancelButton
        // below map Enter and Escape to OK and Cancel.
        m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        m_buttonCancel.Location = new System.Drawing.Point ( 261 , 229 );
        m_buttonCancel.Name = "m_buttonCancel";
        m_buttonCancel.Size = new System.Drawing.Size ( 75 , 23 );
        m_buttonCancel.TabIndex = 6;
        m_buttonCancel.Text = "Cancel";
        m_buttonCancel.UseVisualStyleBackColor = true;
        m_buttonOk.Location = new System.Drawing.Point ( 171 , 229 );
        m_buttonOk.Name = "m_buttonOk";
        m_buttonOk.Size = new System.Drawing.Size ( 75 , 23 );
        m_buttonOk.TabIndex = 5;
        m_buttonOk.Text = "OK";
        m_buttonOk.UseVisualStyleBackColor = true;
        m_buttonOk.Click += new System.EventHandler ( StudyDialogOkClick );
        panel1.BackColor = System.Drawing.SystemColors.Control;
        panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel1.Controls.Add ( m_currentLanguageCombo );
        panel1.Controls.Add ( m_languageLabel );
        panel1.Controls.Add ( m_horizontalDivisionLine );
        panel1.Controls.Add ( m_typeCombo );
        panel1.Controls.Add ( m_nameLabel );
        panel1.Controls.Add ( m_nameTextBox );
        panel1.Controls.Add ( m_kindLabel );
        panel1.Controls.Add ( m_isSimpleRadioButton );
        panel1.Controls.Add ( m_isFullRadioButton );
        panel1.Controls.Add ( m_typeLabel );
        panel1.Location = new System.Drawing.Point ( 28 , 19 );
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size ( 308 , 195 );
        panel1.TabIndex = 15;
        m_horizontalDivisionLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        m_horizontalDivisionLine.Location = new System.Drawing.Point ( 96 , 119 );
        m_horizontalDivisionLine.Name = "m_horizontalDivisionLine";
        m_horizontalDivisionLine.Size = new System.Drawing.Size ( 196 , 1 );
        m_horizontalDivisionLine.TabIndex = 19;
        m_horizontalDivisionLine.TabStop = false;
        m_typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        // These five Type objects are the only return types offered; the casts to Type in the OK
        // path and in SaveUI read them back.
        m_typeCombo.Items.AddRange ( new object[] {
        typeof ( bool ) ,
        typeof ( double ) ,
        typeof ( int ) ,
        typeof ( string ) ,
        typeof ( DateTime )
        } );
        m_typeCombo.Location = new System.Drawing.Point ( 11 , 72 );
        m_typeCombo.Name = "m_typeCombo";
        m_typeCombo.Size = new System.Drawing.Size ( 131 , 21 );
        m_typeCombo.TabIndex = 2;
        m_nameLabel.AutoSize = true;
        m_nameLabel.Location = new System.Drawing.Point ( 8 , 6 );
        m_nameLabel.Name = "m_nameLabel";
        m_nameLabel.Size = new System.Drawing.Size ( 38 , 13 );
        m_nameLabel.TabIndex = 7;
        m_nameLabel.Text = "Name:";
        m_nameTextBox.Location = new System.Drawing.Point ( 11 , 22 );
        // Limits names to 200 characters.
        m_nameTextBox.MaxLength = 200;
        m_nameTextBox.Name = "m_nameTextBox";
        m_nameTextBox.Size = new System.Drawing.Size ( 281 , 20 );
        m_nameTextBox.TabIndex = 1;
        m_kindLabel.AutoSize = true;
        m_kindLabel.Location = new System.Drawing.Point ( 8 , 112 );
        m_kindLabel.Name = Resources.aqa ( 705139854 );
        m_kindLabel.Size = new System.Drawing.Size ( 61 , 13 );
        m_kindLabel.TabIndex = 8;
        m_kindLabel.Text = Resources.aqa ( 705139950 );
        m_isSimpleRadioButton.AutoSize = true;
        // Simple is the default kind in create mode.
        m_isSimpleRadioButton.Checked = true;
        m_isSimpleRadioButton.Location = new System.Drawing.Point ( 23 , 138 );
        m_isSimpleRadioButton.Name = "m_isSimpleRadioButton";
        m_isSimpleRadioButton.Size = new System.Drawing.Size ( 56 , 17 );
        m_isSimpleRadioButton.TabIndex = 3;
        m_isSimpleRadioButton.TabStop = true;
        m_isSimpleRadioButton.Text = "Simple";
        m_isSimpleRadioButton.UseVisualStyleBackColor = true;
        m_isFullRadioButton.AutoSize = true;
        m_isFullRadioButton.Location = new System.Drawing.Point ( 23 , 161 );
        m_isFullRadioButton.Name = "m_isFullRadioButton";
        m_isFullRadioButton.Size = new System.Drawing.Size ( 54 , 17 );
        m_isFullRadioButton.TabIndex = 4;
        m_isFullRadioButton.Text = "Full";
        m_isFullRadioButton.UseVisualStyleBackColor = true;
        m_typeLabel.AutoSize = true;
        m_typeLabel.Location = new System.Drawing.Point ( 8 , 56 );
        m_typeLabel.Name = "m_typeLabel";
        m_typeLabel.Size = new System.Drawing.Size ( 72 , 13 );
        m_typeLabel.TabIndex = 9;
        m_typeLabel.Text = "Data type:";
        m_currentLanguageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        m_currentLanguageCombo.FormattingEnabled = true;
        m_currentLanguageCombo.Location = new System.Drawing.Point ( 162 , 72 );
        m_currentLanguageCombo.Name = "m_currentLanguageCombo";
        m_currentLanguageCombo.Size = new System.Drawing.Size ( 126 , 21 );
        m_currentLanguageCombo.TabIndex = 21;
        m_languageLabel.AutoSize = true;
        m_languageLabel.Location = new System.Drawing.Point ( 159 , 56 );
        m_languageLabel.Name = Resources.aqa ( 705142235 );
        m_languageLabel.Size = new System.Drawing.Size ( 58 , 13 );
        m_languageLabel.TabIndex = 20;
        m_languageLabel.Text = Resources.aqa ( 705140044 );
        AcceptButton = m_buttonOk;
        AutoScaleDimensions = new System.Drawing.SizeF ( 6F , 13F );
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = m_buttonCancel;
        ClientSize = new System.Drawing.Size ( 368 , 267 );
        Controls.Add ( panel1 );
        Controls.Add ( m_buttonCancel );
        Controls.Add ( m_buttonOk );
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "EditNameDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = ".NET Multi-Language Editor";
        panel1.ResumeLayout ( false );
        panel1.PerformLayout ();
        ( (System.ComponentModel.ISupportInitialize) ( m_horizontalDivisionLine ) ).EndInit ();
        ResumeLayout ( false );
    }
}
