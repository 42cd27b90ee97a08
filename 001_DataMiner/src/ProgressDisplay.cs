using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A small progress window shared by the DataMiner and the Lua debugger: a caption, a bar and the
/// bar's text.
/// </summary>
public class ProgressDisplay : Form
{
	private Label MainLabelControl = new Label();
	private ProgressBar ProgressBarControl = new ProgressBar();

	public ProgressDisplay()
	{
		Text = "Progress";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		ControlBox = false;
		ShowInTaskbar = false;
		ClientSize = new Size(360, 70);
		MainLabelControl.SetBounds(10, 8, 340, 20);
		ProgressBarControl.SetBounds(10, 34, 340, 22);
		Controls.Add(MainLabelControl);
		Controls.Add(ProgressBarControl);
	}

	public string MainLabel { get { return MainLabelControl.Text; } set { MainLabelControl.Text = value; } }
	public string BarText { get { return Text; } set { Text = value; } }
	public int MinProgress { get { return ProgressBarControl.Minimum; } set { ProgressBarControl.Minimum = value; } }
	public int MaxProgress { get { return ProgressBarControl.Maximum; } set { ProgressBarControl.Maximum = value; } }
	public int Progress
	{
		get { return ProgressBarControl.Value; }
		set { ProgressBarControl.Value = value; }
	}
}
