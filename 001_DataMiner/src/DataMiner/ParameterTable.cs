using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataMiner
{
	/// <summary>
	/// Shows the table a query built: a column per value spec, a row per For Each match.
	/// ExportString holds the same table as tab-separated text for the clipboard.
	/// </summary>
	public class ParameterTable : Form
	{
		private ListView TableListView = new ListView();
		private Button CopyButton = new Button();
		public string ExportString;

		public ParameterTable()
		{
			Text = "Parameter Table";
			ClientSize = new Size(640, 400);
			TableListView.View = View.Details;
			TableListView.FullRowSelect = true;
			TableListView.GridLines = true;
			TableListView.Dock = DockStyle.Fill;
			CopyButton.Text = "Copy To Clipboard";
			CopyButton.Dock = DockStyle.Bottom;
			CopyButton.Click += new EventHandler(CopyButton_Click);
			Controls.Add(TableListView);
			Controls.Add(CopyButton);
		}

		public void Add_Column(string name)
		{
			TableListView.Columns.Add(name, 120, HorizontalAlignment.Left);
		}

		public void Add_Item(ListViewItem item)
		{
			TableListView.Items.Add(item);
		}

		private void CopyButton_Click(object sender, EventArgs e)
		{
			if (ExportString != null)
				Clipboard.SetDataObject(ExportString, true);
		}
	}
}
