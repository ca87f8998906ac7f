/*
 * A settings dialog that loads a CTaskInfo into its controls, lets the user edit the domain list,
 * service filters, problem actions and mail settings, and writes them back when OK is clicked. The
 * constructor fills the controls from the task info. okButton_Click then runs verify, saveSettings
 * copies the controls back into taskInfo, and saveScheduledTask asks for credentials and registers
 * the task through CScheduledTaskMaster. The suppressEvents flag is shared by the checkbox
 * handlers so they stay quiet while the constructor sets values. When AppStartup.IsFullVersion is
 * false, the domain list is capped at 10 and any attempt to turn on a full-version option shows a
 * message and calls DisableFullVersionOptions. Domain lists are exported and imported as text
 * files with one name per line, and the include/exclude selections are stored in AppStartup as
 * server-to-services maps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Text;

using NetWrixLib;
using NetWrixLib.TaskScheduler;

using ServicesMonitor;

public sealed class SchedulerSettingsForm : Form {
	/// <summary>
	/// Standard Win32 system-command message id; WndProc compares incoming messages against it.
	/// </summary>
	const int WM_SYSCOMMAND = 0x0112;

	Button okButton;
	Button cancelButton;
	CheckBox scheduleCheckBox;
	Label smtpUserLabel;
	TextBox smtpServerTextBox;
	TextBox smtpUserTextBox;
	Label smtpServerLabel; 
	Label portLabel; 
	Label mailNotifierLabel; 
	Label titleLabel;
	PictureBox logoPictureBox;
	Button sendTestButton; 
	Button exportButton;
	Button importButton;
	Button addButton;
	ListView domainListView;
	ColumnHeader domainColumn;
	Label domainsLabel; 
	HLine mailLine;
	Label actionsLabel; 
	CheckBox startServiceCheckBox;
	CheckBox rebootCheckBox;
	CheckBox sendMailCheckBox;
	TextBox recipientsTextBox;
	LinkLabel supportLinkLabel;
	Label versionLabel; 
	HLine actionsLine;
	CheckBox excludeServicesCheckBox;
	Button excludeModifyButton, includeModifyButton, programModifyButton;
	CheckBox runProgramCheckBox;
	Label assistanceLabel; 
	LinkLabel partnerLinkLabel;
	CheckBox autoServicesCheckBox;
	Label serviceInfoLabel;
	CheckBox includeServicesCheckBox;
	NumericTextBox portTextBox;
	/// <summary>
	/// In-place editor for the second subitem of the row at editedIndex; the constructor attaches
	/// its handlers, and LostFocus writes its text back into that subitem.
	/// </summary>
	TextBox cellEditor = new TextBox();
	
	/// <summary>
	/// Row index mapped to the rectangle right of the first column, filled by the DrawItem handler
	/// each time a row is painted.
	/// </summary>
	Dictionary<int, Rectangle> itemBounds = new Dictionary<int,Rectangle>();

	/// <summary>
	/// Row that cellEditor reads from on GotFocus and writes to on LostFocus; starts at the first
	/// row.
	/// </summary>
	int editedIndex = 0;
	IContainer components = null;
	CTaskInfo taskInfo;
	
	/// <summary>
	/// Starts true so checkbox handlers fired while the constructor assigns values return early;
	/// the constructor clears it at the end. The trial-version branches set it back to true and
	/// only the constructor clears it, so after the first warning those handlers return immediately
	/// for the rest of the form's life.
	/// </summary>
	bool suppressEvents = true;

	/// <summary>
	/// Default file name offered by both the export and import dialogs; a successful import
	/// replaces it and domainFolder with the chosen file's name and folder.
	/// </summary>
	string domainFileName = "NSM_domainList.txt";
	string domainFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

	public SchedulerSettingsForm (CTaskInfo info) 
	{
		// The Updater is created and started before any control exists, using the task's topmost
		// flag.
		Updater u = new Updater( About.title , About.productCode ,About.version , "NetWrix");
		u.StartUpdate(About.licenseHelperInfo , info.bTopmost);

		// Init must come first: every handler and assignment below dereferences controls that Init
		// creates.
		this.Init();
		// Escape hides the editor, Enter moves focus away (which commits through LostFocus), and
		// any key other than digits, keypad digits, Backspace, Delete, Left, Right, Home and End
		// is swallowed.
		cellEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(delegate(Object o, System.Windows.Forms.KeyEventArgs e)
		{
			TextBox tb = (TextBox)o;
			if(e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				tb.Hide();
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				// Focusing the list takes focus from the editor, raising LostFocus, which hides it
				// and copies its text into the row.
				domainListView.Focus();
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
			else if (!( (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ||  (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || e.KeyCode == Keys.Back ||e.KeyCode == Keys.Delete || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left || e.KeyCode == Keys.Home || e.KeyCode == Keys.End))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}

		});
		cellEditor.LostFocus += 
			new EventHandler(this.cellEditor_LostFocus);

		cellEditor.GotFocus  += new EventHandler(delegate (Object o,EventArgs e)
		{
			// With no accept or cancel button on the form, Enter and Escape reach the editor's
			// KeyDown instead of triggering a form button.
			CancelButton = null;
			AcceptButton = null;
			cellEditor.Text = domainListView.Items[editedIndex].SubItems[1].Text;
			cellEditor.SelectAll();
		});

		// Keeps the cell text within 100. Assigning t.Text here raises TextChanged again, so each
		// replacement is checked in turn. Example: "250" parses above 100 and is replaced by the
		// message; the message does not parse and does not start with "100", so the chain stops
		// there. Clearing the box puts "100" back.
		cellEditor.TextChanged += new EventHandler(delegate(Object o , EventArgs e)
		{
			TextBox t = (TextBox)o;
			int n;

			if(!String.IsNullOrEmpty(t.Text) && int.TryParse(t.Text, out n) && n > 100)
			{
				t.Text = "Invalid number was entered. Please reenter." ;
				t.SelectAll();
			}
			else if(t.Text.Length == 0)
			{
				t.Text = "100";
				t.SelectAll();
			}
			else if( !String.IsNullOrEmpty(t.Text) &&  t.Text.StartsWith("100") && ( t.Text.Length > 1 ) )
			{

			 	// Strips leading characters one at a time while the text still begins with "100"
			 	// and is longer than one character, then puts the caret at the end.
			 	while( !String.IsNullOrEmpty(t.Text) &&  t.Text.StartsWith("100") && ( t.Text.Length > 1 ) )
					t.Text = t.Text.Remove(0, 1);

                t.SelectionStart = t.Text.Length;
                t.SelectionLength = 0;

			}
		});
		
		cellEditor.BorderStyle = BorderStyle.FixedSingle;
		cellEditor.Multiline = true;

		
		titleLabel.Text = Resources2.GetResourceText078();





		// Adds an item to the window's system menu; WndProc shows About when the matching system
		// command arrives.
		About.AppendSystemMenu(base.Handle.ToInt32());
		taskInfo = info;
		// If this turns the box on, its CheckedChanged handler runs while suppressEvents is still
		// true and calls DisableFullVersionOptions. The assignments further down then overwrite
		// those option checkboxes from info.
		scheduleCheckBox.Checked = taskInfo.bTaskScheduled;
		// Each stored server becomes one row, with its name in the first column.
		foreach (string d in taskInfo.ServerList)
			domainListView.Items.Add (d);
		smtpServerTextBox.Text = taskInfo.strSmtpServer;
		smtpUserTextBox.Text = taskInfo.strSmtpUser;
		portTextBox.Text = taskInfo.nSmtpPort.ToString ();
        
        // The ArrayList of admin addresses is converted to a string array and joined with
        // AddressSeparator; SplitCellData reverses this when settings are saved.
        string [] admList = (string [])taskInfo.lstAdminAddrs.ToArray (typeof(string));
        recipientsTextBox.Text = String.Join (SchedulerSettingsForm.AddressSeparator, admList);
        
        SetControlsEnabled(scheduleCheckBox.Checked);

		mailLine.TabStop = false;
		
		TopMost = info.bTopmost;
		
		mailLine.TabStop = false;
		mailLine.SetRightIndent (15);
		actionsLine.SetRightIndent (15);

		autoServicesCheckBox.Checked = info.bCheckAutoSrervices;
		runProgramCheckBox.Checked = info.bUserProgram;
		
		// Only the full version restores the include/exclude filters and the start-service/reboot
		// actions from the stored task.
		if (AppStartup.IsFullVersion)
		{
		excludeServicesCheckBox.Checked = info.bUseOmitServices;
		includeServicesCheckBox.Checked = info.bUseIncludeServices;
		
		startServiceCheckBox.Checked = info.bStartService;
		rebootCheckBox.Checked = info.bRebootComp;
		
		// If no action at all was stored, mail is preselected, because verify requires at least
		// one action.
		if(!taskInfo.bRebootComp && ! taskInfo.bStartService && !taskInfo.bSendReport)
			sendMailCheckBox.Checked =true;

		// The full version hides the support, assistance, partner and service-info labels.
		supportLinkLabel.Visible = assistanceLabel.Visible = partnerLinkLabel.Visible = serviceInfoLabel.Visible = false;
		}
		else
		{
			// In the trial, this branch and the OR below together always leave mail checked: it is
			// set here when bSendReport is false, and set below when bSendReport is true.
			if (!taskInfo.bSendReport)
				sendMailCheckBox.Checked =true;
			
		}

		sendMailCheckBox.Checked = sendMailCheckBox.Checked || info.bSendReport;
		recipientsTextBox.Enabled = sendMailCheckBox.Checked && scheduleCheckBox.Checked;
		
		logoPictureBox.Image = Resources2.GetIcon().ToBitmap();
		// Runs again now that the checkboxes hold their loaded values, so the modify buttons, the
		// recipients box and the start/reboot exclusion match them.
		SetControlsEnabled(scheduleCheckBox.Checked);
		// From here on, checkbox handlers react to user clicks.
		suppressEvents = false;
	}

	
	
	
	/// <summary>
	/// The full string joins addresses for display, but SplitCellData splits on each of its
	/// characters separately and drops empty pieces. With a two-character separator, "a" +
	/// separator + "b" therefore comes back as just "a" and "b".
	/// </summary>
	public static string AddressSeparator = ProfileArguments.ProfileKey + StringResources.Lookup(1478157503);
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates, positions and wires every control. Layout is suspended around the block and resumed
	/// once all controls are added, so the form lays out in one pass.
	/// </summary>
	void Init() {

		ComponentResourceManager resources = new ComponentResourceManager(typeof(SchedulerSettingsForm));
		this.okButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.scheduleCheckBox = new System.Windows.Forms.CheckBox();
		this.smtpUserLabel = new System.Windows.Forms.Label();
		this.smtpServerTextBox = new System.Windows.Forms.TextBox();
		this.smtpUserTextBox = new System.Windows.Forms.TextBox();
		this.smtpServerLabel = new System.Windows.Forms.Label();
		this.portLabel = new System.Windows.Forms.Label();
		this.mailNotifierLabel = new System.Windows.Forms.Label();
		this.titleLabel = new System.Windows.Forms.Label();
		this.logoPictureBox = new System.Windows.Forms.PictureBox();
		this.sendTestButton = new System.Windows.Forms.Button();
		this.exportButton = new System.Windows.Forms.Button();
		this.importButton = new System.Windows.Forms.Button();
		this.addButton = new System.Windows.Forms.Button();
		this.domainListView = new System.Windows.Forms.ListView();
		this.domainColumn = new System.Windows.Forms.ColumnHeader();
		this.domainsLabel = new System.Windows.Forms.Label();
		this.actionsLabel = new System.Windows.Forms.Label();
		this.startServiceCheckBox = new System.Windows.Forms.CheckBox();
		this.rebootCheckBox = new System.Windows.Forms.CheckBox();
		this.sendMailCheckBox = new System.Windows.Forms.CheckBox();
		this.recipientsTextBox = new System.Windows.Forms.TextBox();
		this.supportLinkLabel = new System.Windows.Forms.LinkLabel();
		this.versionLabel = new System.Windows.Forms.Label();
		this.excludeServicesCheckBox = new System.Windows.Forms.CheckBox();
		this.excludeModifyButton = new System.Windows.Forms.Button();
		this.includeModifyButton = new System.Windows.Forms.Button();
		this.programModifyButton = new System.Windows.Forms.Button();
		this.runProgramCheckBox = new System.Windows.Forms.CheckBox();
		this.assistanceLabel = new System.Windows.Forms.Label();
		this.partnerLinkLabel = new System.Windows.Forms.LinkLabel();
		this.autoServicesCheckBox = new System.Windows.Forms.CheckBox();
		this.serviceInfoLabel = new System.Windows.Forms.Label();
		this.includeServicesCheckBox = new System.Windows.Forms.CheckBox();
		this.actionsLine = new NetWrixLib.HLine();
		this.mailLine = new NetWrixLib.HLine();
		this.portTextBox = new NumericTextBox();
		((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
		this.SuspendLayout();
		// 
		// okButton
		// 
		this.okButton.Location = new System.Drawing.Point(143, 574);
		this.okButton.Name = "okButton";
		this.okButton.Size = new System.Drawing.Size(75, 23);
		this.okButton.TabIndex = 23;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new System.EventHandler(this.okButton_Click);
		// 
		// cancelButton
		// 
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new System.Drawing.Point(226, 574);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new System.Drawing.Size(75, 23);
		this.cancelButton.TabIndex = 24;
		this.cancelButton.Text = "Cancel";
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
		// 
		// scheduleCheckBox
		// 
		this.scheduleCheckBox.AutoSize = true;
		this.scheduleCheckBox.Location = new System.Drawing.Point(12, 59);
		this.scheduleCheckBox.Name = "scheduleCheckBox";
		this.scheduleCheckBox.Size = new System.Drawing.Size(141, 17);
		this.scheduleCheckBox.TabIndex = 1;
		this.scheduleCheckBox.Text = "Schedule a check for:";
		this.scheduleCheckBox.UseVisualStyleBackColor = true;
		// Re-enables or disables everything that depends on scheduling. DisableFullVersionOptions
		// runs only while suppressEvents is true, that is during construction or after a trial
		// warning.
		this.scheduleCheckBox.CheckedChanged += new System.EventHandler((s,e) => {
            SetControlsEnabled(scheduleCheckBox.Checked);
            if (suppressEvents)
                DisableFullVersionOptions();
        });
		// 
		// smtpUserLabel
		// 
		this.smtpUserLabel.AutoSize = true;
		this.smtpUserLabel.Location = new System.Drawing.Point(20, 550);
		this.smtpUserLabel.Name = "smtpUserLabel";
		this.smtpUserLabel.Size = new System.Drawing.Size(67, 13);
		this.smtpUserLabel.TabIndex = 20;
		this.smtpUserLabel.Text = "SMTP Server";
		// 
		// smtpServerTextBox
		// 
		this.smtpServerTextBox.Location = new System.Drawing.Point(95, 523);
		this.smtpServerTextBox.Name = "smtpServerTextBox";
		this.smtpServerTextBox.Size = new System.Drawing.Size(124, 20);
		this.smtpServerTextBox.TabIndex = 17;
		this.smtpServerTextBox.TextChanged += new System.EventHandler(this.smtpServerTextBox_TextChanged);
		// 
		// smtpUserTextBox
		// 
		this.smtpUserTextBox.Location = new System.Drawing.Point(95, 547);
		this.smtpUserTextBox.Name = "smtpUserTextBox";
		this.smtpUserTextBox.Size = new System.Drawing.Size(124, 20);
		this.smtpUserTextBox.TabIndex = 21;
		// 
		// smtpServerLabel
		// 
		this.smtpServerLabel.AutoSize = true;
		this.smtpServerLabel.Location = new System.Drawing.Point(20, 526);
		this.smtpServerLabel.Name = "smtpServerLabel";
		this.smtpServerLabel.Size = new System.Drawing.Size(72, 13);
		this.smtpServerLabel.TabIndex = 17;
		this.smtpServerLabel.Text = "SMTP Server";
		// 
		// portLabel
		// 
		this.portLabel.AutoSize = true;
		this.portLabel.Location = new System.Drawing.Point(225, 526);
		this.portLabel.Name = "portLabel";
		this.portLabel.Size = new System.Drawing.Size(29, 13);
		this.portLabel.TabIndex = 18;
		this.portLabel.Text = "Port";
		// 
		// mailNotifierLabel
		// 
		this.mailNotifierLabel.AutoSize = true;
		this.mailNotifierLabel.Location = new System.Drawing.Point(9, 498);
		this.mailNotifierLabel.Name = "mailNotifierLabel";
		this.mailNotifierLabel.Size = new System.Drawing.Size(78, 13);
		this.mailNotifierLabel.TabIndex = 0;
		this.mailNotifierLabel.Text = "MAIL NOTIFIER";
		// 
		// titleLabel
		// 
		this.titleLabel.Location = new System.Drawing.Point(53, 9);
		this.titleLabel.Name = "titleLabel";
		this.titleLabel.Size = new System.Drawing.Size(246, 42);
		this.titleLabel.TabIndex = 0;
		this.titleLabel.Tag = "";
		this.titleLabel.Text = "";
		this.titleLabel.Click += new System.EventHandler(this.titleLabel_Click);
		// 
		// logoPictureBox
		// 
		this.logoPictureBox.BackColor = System.Drawing.SystemColors.Control;
		this.logoPictureBox.Location = new System.Drawing.Point(12, 9);
		this.logoPictureBox.Name = "logoPictureBox";
		this.logoPictureBox.Size = new System.Drawing.Size(32, 32);
		this.logoPictureBox.TabIndex = 31;
		this.logoPictureBox.TabStop = false;
		this.logoPictureBox.Click += new System.EventHandler(this.logoPictureBox_Click);
		// 
		// sendTestButton
		// 
		this.sendTestButton.Location = new System.Drawing.Point(226, 545);
		this.sendTestButton.Name = "sendTestButton";
		this.sendTestButton.Size = new System.Drawing.Size(75, 23);
		this.sendTestButton.TabIndex = 22;
		this.sendTestButton.Text = "Send Test";
		this.sendTestButton.UseVisualStyleBackColor = true;
		this.sendTestButton.Click += new System.EventHandler(this.sendTestButton_Click);
		// 
		// exportButton
		// 
		this.exportButton.Location = new System.Drawing.Point(226, 157);
		this.exportButton.Name = "exportButton";
		this.exportButton.Size = new System.Drawing.Size(75, 23);
		this.exportButton.TabIndex = 5;
		this.exportButton.Text = "Export...";
		this.exportButton.UseVisualStyleBackColor = true;
		this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
		// 
		// importButton
		// 
		this.importButton.Location = new System.Drawing.Point(226, 128);
		this.importButton.Name = "importButton";
		this.importButton.Size = new System.Drawing.Size(75, 23);
		this.importButton.TabIndex = 4;
		this.importButton.Text = "Import...";
		this.importButton.UseVisualStyleBackColor = true;
		this.importButton.Click += new System.EventHandler((s, e) => ImportDomains());
		// 
		// addButton
		// 
		this.addButton.Location = new System.Drawing.Point(226, 99);
		this.addButton.Name = "addButton";
		this.addButton.Size = new System.Drawing.Size(75, 23);
		this.addButton.TabIndex = 3;
		this.addButton.Text = "Add";
		this.addButton.UseVisualStyleBackColor = true;
		this.addButton.Click += new System.EventHandler(delegate(Object o , EventArgs e)
		{
			// The trial allows a new row only while there are fewer than 10; otherwise the limit
			// message is shown.
			if(AppStartup.IsFullVersion || (domainListView.Items.Count < 10))
				try
				{
					domainListView.LabelEdit = true;
					// The new row starts with empty text and a placeholder second subitem, then
					// opens label editing so the user types the domain name straight away.
					domainListView.Items.Add(String.Empty);
					if(domainListView.Items[domainListView.Items.Count - 1].SubItems.Count < 2)
						domainListView.Items[domainListView.Items.Count - 1].SubItems.Add(String.Empty);
					domainListView.Items[domainListView.Items.Count - 1].SubItems[1].Text = "Number of domain controllers not checked";
					domainListView.Items[domainListView.Items.Count - 1].BeginEdit();
				}
				catch(Exception ex)
				{
					Trace.TraceError("Error adding domain item: " + ex.Message + ex.StackTrace);
				}
			else
			System.Windows.Forms.MessageBox.Show(this ,
				Resources2.GetResourceText049(),Resources2.GetResourceText079(),
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		});
		// 
		// domainListView
		// 
		this.domainListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.domainColumn});
		this.domainListView.FullRowSelect = true;
		this.domainListView.GridLines = true;
		this.domainListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.domainListView.HideSelection = false;
		this.domainListView.LabelEdit = true;
		this.domainListView.Location = new System.Drawing.Point(12, 99);
		this.domainListView.MultiSelect = false;
		this.domainListView.Name = "domainListView";
		// Owner drawing is switched on only so DrawItem can record row geometry; both draw
		// handlers set DrawDefault, so painting stays standard.
		this.domainListView.OwnerDraw = true;
		this.domainListView.ShowGroups = false;
		this.domainListView.Size = new System.Drawing.Size(206, 165);
		this.domainListView.TabIndex = 2;
		this.domainListView.UseCompatibleStateImageBehavior = false;
		this.domainListView.View = System.Windows.Forms.View.Details;
		this.domainListView.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler (domainListView_DrawColumnHeader);
		this.domainListView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(delegate(Object o,System.Windows.Forms.DrawListViewItemEventArgs e)
		{
			e.DrawDefault = true;	
			// Example: a row at Left 0, Width 200, with the first column 183 wide, is stored as a
			// rectangle starting at x 183 and 17 wide.
			itemBounds[e.ItemIndex] = new Rectangle(e.Bounds.Left + domainListView.Columns[0].Width ,e.Bounds.Top,e.Bounds.Width-domainListView.Columns[0].Width,e.Bounds.Height);
		});
		this.domainListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler (domainListView_AfterLabelEdit);
		this.domainListView.SelectedIndexChanged += new System.EventHandler (domainListView_SelectedIndexChanged);
		// Delete removes the selected row and selects the row above it, or the first row. Example:
		// deleting index 3 selects index 2; deleting index 0 selects the row that moves up into
		// index 0.
		this.domainListView.KeyDown += new KeyEventHandler(delegate(Object o , KeyEventArgs e)
		{
			if(domainListView.SelectedItems.Count > 0 && e.KeyCode == Keys.Delete)
			{
				int nRow= Math.Max (domainListView.SelectedItems[0].Index -1 , 0);
				foreach (System.Windows.Forms.ListViewItem item in domainListView.SelectedItems)
				{
					domainListView.Items.Remove (item);
				}
				if(domainListView.Items.Count > 0)
				{
					domainListView.Items[nRow].Selected = true;
					domainListView.FocusedItem = domainListView.Items[nRow];
				}

			}
		});
		// 
		// domainColumn
		// 
		this.domainColumn.Text = "Windows Domain";
		this.domainColumn.Width = 183;
		// 
		// domainsLabel
		// 
		this.domainsLabel.AutoSize = true;
		this.domainsLabel.Location = new System.Drawing.Point(9, 83);
		this.domainsLabel.Name = "domainsLabel";
		this.domainsLabel.Size = new System.Drawing.Size(65, 13);
		this.domainsLabel.TabIndex = 0;
		this.domainsLabel.Text = "NSM Account";
		// 
		// actionsLabel
		// 
		this.actionsLabel.AutoSize = true;
		this.actionsLabel.Location = new System.Drawing.Point(9, 370);
		this.actionsLabel.Name = "actionsLabel";
		this.actionsLabel.Size = new System.Drawing.Size(195, 13);
		this.actionsLabel.TabIndex = 0;
		this.actionsLabel.Text = "When problem is identified please take action:";
		// 
		// startServiceCheckBox
		// 
		this.startServiceCheckBox.AutoSize = true;
		this.startServiceCheckBox.Location = new System.Drawing.Point(12, 421);
		this.startServiceCheckBox.Name = "startServiceCheckBox";
		this.startServiceCheckBox.Size = new System.Drawing.Size(103, 17);
		this.startServiceCheckBox.TabIndex = 13;
		this.startServiceCheckBox.Text = "Start the service";
		this.startServiceCheckBox.UseVisualStyleBackColor = true;
		// In the full version, start-service and reboot disable each other. In the trial, checking
		// either shows the full-version message and reverts every full-version option.
		this.startServiceCheckBox.CheckedChanged += new System.EventHandler((s, e) => { if (suppressEvents) return;
					if (AppStartup.IsFullVersion) { rebootCheckBox.Enabled = !startServiceCheckBox.Checked; } 
					else { suppressEvents = true;
                      string msg = Resources2.GetResourceText044();
                      System.Windows.Forms.MessageBox.Show (msg, Resources2.GetResourceText079(),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation); DisableFullVersionOptions(); } });
		// 
		// rebootCheckBox
		// 
		this.rebootCheckBox.AutoSize = true;
		this.rebootCheckBox.Location = new System.Drawing.Point(12, 443);
		this.rebootCheckBox.Name = "rebootCheckBox";
		this.rebootCheckBox.Size = new System.Drawing.Size(129, 17);
		this.rebootCheckBox.TabIndex = 14;
		this.rebootCheckBox.Text = "Reboot the computer";
		this.rebootCheckBox.UseVisualStyleBackColor = true;
		this.rebootCheckBox.CheckedChanged += new System.EventHandler((s, e) =>  { if (suppressEvents) return;
					if (AppStartup.IsFullVersion) { startServiceCheckBox.Enabled = !rebootCheckBox.Checked; }
					else
					{
						suppressEvents = true;
                      string msg = Resources2.GetResourceText044();
                      System.Windows.Forms.MessageBox.Show (msg, Resources2.GetResourceText079(),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						DisableFullVersionOptions();
					} 
					});
		// 
		// sendMailCheckBox
		// 
		this.sendMailCheckBox.AutoSize = true;
		this.sendMailCheckBox.Location = new System.Drawing.Point(12, 398);
		this.sendMailCheckBox.Name = "sendMailCheckBox";
		this.sendMailCheckBox.Size = new System.Drawing.Size(107, 17);
		this.sendMailCheckBox.TabIndex = 15;
		this.sendMailCheckBox.Text = "Send e-mail to:";
		this.sendMailCheckBox.UseVisualStyleBackColor = true;
		// Only follows this checkbox; SetControlsEnabled also takes the schedule checkbox into
		// account when it sets the recipients box.
		this.sendMailCheckBox.CheckedChanged += new System.EventHandler((s, e) => { recipientsTextBox.Enabled = sendMailCheckBox.Checked; });
		// 
		// recipientsTextBox
		// 
		this.recipientsTextBox.Location = new System.Drawing.Point(143, 396);
		this.recipientsTextBox.Name = "recipientsTextBox";
		this.recipientsTextBox.Size = new System.Drawing.Size(158, 20);
		this.recipientsTextBox.TabIndex = 16;
		// 
		// supportLinkLabel
		// 
		this.supportLinkLabel.AutoSize = true;
		this.supportLinkLabel.Location = new System.Drawing.Point(115, 624);
		this.supportLinkLabel.Name = "supportLinkLabel";
		this.supportLinkLabel.Size = new System.Drawing.Size(90, 13);
		this.supportLinkLabel.TabIndex = 32;
		this.supportLinkLabel.TabStop = true;
		this.supportLinkLabel.Text = "Customer Support";
		// Starts the default mail handler through a mailto URI; any exception from Process.Start
		// is swallowed.
		this.supportLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler (delegate(Object o, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start("mailto:support@vendor.example");
			}
			catch (Exception)
			{
			}
		});
		// 
		// versionLabel
		// 
		this.versionLabel.AutoSize = true;
		this.versionLabel.Location = new System.Drawing.Point(9, 640);
		this.versionLabel.Name = "versionLabel";
		this.versionLabel.Size = new System.Drawing.Size(188, 13);
		this.versionLabel.TabIndex = 33;
		this.versionLabel.Text = "version 6.4 for corp.example domain";
		// 
		// excludeServicesCheckBox
		// 
		this.excludeServicesCheckBox.AutoSize = true;
		this.excludeServicesCheckBox.Location = new System.Drawing.Point(12, 337);
		this.excludeServicesCheckBox.Name = "excludeServicesCheckBox";
		this.excludeServicesCheckBox.Size = new System.Drawing.Size(146, 17);
		this.excludeServicesCheckBox.TabIndex = 9;
		this.excludeServicesCheckBox.Text = "Exclude services from list";
		this.excludeServicesCheckBox.UseVisualStyleBackColor = true;
    	// Full version: the exclude Modify button follows the checkbox. Trial: warn and revert,
    	// like the other full-version options.
    	this.excludeServicesCheckBox.CheckedChanged += new System.EventHandler(delegate(Object o, EventArgs e)
		{
			if (suppressEvents) return;
			if (AppStartup.IsFullVersion) excludeModifyButton.Enabled = excludeServicesCheckBox.Checked;
			else 
			{
				suppressEvents = true;
				string msg = Resources2.GetResourceText044();
				System.Windows.Forms.MessageBox.Show (msg, Resources2.GetResourceText079(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				DisableFullVersionOptions();
			}
		});
		// 
		// excludeModifyButton
		// 
		this.excludeModifyButton.Enabled = false;
		this.excludeModifyButton.Location = new System.Drawing.Point(226, 333);
		this.excludeModifyButton.Name = "excludeModifyButton";
		this.excludeModifyButton.Size = new System.Drawing.Size(75, 23);
		this.excludeModifyButton.TabIndex = 10;
		this.excludeModifyButton.Text = "Modify...";
		this.excludeModifyButton.UseVisualStyleBackColor = true;
		this.excludeModifyButton.Click += new System.EventHandler(excludeModifyButton_Click);
		// 
		// includeModifyButton
		// 
		this.includeModifyButton.Enabled = false;
		this.includeModifyButton.Location = new System.Drawing.Point(226, 304);
		this.includeModifyButton.Name = "includeModifyButton";
		this.includeModifyButton.Size = new System.Drawing.Size(75, 23);
		this.includeModifyButton.TabIndex = 8;
		this.includeModifyButton.Text = "Modify...";
		this.includeModifyButton.UseVisualStyleBackColor = true;
		this.includeModifyButton.Click += new System.EventHandler(includeModifyButton_Click);
		// 
		// programModifyButton
		// 
		this.programModifyButton.Enabled = false;
		this.programModifyButton.Location = new System.Drawing.Point(226, 463);
		this.programModifyButton.Name = "programModifyButton";
		this.programModifyButton.Size = new System.Drawing.Size(75, 23);
		this.programModifyButton.TabIndex = 12;
		this.programModifyButton.Text = "Modify...";
		this.programModifyButton.UseVisualStyleBackColor = true;
		// Edits the program path and parameters stored on AppStartup.TaskInfo. If both are left
		// empty, run-program is unchecked, on OK from the dialog or when nothing was stored and
		// the dialog is cancelled.
		this.programModifyButton.Click+= new System.EventHandler(delegate(Object o , EventArgs e)
		{
			TextEditDialog dialog = new TextEditDialog (AppStartup.TaskInfo.strUserProgram,AppStartup.TaskInfo.strUserParameters);
			if (dialog.ShowDialog (this) == System.Windows.Forms.DialogResult.OK)
			{
				if (string.IsNullOrEmpty(dialog.GetSourcePath ()) && string.IsNullOrEmpty(dialog.GetSourceText ()))
					runProgramCheckBox.Checked = false;
				AppStartup.TaskInfo.strUserProgram = dialog.GetSourcePath ();
				AppStartup.TaskInfo.strUserParameters = dialog.GetSourceText ();
			}
			else
			{
				if (string.IsNullOrEmpty(AppStartup.TaskInfo.strUserProgram) && string.IsNullOrEmpty(AppStartup.TaskInfo.strUserParameters) )
					runProgramCheckBox.Checked = false;

			}
		});
		// 
		// runProgramCheckBox
		// 
		this.runProgramCheckBox.AutoSize = true;
		this.runProgramCheckBox.Location = new System.Drawing.Point(12, 466);
		this.runProgramCheckBox.Name = "runProgramCheckBox";
		this.runProgramCheckBox.Size = new System.Drawing.Size(124, 17);
		this.runProgramCheckBox.TabIndex = 11;
		this.runProgramCheckBox.Text = "Run user program";
		this.runProgramCheckBox.UseVisualStyleBackColor = true;
		// Full version: the program Modify button follows the checkbox. Trial: warn and revert.
		this.runProgramCheckBox.CheckedChanged += new System.EventHandler(delegate(Object o, EventArgs e) 
		{ 
			if (suppressEvents) return;
			if (AppStartup.IsFullVersion)
				programModifyButton.Enabled = runProgramCheckBox.Checked;
			else 
			{
				suppressEvents = true;
                string msg = Resources2.GetResourceText044();
                System.Windows.Forms.MessageBox.Show (msg, Resources2.GetResourceText079(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				DisableFullVersionOptions();
			}
		});
		// 
		// assistanceLabel
		// 
		this.assistanceLabel.AutoSize = true;
		this.assistanceLabel.Location = new System.Drawing.Point(9, 608);
		this.assistanceLabel.Name = "assistanceLabel";
		this.assistanceLabel.Size = new System.Drawing.Size(177, 13);
		this.assistanceLabel.TabIndex = 30;
		this.assistanceLabel.Text = "For technical assistance contact your";
		// 
		// partnerLinkLabel
		// 
		this.partnerLinkLabel.AutoSize = true;
		this.partnerLinkLabel.Location = new System.Drawing.Point(185, 608);
		this.partnerLinkLabel.Name = "partnerLinkLabel";
		this.partnerLinkLabel.Size = new System.Drawing.Size(86, 13);
		this.partnerLinkLabel.TabIndex = 31;
		this.partnerLinkLabel.TabStop = true;
		this.partnerLinkLabel.Text = "Vendor partner.";
		// Marks the link visited and starts the target from a resource string; failures are
		// ignored.
		this.partnerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(delegate(Object o , LinkLabelLinkClickedEventArgs e)
		{
			partnerLinkLabel.LinkVisited = true;
			try 
			{
				Process.Start(Resources2.GetResourceText086());
			}
			catch (Exception)
			{
			}
		});
		// 
		// autoServicesCheckBox
		// 
		this.autoServicesCheckBox.AutoSize = true;
		this.autoServicesCheckBox.Location = new System.Drawing.Point(12, 279);
		this.autoServicesCheckBox.Name = "autoServicesCheckBox";
		this.autoServicesCheckBox.Size = new System.Drawing.Size(190, 17);
		this.autoServicesCheckBox.TabIndex = 6;
		this.autoServicesCheckBox.Text = "Check Windows Automatic Services";
		this.autoServicesCheckBox.UseVisualStyleBackColor = true;
		// 
		// serviceInfoLabel
		// 
		this.serviceInfoLabel.AutoSize = true;
		this.serviceInfoLabel.Location = new System.Drawing.Point(9, 624);
		this.serviceInfoLabel.Name = "serviceInfoLabel";
		this.serviceInfoLabel.Size = new System.Drawing.Size(108, 13);
		this.serviceInfoLabel.TabIndex = 34;
		this.serviceInfoLabel.Text = "Service info is from  ";
		// 
		// includeServicesCheckBox
		// 
		this.includeServicesCheckBox.AutoSize = true;
		this.includeServicesCheckBox.Location = new System.Drawing.Point(12, 308);
		this.includeServicesCheckBox.Name = "includeServicesCheckBox";
		this.includeServicesCheckBox.Size = new System.Drawing.Size(151, 17);
		this.includeServicesCheckBox.TabIndex = 7;
		this.includeServicesCheckBox.Text = "Include only services in list";
		this.includeServicesCheckBox.UseVisualStyleBackColor = true;
    	this.includeServicesCheckBox.CheckedChanged += new System.EventHandler(this.includeServicesCheckBox_CheckedChanged);
		// 
		// actionsLine
		// 
		this.actionsLine.Location = new System.Drawing.Point(203, 378);
		this.actionsLine.Margin = new System.Windows.Forms.Padding(0);
		this.actionsLine.Name = "actionsLine";
		this.actionsLine.Size = new System.Drawing.Size(77, 2);
		this.actionsLine.TabIndex = 0;
		// 
		// mailLine
		// 
		this.mailLine.Location = new System.Drawing.Point(88, 505);
		this.mailLine.Margin = new System.Windows.Forms.Padding(0);
		this.mailLine.Name = "mailLine";
		this.mailLine.Size = new System.Drawing.Size(191, 2);
		this.mailLine.TabIndex = 0;
		// 
		// portTextBox
		// 
		this.portTextBox.Location = new System.Drawing.Point(258, 523);
		// The bounds are handed to NumericTextBox; the test-send path applies its own 1–65535
		// check to the port.
		this.portTextBox.SetMaximum(66000);
		this.portTextBox.SetMinimum(0);
		this.portTextBox.Name = "portTextBox";
		this.portTextBox.Size = new System.Drawing.Size(43, 20);
		this.portTextBox.TabIndex = 19;
		this.portTextBox.Text = "25";
		this.portTextBox.TextChanged += new System.EventHandler(portTextBox_TextChanged);
		// Blocks any typed character that is neither a digit nor a control character, so Backspace
		// and clipboard shortcuts still work.
		this.portTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(delegate(Object o, KeyPressEventArgs e) 
		{
			if (!char.IsDigit (e.KeyChar) &&	!char.IsControl (e.KeyChar))
				e.Handled = true;
		});
		// 
		// SchedulerSettingsForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(311, 656);
		this.Controls.Add(this.portTextBox);
		this.Controls.Add(this.serviceInfoLabel);
		this.Controls.Add(this.autoServicesCheckBox);
		this.Controls.Add(this.programModifyButton);
		this.Controls.Add(this.runProgramCheckBox);
		this.Controls.Add(this.includeModifyButton);
		this.Controls.Add(this.excludeModifyButton);
		this.Controls.Add(this.includeServicesCheckBox);
		this.Controls.Add(this.excludeServicesCheckBox);
		this.Controls.Add(this.assistanceLabel);
		this.Controls.Add(this.partnerLinkLabel);
		this.Controls.Add(this.actionsLine);
		this.Controls.Add(this.supportLinkLabel);
		this.Controls.Add(this.versionLabel);
		this.Controls.Add(this.recipientsTextBox);
		this.Controls.Add(this.sendMailCheckBox);
		this.Controls.Add(this.rebootCheckBox);
		this.Controls.Add(this.startServiceCheckBox);
		this.Controls.Add(this.actionsLabel);
		this.Controls.Add(this.mailLine);
		this.Controls.Add(this.domainsLabel);
		this.Controls.Add(this.domainListView);
		this.Controls.Add(this.importButton);
		this.Controls.Add(this.addButton);
		this.Controls.Add(this.exportButton);
		this.Controls.Add(this.sendTestButton);
		this.Controls.Add(this.logoPictureBox);
		this.Controls.Add(this.titleLabel);
		this.Controls.Add(this.scheduleCheckBox);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.mailNotifierLabel);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.smtpUserTextBox);
		this.Controls.Add(this.portLabel);
		this.Controls.Add(this.smtpServerLabel);
		this.Controls.Add(this.smtpUserLabel);
		this.Controls.Add(this.smtpServerTextBox);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.Name = "SchedulerSettingsForm";
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Tag = "Service Monitoring";
		this.Text = "Service Configuration";
		this.Load += new System.EventHandler(this.SchedulerSettingsForm_Load);
		// Brings the dialog to the foreground once it first appears.
		this.Shown += new System.EventHandler(delegate(Object o, EventArgs e)
		{
			Activate();
		});
		((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	
	/// <summary>
	/// Hides the editor and copies whatever it holds into the second subitem of the edited row.
	/// </summary>
	private void cellEditor_LostFocus(Object o, EventArgs e)
	{
		cellEditor.Hide();
		this.domainListView.Items[editedIndex].SubItems[1].Text = (cellEditor.Text);
	
	}
	
	
	/// <summary>
	/// Sets every top-level control to the given state, then adjusts the dependent ones. Each
	/// Modify button also needs its checkbox on, start-service and reboot are each disabled while
	/// the other is checked, and the recipients box needs mail on.
	/// </summary>
	protected void SetControlsEnabled(bool enabled)
	{
		foreach(Control child in this.Controls)
			child.Enabled  = enabled ;
		
		excludeModifyButton.Enabled = enabled && excludeServicesCheckBox.Checked;
		includeModifyButton.Enabled = enabled && includeServicesCheckBox.Checked;
		programModifyButton.Enabled = enabled && runProgramCheckBox.Checked;
		startServiceCheckBox.Enabled =  (enabled  && !rebootCheckBox.Checked);
		rebootCheckBox.Enabled =  (enabled  && !startServiceCheckBox.Checked);
		
		// These stay usable even when scheduling is off, so the user can turn scheduling back on,
		// confirm, cancel or use the links.
		scheduleCheckBox.Enabled = true ;
		titleLabel.Enabled = true;
		logoPictureBox.Enabled = true;
		okButton.Enabled = true;
		cancelButton.Enabled = true;
		versionLabel.Enabled = true;
		supportLinkLabel.Enabled = true;
		assistanceLabel.Enabled = true;
		partnerLinkLabel.Enabled = true;
		recipientsTextBox.Enabled = enabled && sendMailCheckBox.Checked;

	}

	void cancelButton_Click(object sender, EventArgs e) 
	{
		Trace.TraceInformation("Cancel Servicae Configurations");
		Close ();
	}


	/// <summary>
	/// Splits on any single character of AddressSeparator and drops empty pieces, so repeated or
	/// trailing separators add no blank addresses.
	/// </summary>
	private static ArrayList SplitCellData (string text)
	{
		string[] d = text.Split (SchedulerSettingsForm.AddressSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		ArrayList lstCells = new ArrayList (d);
		return lstCells ;
	}
	

	/// <summary>
	/// Validates, saves and registers the task, optionally sends a summary mail, then closes;
	/// returns early with the form open if a step fails.
	/// </summary>
	void okButton_Click(object sender, EventArgs e) 
	{
	
		// verify is always evaluated first, so its messages and checkbox changes happen either
		// way, but a failed check only blocks saving when scheduling is on.
		if (!verify() && scheduleCheckBox.Checked)
			return;

		if (!saveSettings())
			return;

		if (sendMailCheckBox.Checked)
		{
			// The summary mail goes out only after the task was saved, and uses the just-updated
			// taskInfo.
			AlertMailer mailer = new AlertMailer(taskInfo, Resources2.GetResourceText061());
			mailer.SendSummaryMail(taskInfo);
		}
		Close();

	}
	
	/// <summary>
	/// Copies the controls into taskInfo, then returns the result of saveScheduledTask. False means
	/// the user cancelled the credential prompt.
	/// </summary>
	bool saveSettings()
	{
			taskInfo.bTaskScheduled = scheduleCheckBox.Checked ;
			taskInfo.ServerList.Clear();
			foreach (System.Windows.Forms.ListViewItem item in this.domainListView.Items)
			{
				// Names are trimmed; empty names and names already added are skipped.
				string s = item.Text .Trim () ;
				if (!string.IsNullOrEmpty(s) && !taskInfo.ServerList.Contains (s))
					taskInfo.ServerList.Add (s);
			}
			taskInfo.bCheckAutoSrervices = autoServicesCheckBox.Checked ;

			taskInfo.lstAdminAddrs = SplitCellData (recipientsTextBox.Text);
			taskInfo.strSmtpServer = smtpServerTextBox.Text;
			
 			taskInfo.nSmtpPort = int.Parse (portTextBox.Text);
			taskInfo.strSmtpUser = smtpUserTextBox.Text ;
			taskInfo.bSendReport = sendMailCheckBox.Checked  ;
			
			taskInfo.bUseOmitServices = excludeServicesCheckBox.Checked;
			taskInfo.bUseIncludeServices = includeServicesCheckBox.Checked;
			taskInfo.bUserProgram = runProgramCheckBox.Checked;
                       
			// The trial never stores the reboot or start-service actions, whatever the checkboxes
			// show.
			taskInfo.bRebootComp = rebootCheckBox.Checked && AppStartup.IsFullVersion;
			taskInfo.bStartService = startServiceCheckBox.Checked && AppStartup.IsFullVersion;

			return saveScheduledTask();
    }
	
	/// <summary>
	/// Repeats the credential prompt until either the task is registered (true) or the prompt is
	/// cancelled (false). A registration failure shows the error and prompts again.
	/// </summary>
	bool saveScheduledTask()
	{
		CredentialForm c = new CredentialForm (Resources2.GetResourceText006(), Resources2.GetResourceText047());
		
		while (true)
		{
			DialogResult r = c.ShowDialog(this);
			if (r == System.Windows.Forms.DialogResult.OK)
			{
				string error = string.Empty;
				// Saves the global configuration and stores empty lists of unreachable computers
				// and stopped services before registering the task.
				AppStartup.SaveAllConfig ();
				AppStartup.SaveUnreachableComputers (new List<NameValuePair>());
				AppStartup.SaveStoppedServices (new Dictionary<string, EntryCollection>());
				// Lowercases the server names in taskInfo itself, before SaveProfile serializes
				// it, so the profile and the object both hold lowercase names.
				for (int i = 0; i < this.taskInfo.ServerList.Count; ++i)
					this.taskInfo.ServerList[i] = this.taskInfo.ServerList[i].ToLower ();

				// The profile built from taskInfo and the typed credentials go to the scheduler
				// along with the current time and two fixed numbers. Error is filled through ref
				// and may be non-empty even when the call succeeds.
				bool ok = CScheduledTaskMaster.SetScheduledTaskInfo (ProfileArguments.SaveProfile(taskInfo),  taskInfo.bTaskScheduled, c.ctrlUserName.Text, c.ctrlPasswd.Text,
				                                         DateTime.Now , 10 ,1430,ref error);
				if (ok)
				{
					string msg = string.Empty;

					// Success with a warning: only the warning is shown, the form stays visible,
					// and true is still returned.
					if ((error.Length > 0 ) && taskInfo.bTaskScheduled)
					{
						string s = string.Format (Resources2.GetResourceText115(),error);
						MessageBox.Show(s,Resources2.GetResourceText116(),
						                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						msg = s;
					}
					else
					{
						// Hidden before the confirmation box so only the message remains on
						// screen; okButton_Click closes the form afterwards.
						this.Visible = false;
						
						// The confirmation text depends on whether the task is scheduled and, if
						// so, whether mail is on.
						if (taskInfo.bTaskScheduled)
						{
							if (!sendMailCheckBox.Checked)
								msg = Resources2.GetResourceText097();
							else
								msg = Resources2.GetResourceText096();
						}
						else
							msg = Resources2.GetResourceText095();
						
						MessageBox.Show(msg,Resources2.GetResourceText079(),
						                MessageBoxButtons.OK, MessageBoxIcon.Information);
						
					}
					
					Trace.TraceInformation (msg);
				}
				else
				{
					// Failure: log, show the formatted error, then loop back to the credential
					// prompt.
					string s = string.Format (Resources2.GetResourceText037(),error);
					Trace.TraceError  (s);
					this.showMessage (s);
					continue;
				}

				return true;
			}
			else
			{
    			return false;
			}
		}
    }

	/// <summary>
	/// Runs the checks in order and stops at the first failure, showing a message and usually
	/// focusing the offending control. Order: at least one domain; mail fields when mail is on; at
	/// least one action; a program when run-program is on; a service source; the trial's domain
	/// limit.
	/// </summary>
	bool verify ()
	{
		if(domainListView.Items.Count == 0 )
		{
			this.showMessage(Resources2.GetResourceText017());
			domainListView.Focus ();
			return false;
			
		}
		if(sendMailCheckBox.Checked)
		{
			if(recipientsTextBox.Text.Length == 0)
			{
				this.showMessage(Resources2.GetResourceText022());
				recipientsTextBox.Focus ();
				return false ;
			}
			if(smtpUserTextBox.Text.Trim().Length == 0 )
			{
				this.showMessage(Resources2.GetResourceText007());
				smtpUserTextBox.Focus ();
				return false ;
			}
			
			// When both the server and the port are empty, focus ends on the port because it is
			// focused last.
			if ( smtpServerTextBox.Text.Length == 0  || portTextBox.Text.Length == 0)
			{
				this.showMessage(Resources2.GetResourceText020());
				if (smtpServerTextBox.Text.Length == 0)
					smtpServerTextBox.Focus ();
				if (portTextBox.Text.Length == 0)
					portTextBox.Focus ();

				return false;
			}
		}
		if( !rebootCheckBox.Checked && !sendMailCheckBox.Checked && ! startServiceCheckBox.Checked  && !runProgramCheckBox.Checked )
		{
			this.showMessage(Resources2.GetResourceText014());
			return false ;
		}
		
		// Reads the program path stored on taskInfo, not any control on this form.
		if( runProgramCheckBox.Checked && string.IsNullOrEmpty(taskInfo.strUserProgram))
		{
			this.showMessage(Resources2.GetResourceText027());
			return false;
		}

		// Side effect: a filter whose stored map is empty is unchecked here, which also raises
		// that checkbox's handler.
		if(AppStartup.IncludedServices.Count == 0)
			includeServicesCheckBox.Checked = false;
		if(AppStartup.ExcludedServices.Count == 0)
			excludeServicesCheckBox.Checked = false;

		// The check needs automatic services, or the include filter with a non-empty map.
		if(! (autoServicesCheckBox.Checked || ( includeServicesCheckBox.Checked && AppStartup.IncludedServices.Count != 0)) )
		{
			showMessage( Resources2.GetResourceText035());
			return false ;
		}

		// Catches trial lists that grew past 10 rows by a route other than the Add button's check.
		if (! AppStartup.IsFullVersion && domainListView.Items.Count > 10 )
		{
			this.showMessage(Resources2.GetResourceText039());
			return false;	
		}

		return true;
	}

	/// <summary>
	/// Modal error box owned by this form, titled with the common caption resource.
	/// </summary>
	void showMessage(string s) {
		MessageBox.Show(this, s, 
			Resources2.GetResourceText079(), 
			MessageBoxButtons.OK, 
			MessageBoxIcon.Hand
		);
	}



	/// <summary>
	/// Asks the scheduler to show its task pages and warns when that returns false.
	/// </summary>
	void ShowTaskPages(object sender, EventArgs e) 
	{
		bool b = CScheduledTaskMaster.ShowPages();
		if (!b)
		{
			DialogResult r = MessageBox.Show(Resources2.GetResourceText040(), Resources2.GetResourceText079(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}

	/// <summary>
	/// Sends a test message through VerifyMail after checking recipients, user, server and port,
	/// each with its own message box.
	/// </summary>
	void sendTestButton_Click(object sender, EventArgs e)
	{
		if (string.IsNullOrEmpty(recipientsTextBox.Text))
		{
			MessageBox.Show(Resources2.GetResourceText008());
			return;
		}

		string user = smtpUserTextBox.Text.Trim();
		// When the user name does not contain the looked-up separator, that separator and the
		// task's domain name are appended.
		if (!user.Contains(StringResources.Lookup(1478161985)))
			user = user + StringResources.Lookup(1478161985) + taskInfo.strDomainName;

		if (string.IsNullOrEmpty(smtpUserTextBox.Text.Trim()))
		{
			MessageBox.Show(Resources2.GetResourceText007());
			return;
		}

		string server = smtpServerTextBox.Text.Trim();
		if (string.IsNullOrEmpty(server))
		{
			MessageBox.Show(Resources2.GetResourceText009());
			return;
		}

		// The port is parsed only for the range check; VerifyMail receives the raw text.
		int port = 25;
		if (!int.TryParse(portTextBox.Text, out port))
		{
			MessageBox.Show(Resources2.GetResourceText056(), StringResources.Lookup(1478158663), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}

		if (port < 1 || port > 65535)
		{
			MessageBox.Show(Resources2.GetResourceText057(), StringResources.Lookup(1478158663), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}

		// Shows a wait cursor while the synchronous test send runs.
		Cursor.Current = Cursors.WaitCursor;
		VerifyMail.MailVerify(recipientsTextBox.Text, server, portTextBox.Text, user, "Service Configuration");
	}

	/// <summary>
	/// Lets the base class handle the message first, then shows About for system command 775.
	/// Exceptions are logged rather than propagated out of the message loop.
	/// </summary>
	protected override void WndProc(ref Message msg)
	{
		try
		{
			base.WndProc(ref msg);
			if (msg.Msg == WM_SYSCOMMAND && msg.WParam.ToInt32() == 775)
				About.Show();
		}
		catch (Exception ex)
		{
			Trace.TraceError(ex.ToString());
		}
	}


    void SchedulerSettingsForm_Load(object sender, EventArgs e) {
    }

	void logoPictureBox_Click(object sender, EventArgs e) {
	}

	void exportButton_Click(object sender, EventArgs e)
	{
		ExportDomains();
	}

	/// <summary>
	/// Collapses every run of the character c to a single c. Example with '\\': three backslashes
	/// become two after one Replace pass (the pairs don't overlap), then one on the next pass, and
	/// the loop returns.
	/// </summary>
	string FixFileName(string s,char c)
	{
		string str = s;
		while(true)
		{
			if (str.IndexOf (c.ToString() + c.ToString()) != -1)
			{
				str = str.Replace(c.ToString()+ c.ToString(),c.ToString());
				continue;
			}
			return str;
		}
	}
		
	/// <summary>
	/// Writes every row's first-column text to a chosen file. The loop body always ends in break,
	/// so the dialog is shown once.
	/// </summary>
	void ExportDomains()
	{
		System.Windows.Forms.FileDialog f = new System.Windows.Forms.SaveFileDialog();
		while (true)
		{
			f.Filter = StringResources.Lookup(1478161977);
			f.CheckFileExists = false;
			f.CheckPathExists = false;
			f.Title = Resources2.GetResourceText105();
			// Joining the folder and file name can double a backslash when the folder already ends
			// with one (such as a drive root); FixFileName removes the duplicate.
			f.FileName = FixFileName(domainFolder+"\\"+ domainFileName,'\\');
			if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The save dialog does not check paths, so a missing folder is created before
				// writing.
				if(!Directory.Exists (Path.GetDirectoryName (f.FileName)))
					Directory.CreateDirectory (Path.GetDirectoryName (f.FileName));
				// Overwrites the file in the system default ANSI encoding, the same encoding
				// ImportDomains reads with.
				using (StreamWriter s = new StreamWriter(f.FileName,false,System.Text.Encoding.Default))
				{
					for(int i = 0 ; i < domainListView.Items.Count ; ++i)
					{
						string str = domainListView.Items[i].Text ;
						s.WriteLine (str);
					}
					s.Flush();
					s.Close();
				}
			}
			break;
		}
	}
	/// <summary>
	/// Replaces the list with names read from a chosen file. Any exception while reading is logged
	/// and the import ends, keeping whatever rows were already added.
	/// </summary>
	void ImportDomains()
	{
		try 
		{
			System.Windows.Forms.FileDialog f  = new System.Windows.Forms.OpenFileDialog();
			while (true)
			{
				f.Filter = StringResources.Lookup(1478161977);
				f.FileName = FixFileName (domainFolder + "\\" + domainFileName,'\\');
				f.CheckFileExists = true;
				f.CheckPathExists = true;
				f.Title = Resources2.GetResourceText106();
				if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// Remembers the chosen file so the next import or export dialog starts there.
					domainFileName = Path.GetFileName(f.FileName);
					domainFolder = Path.GetDirectoryName (f.FileName);
					using (StreamReader s = new StreamReader (f.FileName,System.Text.Encoding.Default))
					{
						// The list is cleared only after the file has been opened successfully.
						domainListView.Items.Clear ();
						string str = null;
						while ((str = s.ReadLine( )) != null)
						{
							// In the trial, reading stops with a message once 10 rows exist.
							if (domainListView.Items.Count >= 10 && !AppStartup.IsFullVersion)
							{
								MessageBox.Show (this,Resources2.GetResourceText049(),
								                 Resources2.GetResourceText079(), MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}
							// Each name is trimmed and lowercased and used both as the item key
							// and as its text. Since the list was just cleared, ContainsKey sees
							// every row and drops repeated names.
							string c =str.Trim().ToLower();
							if (!string.IsNullOrEmpty(c) && ! domainListView.Items.ContainsKey(c))
								domainListView.Items.Add (c, c, -1);
				   	
						}
						s.Close ();
					}
				}
				
				break ;
			}
		}
		catch (Exception e) 
		{
			Trace.TraceInformation ("Can't Read from File due to : " + e.Message + e.StackTrace);
		}
	}
	
	/// <summary>
	/// Removes the first selected row and selects a neighbour. Example with 3 rows: removing index
	/// 2 selects the new last row at 1; removing index 0 selects index 0, the row that moved up.
	/// Removing the only row selects nothing.
	/// </summary>
	void RemoveSelectedDomain(object sender, EventArgs e)
	{
		try
		{
			while (true)
			{
				if (domainListView.SelectedItems.Count == 0)
					break;
				int i = domainListView.SelectedItems[0].Index;
				int c = -1;
				if (i != -1)
				{
					if (domainListView.Items.Count > 1)
					{
						int d;
						if (i == domainListView.Items.Count - 1)
						{
							d = domainListView.Items.Count - 2;
						}
						else
						{
							d = i;
						}
						c = d;
					}
					Trace.TraceInformation ("Removing selected item : " + domainListView.SelectedItems[0].Text );
					domainListView.SelectedItems[0].Remove ();
					domainListView.HideSelection = false;
					if (c > -1)
					{
						domainListView.Items[c].Selected = true;
					}
				}
				// Drops the cached bounds for the index that no longer exists after the removal.
				if (itemBounds.ContainsKey(domainListView.Items.Count))
   	   			itemBounds.Remove(domainListView.Items.Count);

				break;
			}
		}
		catch (Exception p) 
		{
			Trace.TraceError ("Error removing selected item: " + p.Message + p.StackTrace); 
		}
	}
	
	/// <summary>
	/// A non-empty label is only logged and takes effect by default. An empty or null label removes
	/// the row if it still has no text; otherwise the edit is cancelled so the old text stays.
	/// </summary>
	void domainListView_AfterLabelEdit (Object o , LabelEditEventArgs e)
	{
		try
		{
			if (!string.IsNullOrEmpty (e.Label))
			{
				Trace.TraceInformation ("User canceled renaming of item : " + e.Label );
			}
			else
			{
				if(this.domainListView.Items[e.Item].Text.Length == 0)
				{
					e.CancelEdit=true;
					this.domainListView.Items[e.Item].Remove();
					Trace.TraceInformation ("user deleted the item");
				}
      		else
				if(((ListView)o).Items[e.Item].Text.Length  >0)
					{
						e.CancelEdit = true;
					}
			}
		}
		catch(Exception p)
		{
			Trace.TraceError ("Error removing selected item: " + p.Message + p.StackTrace);
		}
		finally
		{
			// Restores the normal cursor however the handler ends.
			Cursor.Current = Cursors.Default;
		}
	}
	
	
	void domainListView_DrawColumnHeader (Object sender, DrawListViewColumnHeaderEventArgs e)
	{
		e.DrawDefault = true;
	}
	
	
	/// <summary>
	/// Drives every full-version option to one value: scheduling on AND full version. In the trial
	/// that value is always false, so all are unchecked and disabled. In the full version with
	/// scheduling on, all are checked and enabled.
	/// </summary>
	void DisableFullVersionOptions()
	{
		programModifyButton.Enabled = includeModifyButton.Enabled = excludeModifyButton.Enabled = scheduleCheckBox.Checked && AppStartup.IsFullVersion;
		runProgramCheckBox.Checked = includeServicesCheckBox.Checked = excludeServicesCheckBox.Checked = scheduleCheckBox.Checked && AppStartup.IsFullVersion;
		startServiceCheckBox.Checked = rebootCheckBox.Checked = scheduleCheckBox.Checked && AppStartup.IsFullVersion;
		runProgramCheckBox.Enabled = includeServicesCheckBox.Enabled = excludeServicesCheckBox.Enabled = startServiceCheckBox.Enabled = rebootCheckBox.Enabled = scheduleCheckBox.Checked && AppStartup.IsFullVersion;
	}



    /// <summary>
    /// Same trial warning and revert as the other handlers: it acts only when events are not
    /// suppressed and this is not the full version.
    /// </summary>
    void OnRunProgramChanged(Object o, EventArgs e)
	{
		if (! suppressEvents && ! AppStartup.IsFullVersion)
		{
			suppressEvents = true;
			string msg = Resources2.GetResourceText044();
			System.Windows.Forms.MessageBox.Show (msg, Resources2.GetResourceText079(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			DisableFullVersionOptions();
		}
	}

	/// <summary>
	/// Full version: the include Modify button follows the checkbox. Trial: warn, suppress further
	/// events and revert.
	/// </summary>
	void includeServicesCheckBox_CheckedChanged(Object o, EventArgs e)
	{
		if (suppressEvents)
			return;
		if (AppStartup.IsFullVersion)
             	includeModifyButton.Enabled = includeServicesCheckBox.Checked;
		else 
		{
			suppressEvents = true;
			string msg = Resources2.GetResourceText044();
			System.Windows.Forms.MessageBox.Show (msg, Resources2.GetResourceText079(),
			                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			DisableFullVersionOptions();
		}
	}

	/// <summary>
	/// Flattens the excluded-services map into "server\service" strings, offers them and the
	/// current domain names in a SelectionDialog, then rebuilds the map from that list on OK.
	/// </summary>
	void excludeModifyButton_Click(object o, EventArgs e)
	{
		ArrayList arrlist = new ArrayList () ;
		
		foreach(string c in AppStartup.ExcludedServices.Keys)
			foreach(string s in AppStartup.ExcludedServices[c])
				arrlist.Add(c + '\\' + s);
		
		List<string> ls = new List<string>(domainListView.Items.Count);
		foreach(System.Windows.Forms.ListViewItem item in this.domainListView.Items)
			ls.Add (item.Text );
		SelectionDialog res = new SelectionDialog (ls.ToArray(), arrlist,Resources2.GetResourceText085(),Resources2.GetResourceText084());
		
        // On cancel the map is left unchanged; the checkbox is cleared only if the dialog's result
        // is empty.
        if (res.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
        {
			if (res.result.Count == 0)
				excludeServicesCheckBox.Checked = false;
			return ;
		}
		else
		{
			if (res.result.Count == 0)
                excludeServicesCheckBox.Checked = false;
			AppStartup.ExcludedServices = ToServerServiceMap(arrlist);
		}
	}
		
	/// <summary>
	/// Groups "server\service" strings by the text before the first backslash, skipping empty
	/// entries and repeated services. Example: "srv1\a", "srv1\b\c" and "srv1\a" give srv1 → [a,
	/// b\c]. A string with no backslash becomes both the key and the value.
	/// </summary>
	Dictionary <string,List<string> > ToServerServiceMap(ArrayList s)
	{
		Dictionary <string, List <string> > serverSrvList = new Dictionary< string, List <string>>();
		foreach(string data in s)
		{
			if(string.IsNullOrEmpty(data))
				continue;

               string[] strlist = data.Split ('\\');
				
			string strServer = string.Empty;
			string strSrv = string.Empty;
			
            strServer = strlist[0]; 
		    strSrv = data.Substring(data.IndexOf('\\') + 1); 
			if(serverSrvList.ContainsKey(strServer))
			{
				if(!serverSrvList[strServer].Contains(strSrv))
					serverSrvList[strServer].Add (strSrv);
			}
			else
			{
				serverSrvList.Add (strServer, new List<string>());
				serverSrvList[strServer].Add (strSrv);
			}

		}
		return serverSrvList ;
	}
	
	/// <summary>
	/// Same flow as the exclude button, applied to the included-services map and the include
	/// checkbox.
	/// </summary>
	void includeModifyButton_Click(object o, EventArgs e)
	{
		ArrayList arrlist = new ArrayList () ;
		foreach(string c in AppStartup.IncludedServices.Keys)
			foreach(string s in AppStartup.IncludedServices[c])
				arrlist.Add(c + '\\' + s);

		List<string> ls = new List<string>(domainListView.Items.Count);
		foreach(System.Windows.Forms.ListViewItem item in this.domainListView.Items)
			ls.Add (item.Text );
		SelectionDialog res = new SelectionDialog (ls.ToArray(), arrlist,Resources2.GetResourceText046() ,Resources2.GetResourceText045());

        if (res.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
		{
			if (res.result.Count == 0 )
			includeServicesCheckBox.Checked = false;
			return;
		}
		else
		{
			if (res.result.Count == 0)
				includeServicesCheckBox.Checked = false;
			AppStartup.IncludedServices = ToServerServiceMap(arrlist);
		}
    }
		void domainListView_SelectedIndexChanged(Object o, EventArgs e)
	{}
	
	void titleLabel_Click(object sender, EventArgs e) 
	{}


	void smtpServerTextBox_TextChanged(object sender, EventArgs e) 
	{}

	void portTextBox_TextChanged(object sender, EventArgs e) 
	{}

}
