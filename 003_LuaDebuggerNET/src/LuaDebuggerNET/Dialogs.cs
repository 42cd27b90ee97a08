using System;
using System.Drawing;
using System.Windows.Forms;

namespace LuaDebuggerNET
{
	/// <summary>
	/// A fixed dialog with a message line and a row of buttons, the frame of the small windows below.
	/// </summary>
	public class MessageDialogBase : Form
	{
		protected Label MessageLabel = new Label();
		private int ButtonX = 10;

		public MessageDialogBase(string caption, string message, int height)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, height + 50);
			MessageLabel.SetBounds(10, 10, 400, height);
			MessageLabel.Text = message;
			Controls.Add(MessageLabel);
		}

		protected Button Add_Button(string text, DialogResult result, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			button.SetBounds(ButtonX, ClientSize.Height - 34, 90, 24);
			if (click != null) button.Click += click;
			ButtonX += 100;
			Controls.Add(button);
			return button;
		}
	}

	/// <summary>
	/// Shown while the debugger waits for the game to connect.
	/// </summary>
	public class StatusWindow : MessageDialogBase
	{
		public StatusWindow() : base("Connecting...", "Waiting for the game to connect...", 30) { ControlBox = false; }
	}

	public class WarningDialog : MessageDialogBase
	{
		private CheckBox HideCheckBox = new CheckBox();

		public WarningDialog() : base("Warning", "", 60)
		{
			HideCheckBox.Text = "Don't show this warning again";
			HideCheckBox.SetBounds(10, 70, 250, 20);
			Controls.Add(HideCheckBox);
			ClientSize = new Size(420, 130);
			AcceptButton = Add_Button("OK", DialogResult.OK, null);
		}

		public string Message { get { return MessageLabel.Text; } set { MessageLabel.Text = value; } }
		public bool HideFutureMessages { get { return HideCheckBox.Checked; } }
	}

	/// <summary>
	/// Yes / Yes to All / No / No to All; the "to all" buttons close with Yes or No and set their flag.
	/// </summary>
	public class YesToAllDialog : MessageDialogBase
	{
		public bool YesToAll;
		public bool NoToAll;

		public YesToAllDialog(string message, string caption) : base(caption, message, 40)
		{
			AcceptButton = Add_Button("Yes", DialogResult.Yes, null);
			Add_Button("Yes to All", DialogResult.Yes, delegate { YesToAll = true; });
			CancelButton = Add_Button("No", DialogResult.No, null);
			Add_Button("No to All", DialogResult.No, delegate { NoToAll = true; });
		}
	}

	/// <summary>
	/// Shown when a search keeps failing: what to check in the Find/Replace options.
	/// </summary>
	public class ProblemDialog : MessageDialogBase
	{
		public ProblemDialog() : base("Find/Replace", "The text was not found. Check its spelling and the Match case, Match whole word, Match word start and Regular expression options, which narrow what counts as a match.", 60)
		{
			AcceptButton = Add_Button("OK", DialogResult.OK, null);
		}
	}

	/// <summary>
	/// Asks for a 1-based line; LineNumber gives it 0-based, as the editor's GotoLine takes it.
	/// </summary>
	public class GoToLineDialog : MessageDialogBase
	{
		private NumericUpDown LineUpDown = new NumericUpDown();

		public GoToLineDialog() : base("Go To Line", "Line number:", 20)
		{
			LineUpDown.SetBounds(110, 8, 100, 20);
			LineUpDown.Minimum = 1;
			LineUpDown.Maximum = int.MaxValue;
			Controls.Add(LineUpDown);
			AcceptButton = Add_Button("OK", DialogResult.OK, null);
			CancelButton = Add_Button("Cancel", DialogResult.Cancel, null);
			ActiveControl = LineUpDown;
		}

		public int LineNumber { get { return (int)LineUpDown.Value - 1; } }
	}

	/// <summary>
	/// A borderless one-line editor placed over a list row; Return accepts and Escape cancels.
	/// </summary>
	public class InstantListViewEditWindow : Form
	{
		private TextBox EditTextBox = new TextBox();

		public InstantListViewEditWindow()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(200, 20);
			EditTextBox.Dock = DockStyle.Fill;
			EditTextBox.KeyDown += EditTextBox_KeyDown;
			Controls.Add(EditTextBox);
		}

		public string EditText { get { return EditTextBox.Text; } }

		public void AppendText(string text)
		{
			EditTextBox.AppendText(text);
			EditTextBox.Select(EditTextBox.Text.Length, 0);
		}

		private void EditTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) DialogResult = DialogResult.OK;
			else if (e.KeyCode == Keys.Escape) DialogResult = DialogResult.Cancel;
		}
	}
}
