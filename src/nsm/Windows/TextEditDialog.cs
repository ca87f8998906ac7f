using System.Drawing;
using System.Windows.Forms;

// Edits the user program that the check runs for each stopped service, and its parameters.
public sealed class TextEditDialog : Form
{
	private Label programLabel;
	private TextBox programTextBox;
	private Label parametersLabel;
	private TextBox parametersTextBox;
	private Button okButton;
	private Button cancelButton;

	public TextEditDialog(string program, string parameters)
	{
		InitializeComponent();
		programTextBox.Text = program;
		parametersTextBox.Text = parameters;
	}

	public string GetSourcePath()
	{
		return programTextBox.Text;
	}

	public string GetSourceText()
	{
		return parametersTextBox.Text;
	}

	private void InitializeComponent()
	{
		this.programLabel = new Label();
		this.programTextBox = new TextBox();
		this.parametersLabel = new Label();
		this.parametersTextBox = new TextBox();
		this.okButton = new Button();
		this.cancelButton = new Button();
		this.SuspendLayout();

		this.programLabel.AutoSize = true;
		this.programLabel.Location = new Point(9, 9);
		this.programLabel.Text = "Program:";

		this.programTextBox.Location = new Point(12, 25);
		this.programTextBox.Size = new Size(360, 20);
		this.programTextBox.Name = "programTextBox";
		this.programTextBox.TabIndex = 0;

		this.parametersLabel.AutoSize = true;
		this.parametersLabel.Location = new Point(9, 53);
		this.parametersLabel.Text = "Parameters:";

		this.parametersTextBox.Location = new Point(12, 69);
		this.parametersTextBox.Size = new Size(360, 20);
		this.parametersTextBox.Name = "parametersTextBox";
		this.parametersTextBox.TabIndex = 1;

		this.okButton.DialogResult = DialogResult.OK;
		this.okButton.Location = new Point(216, 100);
		this.okButton.Size = new Size(75, 23);
		this.okButton.TabIndex = 2;
		this.okButton.Text = "OK";

		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.Location = new Point(297, 100);
		this.cancelButton.Size = new Size(75, 23);
		this.cancelButton.TabIndex = 3;
		this.cancelButton.Text = "Cancel";

		this.AcceptButton = this.okButton;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new Size(384, 135);
		this.Controls.Add(this.programLabel);
		this.Controls.Add(this.programTextBox);
		this.Controls.Add(this.parametersLabel);
		this.Controls.Add(this.parametersTextBox);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cancelButton);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "TextEditDialog";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Run user program";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
