// Stand-in for the maker's NetWrixLib: small Windows Forms controls
// (HLine, an etched separator line, and CredentialForm, the run-as account dialog).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NetWrixLib
{
	public class HLine : Control
	{
		int rightIndent;

		public HLine()
		{
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.ResizeRedraw, true);
			TabStop = false;
			Size = new Size(100, 2);
		}

		public void SetRightIndent(int indent)
		{
			rightIndent = indent;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int right = Width - 1 - rightIndent;
			if (right < 0)
				return;
			using (Pen dark = new Pen(SystemColors.ControlDark))
				e.Graphics.DrawLine(dark, 0, 0, right, 0);
			using (Pen light = new Pen(SystemColors.ControlLightLight))
				e.Graphics.DrawLine(light, 0, 1, right, 1);
		}
	}

	public class CredentialForm : Form
	{
		public TextBox ctrlUserName;
		public TextBox ctrlPasswd;
		Label promptLabel;
		Button okButton;
		Button cancelButton;

		public CredentialForm(string title, string prompt)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(320, 150);

			promptLabel = new Label();
			promptLabel.Text = prompt;
			promptLabel.SetBounds(12, 9, 296, 34);

			Label userLabel = new Label();
			userLabel.Text = "User name:";
			userLabel.SetBounds(12, 50, 80, 20);
			ctrlUserName = new TextBox();
			ctrlUserName.SetBounds(96, 47, 212, 20);

			Label passwdLabel = new Label();
			passwdLabel.Text = "Password:";
			passwdLabel.SetBounds(12, 80, 80, 20);
			ctrlPasswd = new TextBox();
			ctrlPasswd.SetBounds(96, 77, 212, 20);
			ctrlPasswd.UseSystemPasswordChar = true;
			ctrlPasswd.PasswordChar = '*';

			okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(152, 115, 75, 23);
			cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(233, 115, 75, 23);

			Controls.AddRange(new Control[] { promptLabel, userLabel, ctrlUserName, passwdLabel, ctrlPasswd, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}
	}
}
