/*
 * Tests that start the DataMiner main window and check how XmlDatabaseClass reads, edits and
 * writes nodes. The window test runs a real message loop and ends it from a timer. The other tests
 * write a small XML file to a temporary path, check the node tree read from it, and delete the
 * file at the end.
 */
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
		Timer timer = new Timer();
		timer.Interval = 200;
		// The timer ticks on the loop that Application.Run starts below. The first visible form
		// other than the main one is taken as the database-list dialog and cancelled. Once that
		// dialog is hidden, the main form is closed so that Run returns and disposes it.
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
		// The indexer and Child_Count count element children only, while the comment stays among
		// the raw nodes that get_Node reaches. So the root has two children, and Speed, under Unit
		// under Root, is at depth 2.
		Assert.Equal(2, root.Child_Count);
		Assert.Equal("B", root[1].get_Attribute("Name").Value);
		Assert.Equal(XmlNodeClassTypeEnum.TAG_WITH_CHILDREN_NODE, root[0]["Speed"].Type);
		Assert.Equal("5", root[0]["Speed"].Element_Text);
		Assert.Equal(2, root[0]["Speed"].Depth);
		Assert.Contains(XmlNodeClassTypeEnum.COMMENT_NODE, new[] { root.get_Node(0).Type, root.get_Node(1).Type });
		File.Delete(file);
	}

	[Fact]
	public void Nodes_AreReplacedCopiedAndHashedWhateverTheirChildren_AndANewRootIsWritten()
	{
		string file = Path.GetTempFileName(), messages = "";
		File.WriteAllText(file, "<Root>\n  <Unit Name=\"A\">\n    <Speed>5</Speed>\n  </Unit>\n  <Unit Name=\"B\"/>\n</Root>\n");
		XmlDatabaseClass database = new XmlDatabaseClass();
		Assert.True(database.Read(file, ref messages), messages);
		XmlNodeClass root = database.Root, speed = root[0]["Speed"], text = new XmlNodeClass(speed.get_Node(0));

		Assert.False(root[1].Get_Child_Enumerator().MoveNext());
		text.Text = "6";
		Assert.True(speed.Replace(speed.get_Node(0), text));
		Assert.Equal("6", speed.Element_Text);
		// Replacing Unit's first raw node with a copy of itself must leave the Speed element found
		// by name unchanged.
		Assert.True(root[0].Replace(root[0].get_Node(0), new XmlNodeClass(root[0].get_Node(0))));
		Assert.Same(speed, root[0]["Speed"]);

		XmlNodeClass copy = new XmlNodeClass(root[0]);
		root.Add_Hashed_Child_Attribute("Name");
		root.Add_Node(copy);
		Assert.Same(root[0], root.Get_Child_Hashed_Attribute("A"));

		XmlNodeClass units = new XmlNodeClass(XmlNodeClassTypeEnum.ELEMENT, database, null, 0);
		units.Name = "Units";
		// An empty Units element as the new root makes Write produce a self-closing tag and drop
		// Root from the file.
		database.Root = units;
		Assert.True(database.Write(ref messages), messages);
		Assert.Contains("<Units />", File.ReadAllText(file));
		Assert.DoesNotContain("Root", File.ReadAllText(file));
		File.Delete(file);
	}
}
