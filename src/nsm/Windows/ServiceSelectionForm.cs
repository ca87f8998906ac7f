using System;
using System.Management;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ServiceProcess;
using NetWrixLib;
public sealed class ServiceSelectionForm : System.Windows.Forms.Form
{
	#region private Variables
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.ComboBox cbTaskValue;
	private System.Windows.Forms.ComboBox cbStates;
	private System.Windows.Forms.Button btnLMTGetValue;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label lblLocalService;
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.ListView lbService = null;
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceSelectionForm));
		this.btnOK = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.label1 = new System.Windows.Forms.Label();
		this.cbTaskValue = new System.Windows.Forms.ComboBox();
		this.cbStates = new System.Windows.Forms.ComboBox();
		this.btnLMTGetValue = new System.Windows.Forms.Button();
		this.label3 = new System.Windows.Forms.Label();
		this.lblLocalService = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// btnOK
		// 
		this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnOK.Location = new System.Drawing.Point(183, 115);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(75, 23);
		this.btnOK.TabIndex = 5;
		this.btnOK.Text = "&OK";
		this.btnOK.UseVisualStyleBackColor = true;
		this.btnOK.Click += new System.EventHandler((object senderA, System.EventArgs eA) => {
			if (string.IsNullOrEmpty(cbTaskValue.Text) == false)
			{
				string strServiceName = this.cbStates.Text;
				string strServiceValue = this.cbStates.Text;
				if (strServiceValue == "LocalMachineState" || strServiceName == string.Empty)
				{
					strServiceValue = "LocalMachineState";
					strServiceName = StringResources.Lookup(1478157469);
				}
				string strFullValue = strServiceName + StringResources.Lookup(1478160017) + cbTaskValue.Text;
				bool bServiceExist = false;
				foreach(ListViewItem item in this.lbService.Items)
				{
					if(this.lbService.Items[strFullValue] != null)
					{
						bServiceExist = true;
						break;
					}
				}
				if(bServiceExist == false)
				{
					this.lbService.Items.Add(strFullValue, strServiceValue, -1);
					this.lbService.Items[strFullValue].SubItems.Add(cbTaskValue.Text);
				}
				else
				{
					MessageBox.Show(Resources2.GetResourceText102(), StringResources.Lookup(1478148273), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				this.Close();
			}
		});
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(264, 115);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(75, 23);
		this.btnCancel.TabIndex = 6;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(9, 29);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(72, 13);
		this.label1.TabIndex = 0;
		this.label1.Text = "State name:";
		this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
		// 
		// cbTaskValue
		// 
		this.cbTaskValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.cbTaskValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		this.cbTaskValue.FormattingEnabled = true;
		this.cbTaskValue.Location = new System.Drawing.Point(12, 88);
		this.cbTaskValue.Name = "cbTaskValue";
		this.cbTaskValue.Size = new System.Drawing.Size(327, 21);
		this.cbTaskValue.Sorted = true;
		this.cbTaskValue.TabIndex = 4;
		this.cbTaskValue.KeyPress += (object senderA, System.Windows.Forms.KeyPressEventArgs eA) => HandleAutoComplete(this.cbTaskValue, eA, false);
		// 
		// cbStates
		// 
		this.cbStates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.cbStates.FormattingEnabled = true;
		this.cbStates.Items.AddRange(new object[] {
            "LocalMachineState"});
		this.cbStates.Location = new System.Drawing.Point(12, 45);
		this.cbStates.Name = "cbStates";
		this.cbStates.Size = new System.Drawing.Size(239, 21);
		this.cbStates.Sorted = true;
		this.cbStates.TabIndex = 1;
		this.cbStates.SelectedIndexChanged += (object senderA, System.EventArgs eA) => {
			if ("LocalMachineState".Equals(this.cbStates.SelectedItem))
			{

				btnLMTGetValue.Enabled = false;

				ServiceController[] services = ServiceController.GetServices();
				this.cbTaskValue.Items.Clear();
				for (int i = 0; i < services.Length; ++i)
				{
					cbTaskValue.Items.Add(services[i].ServiceName);
				}
				if (cbTaskValue.Items.Count > 0)
					cbTaskValue.SelectedIndex = 0;
			}
		};
		this.cbStates.Validated += new System.EventHandler(this.cbStates_Validated);
		this.cbStates.TextChanged += new System.EventHandler(this.cbStates_TextChanged);
		// 
		// btnLMTGetValue
		// 
		this.btnLMTGetValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btnLMTGetValue.Location = new System.Drawing.Point(257, 43);
		this.btnLMTGetValue.Name = "btnLMTGetValue";
		this.btnLMTGetValue.Size = new System.Drawing.Size(82, 23);
		this.btnLMTGetValue.TabIndex = 2;
		this.btnLMTGetValue.Text = "Get State List";
		this.btnLMTGetValue.UseVisualStyleBackColor = true;
		this.btnLMTGetValue.Click += new System.EventHandler(this.btnLMTGetValue_Click);
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(9, 72);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(82, 13);
		this.label3.TabIndex = 3;
		this.label3.Text = "State\' service:";
		this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
		// 
		// lblLocalService
		// 
		this.lblLocalService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.lblLocalService.AutoSize = true;
		this.lblLocalService.Location = new System.Drawing.Point(9, 9);
		this.lblLocalService.Name = "lblLocalService";
		this.lblLocalService.Size = new System.Drawing.Size(96, 13);
		this.lblLocalService.TabIndex = 7;
		this.lblLocalService.Text = "Local state service:";
		this.lblLocalService.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// frmAddNewOnBreakState
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(351, 150);
		this.Controls.Add(this.lblLocalService);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.btnLMTGetValue);
		this.Controls.Add(this.cbStates);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.cbTaskValue);
		this.Controls.Add(this.btnOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmAddNewOnBreakState";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "New State:";
		this.Shown += (object senderA, System.EventArgs eA) => {
			this.cbStates.SelectedIndex = 0;
		};
		this.Validated += new System.EventHandler(this.cbStates_Validated);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion

	#region Constructors
	public ServiceSelectionForm(string[] arrStates, ListView lvLocalState, string prompt)
		: this(arrStates, lvLocalState, prompt, string.Empty, string.Empty, string.Empty)
	{
	}

	public ServiceSelectionForm(string[] arrStates, ListView lvLocalState, string prompt, string stateLabelText, string serviceLabelText, string title) 
	{
		InitializeComponent();
		lbService = lvLocalState;
		this.lblLocalService.Text = prompt;
		if (arrStates != null)
		{
			foreach (string state in arrStates)
			{
				cbStates.Items.Add(state);
			}
		}
		if (!string.IsNullOrEmpty(stateLabelText)) this.label1.Text = stateLabelText;
		if (!string.IsNullOrEmpty(serviceLabelText)) this.label3.Text = serviceLabelText;
		if (!string.IsNullOrEmpty(title)) this.Text = title;
	}
	#endregion

	#region Protected methods
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion

	#region Interface events methods
	private void btnCancel_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}
	#endregion

	private void btnLMTGetValue_Click(object sender, EventArgs e)
	{
		try
		{
			Cursor.Current = Cursors.WaitCursor;
			this.btnLMTGetValue.Enabled = false;
			ServiceController[] services;
			if (this.cbStates.Text.Equals("LocalMachineState", StringComparison.InvariantCultureIgnoreCase))
			{
				services = ServiceController.GetServices(@"localhost");
			}
			else
			{
				services = ServiceController.GetServices(this.cbStates.Text);
			}
			cbTaskValue.Items.Clear();
			for(int i = 0; i < services.Length; ++i)
			{
				cbTaskValue.Items.Add(services[i].ServiceName);
			}

			if (cbTaskValue.Items.Count > 0)
				cbTaskValue.SelectedIndex = 0;
			else
				cbTaskValue.Text = String.Empty;

		}
		catch (Exception x)
		{
			MessageBox.Show(this, x.Message, Resources2.GetResourceText041(), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}


		this.btnLMTGetValue.Enabled = true;
	}

	private void cbStates_TextChanged(object sender, EventArgs e)
	{
		cbTaskValue.Text = String.Empty;
		this.btnLMTGetValue.Enabled = true;
	}

	private void cbStates_Validated(object sender, EventArgs e)
	{
		if (!"LocalMachineState".Equals(this.cbStates.SelectedItem))
		{
			cbTaskValue.Items.Clear();
			cbTaskValue.Text = String.Empty;
		}
	}

	public void HandleAutoComplete(ComboBox comboBox, KeyPressEventArgs e, bool noRepeat)
	{
		string typed = String.Empty;

		if (e.KeyChar == (Char)8)
		{
			if (comboBox.SelectionStart > 1)
			{
				if (comboBox.SelectionLength == 0)
					typed = comboBox.Text.Substring(0, comboBox.Text.Length - 1);
				else
					typed = comboBox.Text.Substring(0, comboBox.SelectionStart - 1);
			}
			else
			{
				comboBox.Text = String.Empty;
				return;
			}
		}
		else
		{
			if (comboBox.SelectionLength == 0)
				typed = comboBox.Text + e.KeyChar;
			else
				typed = comboBox.Text.Substring(0, comboBox.SelectionStart) + e.KeyChar;
		}


		int index = comboBox.FindString(typed);

		if (index != -1)
		{
			comboBox.SelectedText = "";
			comboBox.SelectedIndex = index;
			comboBox.SelectionStart = typed.Length;
			comboBox.SelectionLength = comboBox.Text.Length;

			e.Handled = true;
		}
		else
		{
			e.Handled = noRepeat;
		}
	}
}
