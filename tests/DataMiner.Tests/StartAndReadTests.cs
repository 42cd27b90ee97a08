using System.IO;
using System.Windows.Forms;
using Xunit;

public class StartAndReadTests
{
	[Fact]
	public void Start_ShowsTheMainWindowThenAsksForTheDatabaseList()
	{
		DataMiner.Form1 form = new DataMiner.Form1();
		Form dialog = null;
		// Application.Run blocks until the main form closes, so this timer ticks on the same
		// message loop: it cancels the first other visible form and closes the main form only once
		// that dialog has gone.
		Timer timer = new Timer();
		timer.Interval = 200;
		timer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
				if (open != form && open.Visible && dialog == null)
				{
					dialog = open;
					open.DialogResult = DialogResult.Cancel;
					return;
				}
			if (dialog != null && !dialog.Visible)
			{
				timer.Stop();
				form.Close();
			}
		};
		timer.Start();
		Application.Run(form);
		// A null dialog means the form never asked for anything before it was closed.
		Assert.NotNull(dialog);
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void Read_BuildsElementNodesWithTheirElementChildren()
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "<Root>\n  <!-- note -->\n  <Unit Name=\"A\">\n    <Speed>5</Speed>\n  </Unit>\n  <Unit Name=\"B\"/>\n</Root>\n");
		XmlDatabaseClass database = new XmlDatabaseClass();
		string messages = "";

		Assert.True(database.Read(file, ref messages), messages);

		XmlNodeClass root = database.Root;
		Assert.Equal(XmlNodeClassTypeEnum.ELEMENT, root.Node_Type);
		Assert.Equal(2, root.Child_Count);
		Assert.Equal("B", root[1].get_Attribute("Name").Value);
		Assert.Equal(XmlNodeClassTypeEnum.TAG_WITH_CHILDREN_NODE, root[0]["Speed"].Type);
		Assert.Equal("5", root[0]["Speed"].Element_Text);
		Assert.Equal(2, root[0]["Speed"].Depth);
		// Child_Count and the indexer see only the two Unit elements, while get_Node also reaches
		// the comment, at index 0 or 1.
		Assert.Contains(XmlNodeClassTypeEnum.COMMENT_NODE, new[] { root.get_Node(0).Type, root.get_Node(1).Type });
		File.Delete(file);
	}
}
