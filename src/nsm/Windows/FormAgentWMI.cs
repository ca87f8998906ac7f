/*
 * Shows an editable list of computer and service pairs in a modal dialog and hands the edited list
 * back through result. The constructor fills the list view from the caller's entries. Add opens
 * ServiceSelectionForm on that same list view, Remove deletes the selected rows, and OK rewrites
 * the caller's list from the row keys. arrListTarget and result both refer to the caller's entries
 * object, so OK changes that list in place and Cancel leaves it as it was.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

// ReSharper disable once InconsistentNaming
public sealed class SelectionDialog: Form
{
// ReSharper disable once InconsistentNaming
    private Button buttonOK;
// ReSharper disable once InconsistentNaming
    private Button buttonCancel;
// ReSharper disable once InconsistentNaming
    private ListView listViewAgentList;
// ReSharper disable once InconsistentNaming
    private Button buttonAdd;
// ReSharper disable once InconsistentNaming
    private Button buttonRemove;
// ReSharper disable once InconsistentNaming
    private Label labelTarget;
// ReSharper disable once InconsistentNaming
    private ColumnHeader Target;
// ReSharper disable once InconsistentNaming
    private ColumnHeader Account;
    private ArrayList arrListTarget;
    public ArrayList result;
    private string[] computers;
    // ReSharper disable once TooManyArguments
    public
        SelectionDialog(string[] computers, ArrayList entries)
        : this(computers, entries, string.Empty, string.Empty)
    {

    }
    private System.ComponentModel.IContainer components;

    public SelectionDialog(string[] computers, ArrayList entries, string strTitle, string prompt)
    {
        InitializeComponent();

        arrListTarget = entries;
        result = arrListTarget;
        this.computers = computers;
        Text = strTitle;
        labelTarget.Text = prompt;

        foreach (string entry in arrListTarget)
        {
            if (!string.IsNullOrEmpty(entry))
            {
                // Splits into at most two parts, so a service text that contains the separator
                // stays whole; each entry needs text on both sides of the separator, otherwise
                // items[1] throws.
                string[] items = entry.Split(StringResources.Lookup(1478160017).ToCharArray(), 2,
                            StringSplitOptions.RemoveEmptyEntries);
                // One particular computer value gets a different display text; any other value is
                // shown as it is.
                string computer = (items[0] == StringResources.Lookup(1478157469)) ?
                    StringResources.Lookup(1478148213) : items[0];
                string service = items[1];
                // The whole entry becomes the item key, which OK reads back through item.Name; the
                // next line finds the row again by that key to add the service column.
                listViewAgentList.Items.Add(
                        entry,
                        computer,
                        -1);

                listViewAgentList.Items[entry].SubItems.Add(service);
            }
        }
    }
// ReSharper disable once FlagArgument
    protected
        override void Dispose(bool disposing)
    {
        if ((disposing)&&
            (components != null)) components.Dispose();
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionDialog));
        buttonOK = new Button();
        buttonCancel = new Button();
        listViewAgentList = new ListView();
        Target = new ColumnHeader();
        Account = new ColumnHeader();
        buttonAdd = new Button();
        buttonRemove = new Button();
        labelTarget = new Label();
        SuspendLayout();

        buttonOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom |
                                                 AnchorStyles.Right));
        buttonOK.DialogResult = DialogResult.OK;
        buttonOK.Location = new System.Drawing.Point(289, 191);
        buttonOK.Name = StringResources.Lookup(1478158798);
        buttonOK.Size = new System.Drawing.Size(75, 23);
        buttonOK.TabIndex = 4;
        buttonOK.Text = StringResources.Lookup(1478150105);
        buttonOK.UseVisualStyleBackColor = true;
        buttonOK.Click += (sender, e) =>
        {
            result = arrListTarget;
            arrListTarget.Clear();
            foreach (ListViewItem item in listViewAgentList.Items)
            {
                if (!arrListTarget.Contains(item.Name))
                    arrListTarget.Add(item.Name);
            }
            Close();
        };
        buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom |
                                                     AnchorStyles.Right)));
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new System.Drawing.Point(370, 191);
        buttonCancel.Name = StringResources.Lookup(1478150099);
        buttonCancel.Size = new System.Drawing.Size(75, 23);
        buttonCancel.TabIndex = 5;
        buttonCancel.Text = StringResources.Lookup(1478150083);
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += (sender, e) =>
        {
            result = arrListTarget;

            Close();
        };
        listViewAgentList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom
                                                             | AnchorStyles.Left)
                                                            | AnchorStyles.Right))));

        listViewAgentList.Columns.AddRange(new ColumnHeader[] {
        Target,
        Account});
        listViewAgentList.FullRowSelect = true;
        listViewAgentList.GridLines = true;
        listViewAgentList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        listViewAgentList.HideSelection = false;
        listViewAgentList.Location = new System.Drawing.Point(12, 25);
        listViewAgentList.Name = StringResources.Lookup(1478148259);
        listViewAgentList.Size = new System.Drawing.Size(352, 160);
        listViewAgentList.TabIndex = 1;
        listViewAgentList.UseCompatibleStateImageBehavior = false;
        listViewAgentList.View = System.Windows.Forms.View.Details;
        listViewAgentList.SelectedIndexChanged += (sender, e) =>
            {
            };
        Target.Text = StringResources.Lookup(1478159234);
        Target.Width = 117;
        Account.Text = StringResources.Lookup(1478148246);
        Account.Width = 210;
        buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                    | System.Windows.Forms.AnchorStyles.Right)));
        buttonAdd.Location = new System.Drawing.Point(370, 25);
        buttonAdd.Name = StringResources.Lookup(1478148227);
        buttonAdd.Size = new System.Drawing.Size(75, 23);
        buttonAdd.TabIndex = 2;
        buttonAdd.Text = StringResources.Lookup(1478148983);
        buttonAdd.UseVisualStyleBackColor = true;
        buttonAdd.Click += ButtonAdd_Click;
        buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                    | System.Windows.Forms.AnchorStyles.Right)));
        buttonRemove.Location = new System.Drawing.Point(370, 54);
        buttonRemove.Name = StringResources.Lookup(1478148966);
        buttonRemove.Size = new System.Drawing.Size(75, 23);
        buttonRemove.TabIndex = 3;
        buttonRemove.Text = StringResources.Lookup(1478148951);
        buttonRemove.UseVisualStyleBackColor = true;
        buttonRemove.Click += buttonRemove_Click;
        labelTarget.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
        labelTarget.AutoSize = true;
        labelTarget.Location = new System.Drawing.Point(9, 9);
        labelTarget.Name = StringResources.Lookup(1478148107);
        labelTarget.Size = new System.Drawing.Size(96, 13);
        labelTarget.TabIndex = 0;
        labelTarget.Text = StringResources.Lookup(1478148345);
        labelTarget.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        labelTarget.Click += labelTarget_Click;
        AcceptButton = buttonOK;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new System.Drawing.Size(451, 226);
        Controls.Add(labelTarget);
        Controls.Add(buttonRemove);
        Controls.Add(buttonAdd);
        Controls.Add(listViewAgentList);
        Controls.Add(buttonOK);
        Controls.Add(buttonCancel);
        Icon = ((System.Drawing.Icon)(resources.GetObject(StringResources.Lookup(1478162424))));

        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringResources.Lookup(1478148933);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringResources.Lookup(1478148913);
        Load += SelectionDialog_Load;
        ResumeLayout(false);
        PerformLayout();
    }
    private void ButtonAdd_Click(object sender, System.EventArgs e)
    {
        try
        {
            // The dialog title set by the constructor decides which prompt the search form shows.
            string prompt = (Text == Resources2.GetResourceText085()) ?
                Resources2.GetResourceText003() : Resources2.GetResourceText002();

            // Receives the list view itself rather than a copy of its rows, and is disposed once
            // its modal session ends.
            var frmFind = new ServiceSelectionForm(computers,
                                                     listViewAgentList,
                                                     prompt);
            frmFind.ShowDialog(this);
            frmFind.Dispose();
        }
        catch (System.Exception exceptionInfo)
        {
            System.Diagnostics.Trace.TraceError(
                StringResources.Lookup(1478148904) + exceptionInfo.Message);
            System.Diagnostics.Trace.TraceError(
                StringResources.Lookup(1478149104) +
                exceptionInfo.StackTrace);
            this.Enabled = true;
        }
    }
    private void buttonRemove_Click(object sender, System.EventArgs e)
    {
        int itemIndex;
        if (listViewAgentList.SelectedItems.Count > 0)
        {
            // Remembers the row just above the first selected one, clamped to 0, before anything
            // is removed; e.g. removing rows 3 and 4 of 6 leaves row 2 selected, and removing row
            // 0 selects the new row 0.
            itemIndex = Math.Max(listViewAgentList.SelectedItems[0].Index -
                1, 0);
            foreach (ListViewItem currentItem in
                 listViewAgentList.SelectedItems)
                listViewAgentList.Items.Remove(currentItem);

            // Rows before the first selected one are never removed, so itemIndex stays valid
            // whenever any row is left.
            if (listViewAgentList.Items.Count > 0)
            {
                listViewAgentList.Items[itemIndex].Selected = true;
                listViewAgentList.FocusedItem = listViewAgentList.Items[itemIndex];
            }
            listViewAgentList.Select();
        }
    }

    private void labelTarget_Click(object sender, System.EventArgs e)
    {

    }

    private void SelectionDialog_Load(object source, System.EventArgs e)
    {

    }

}
