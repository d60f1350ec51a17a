/*
 * Shows a modal choice for one conflicting study group: a message naming the group's study, a
 * checkbox list of the group's import candidates, and five buttons that each close the form with
 * their own DialogResult (Yes, Retry, Cancel, No, Ignore). The constructor that takes a group
 * builds the columns, the message and one row per candidate, and tags each row with its candidate.
 * The ItemChecked handler keeps at most one row checked, and once a row is checked one always
 * stays checked. After ShowDialog, the caller reads the result and calls GetCheckedItem, which
 * returns the checked candidate or null.
 */
using System;
using System.Windows.Forms;

internal sealed class ConflictResolutionForm
  : Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label m_messageLabel;
    private System.Windows.Forms.ListView m_studiesListView;
    private System.Windows.Forms.Button m_yesButton;
    private System.Windows.Forms.Button m_retryButton;
    private System.Windows.Forms.Button m_cancelButton;
    private System.Windows.Forms.Button m_noButton;
    private System.Windows.Forms.Button m_ignoreButton;
    /// <summary>
    /// The group being resolved. Only the two-argument constructor sets it, and UpdateMessage reads
    /// it to build the label text.
    /// </summary>
    private readonly DiffImportPresenter.StudyGroup m_conflict;
    /// <summary>
    /// True while StudiesListViewItemChecked is changing check states itself, so the ItemChecked
    /// events raised by its own changes return at once instead of recursing.
    /// </summary>
    private bool m_checking;

    /// <summary>
    /// Builds only the controls: m_conflict stays null and no columns, rows or message are added.
    /// </summary>
    public ConflictResolutionForm ()
    {
        InitializeComponent ();
    }
    public ConflictResolutionForm ( DiffImportPresenter.StudyGroup conflict )
    {
        InitializeComponent ();
        m_conflict = conflict;
        // The columns are added before the rows so that each row's three subitems show under them
        // by position.
        CreateColumns ();
        UpdateMessage ();
        // Adds one row per candidate, in the order GetItems returns them. No row starts checked,
        // so GetCheckedItem returns null until the user checks one.
        foreach ( DiffImportPresenter.ImportCandidate item in conflict.GetItems () )
        {
            // Columns are name, type and description, matching CreateColumns; the Tag holds the
            // candidate that GetCheckedItem returns.
            ListViewItem listItem = new ListViewItem ( new string[] { item.Study.ID.Name , item.Study.ID.Type.ToString () , item.StudyKey } );
            listItem.Tag = item;
            m_studiesListView.Items.Add ( listItem );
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
        m_messageLabel = new System.Windows.Forms.Label ();
        m_studiesListView = new System.Windows.Forms.ListView ();
        m_yesButton = new System.Windows.Forms.Button ();
        m_retryButton = new System.Windows.Forms.Button ();
        m_cancelButton = new System.Windows.Forms.Button ();
        m_noButton = new System.Windows.Forms.Button ();
        m_ignoreButton = new System.Windows.Forms.Button ();
        SuspendLayout ();
        m_messageLabel.AutoSize = true;
        m_messageLabel.Location = new System.Drawing.Point ( 12 , 9 );
        m_messageLabel.Name = Resources.aqa ( 705140294 );
        m_messageLabel.Size = new System.Drawing.Size ( 0 , 13 );
        m_messageLabel.TabIndex = 0;
        // The checkboxes are how a candidate is chosen; the ItemChecked handler wired below turns
        // them into a single choice.
        m_studiesListView.CheckBoxes = true;
        m_studiesListView.FullRowSelect = true;
        m_studiesListView.GridLines = true;
        m_studiesListView.Location = new System.Drawing.Point ( 15 , 38 );
        m_studiesListView.MultiSelect = false;
        m_studiesListView.Name = Resources.aqa ( 705139358 );
        m_studiesListView.Size = new System.Drawing.Size ( 434 , 170 );
        m_studiesListView.TabIndex = 1;
        m_studiesListView.UseCompatibleStateImageBehavior = false;
        m_studiesListView.View = System.Windows.Forms.View.Details;
        m_studiesListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler ( StudiesListViewItemChecked );
        // Yes, Cancel and No carry a DialogResult, so ShowDialog closes on them even without their
        // Click handlers. Retry and Ignore get their result only from their handlers.
        m_yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
        m_yesButton.Location = new System.Drawing.Point ( 15 , 221 );
        m_yesButton.Name = Resources.aqa ( 705140305 );
        m_yesButton.Size = new System.Drawing.Size ( 82 , 23 );
        m_yesButton.TabIndex = 2;
        m_yesButton.Text = Resources.aqa ( 705140305 );
        m_yesButton.UseVisualStyleBackColor = true;
        m_yesButton.Click += new System.EventHandler ( YesButtonClick );
        m_retryButton.Location = new System.Drawing.Point ( 103 , 221 );
        m_retryButton.Name = Resources.aqa ( 705140395 );
        m_retryButton.Size = new System.Drawing.Size ( 82 , 23 );
        m_retryButton.TabIndex = 3;
        m_retryButton.Text = Resources.aqa ( 705140410 );
        m_retryButton.UseVisualStyleBackColor = true;
        m_retryButton.Click += new System.EventHandler ( RetryButtonClick );
        m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        m_cancelButton.Location = new System.Drawing.Point ( 191 , 221 );
        m_cancelButton.Name = "Cancel";
        m_cancelButton.Size = new System.Drawing.Size ( 82 , 23 );
        m_cancelButton.TabIndex = 4;
        m_cancelButton.Text = "Cancel";
        m_cancelButton.UseVisualStyleBackColor = true;
        m_cancelButton.Click += new System.EventHandler ( CancelButtonClick );
        m_noButton.DialogResult = System.Windows.Forms.DialogResult.No;
        m_noButton.Location = new System.Drawing.Point ( 279 , 221 );
        m_noButton.Name = Resources.aqa ( 705140363 );
        m_noButton.Size = new System.Drawing.Size ( 82 , 23 );
        m_noButton.TabIndex = 5;
        m_noButton.Text = Resources.aqa ( 705140363 );
        m_noButton.UseVisualStyleBackColor = true;
        m_noButton.Click += new System.EventHandler ( NoButtonClick );
        m_ignoreButton.Location = new System.Drawing.Point ( 367 , 221 );
        m_ignoreButton.Name = Resources.aqa ( 705140380 );
        m_ignoreButton.Size = new System.Drawing.Size ( 82 , 23 );
        m_ignoreButton.TabIndex = 6;
        m_ignoreButton.Text = Resources.aqa ( 705140370 );
        m_ignoreButton.UseVisualStyleBackColor = true;
        m_ignoreButton.Click += new System.EventHandler ( IgnoreButtonClick );
        // Enter triggers Yes, and Escape triggers the No button, so pressing Escape returns
        // DialogResult.No rather than Cancel.
        AcceptButton = m_yesButton;
        AutoScaleDimensions = new System.Drawing.SizeF ( 6F , 13F );
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = m_noButton;
        ClientSize = new System.Drawing.Size ( 463 , 256 );
        Controls.Add ( m_ignoreButton );
        Controls.Add ( m_noButton );
        Controls.Add ( m_cancelButton );
        Controls.Add ( m_retryButton );
        Controls.Add ( m_yesButton );
        Controls.Add ( m_studiesListView );
        Controls.Add ( m_messageLabel );
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = Resources.aqa ( 705140450 );
        ShowIcon = false;
        ShowInTaskbar = false;
        Text = Resources.aqa ( 705140418 );
        ResumeLayout ( false );
        PerformLayout ();
    }
    /// <summary>
    /// Scans rows in display order and returns the Tag of the first checked one. The check handler
    /// keeps at most one row checked, so this is the chosen candidate, or null when none was
    /// checked.
    /// </summary>
    public DiffImportPresenter.ImportCandidate GetCheckedItem ()
    {
        foreach ( ListViewItem listItem in m_studiesListView.Items )
        {
            if ( listItem.Checked )
            {
                return (DiffImportPresenter.ImportCandidate) listItem.Tag;
            }
        }
        return null;
    }
    private void CreateColumns ()
    {
        // Widths are fractions of the list's current width. With the designer width of 434 they
        // come to 108 (434 × 0.25 = 108.5, truncated), 86 (86.8, truncated) and 217, leaving 23
        // pixels unused.
        int width = m_studiesListView.Width;
        m_studiesListView.Columns.AddRange ( new ColumnHeader[]
        {
            new ColumnHeader { Text = TechStatistics.GetNameColumnText () , Width = (int) ( width * 0.25 ) } ,
            new ColumnHeader { Text = TechStatistics.GetTypeColumnText () , Width = (int) ( width * 0.2 ) } ,
            new ColumnHeader { Text = TechStatistics.GetDescriptionColumnText () , Width = (int) ( width * 0.5 ) }
        } );
    }
    private void UpdateMessage ()
    {
        // Fills the resource format string with the group's study name and type, then appends one
        // of two TechStatistics texts depending on IsExistingStudy.
        string message = string.Format ( Resources.aqa ( 705140527 ) , m_conflict.GetStudyID ().Name , m_conflict.GetStudyID ().Type );
        if ( m_conflict.IsExistingStudy () )
        {
            m_messageLabel.Text = message + TechStatistics.GetExistingStudyText ();
            return;
        }
        m_messageLabel.Text = message + TechStatistics.GetNewStudyText ();
    }
    /// <summary>
    /// Setting DialogResult before Close makes ShowDialog return Yes; the four handlers below
    /// follow the same pattern with their own result.
    /// </summary>
    private void YesButtonClick ( object sender , EventArgs e )
    {
        DialogResult = DialogResult.Yes;
        Close ();
    }
    /// <summary>
    /// The Retry button has no DialogResult of its own, so this handler alone supplies it; the
    /// Ignore handler below works the same way.
    /// </summary>
    private void RetryButtonClick ( object sender , EventArgs e )
    {
        DialogResult = DialogResult.Retry;
        Close ();
    }
    private void CancelButtonClick ( object sender , EventArgs e )
    {
        DialogResult = DialogResult.Cancel;
        Close ();
    }
    private void NoButtonClick ( object sender , EventArgs e )
    {
        DialogResult = DialogResult.No;
        Close ();
    }
    private void IgnoreButtonClick ( object sender , EventArgs e )
    {
        DialogResult = DialogResult.Ignore;
        Close ();
    }
    private void StudiesListViewItemChecked ( object sender , ItemCheckedEventArgs e )
    {
        // UncheckAll and the line below raise this event again for each item they change; those
        // calls are ignored.
        if ( m_checking )
        {
            return;
        }
        m_checking = true;
        try
        {
            // Example with row A checked when the user checks B: the event arrives for B with B
            // already checked, so this is true; UncheckAll clears A and B, and the next line
            // checks B again. When the user unchecks the only checked row, nothing is checked,
            // UncheckAll is skipped, and the row is checked again, so clicking cannot clear the
            // choice.
            if ( HasCheckedItems () )
            {
                UncheckAll ();
            }
            // Runs in both cases, so the row that raised the event ends up checked whether the
            // user checked or unchecked it.
            e.Item.Checked = true;
        }
        finally
        {
            // The flag is reset in finally so that an exception during a check change cannot leave
            // the handler disabled.
            m_checking = false;
        }
    }
    /// <summary>
    /// Returns true as soon as any row is checked, including the row whose event is being handled.
    /// </summary>
    private bool HasCheckedItems ()
    {
        foreach ( ListViewItem listItem in m_studiesListView.Items )
        {
            if ( listItem.Checked )
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Each change raises ItemChecked, which returns early because m_checking is set.
    /// </summary>
    private void UncheckAll ()
    {
        foreach ( ListViewItem listItem in m_studiesListView.Items )
        {
            listItem.Checked = false;
        }
    }
}
