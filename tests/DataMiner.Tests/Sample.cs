using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh copy of the sample game (Game/Data/XML/DataMinerXMLFiles.xml), a Form1 loaded on it, and the means to
/// call its handlers and answer the dialogs they open.
/// </summary>
static class Sample
{
	public static string Copy()
	{
		string game = Path.Combine(Path.GetTempPath(), "DataMinerSample" + Guid.NewGuid().ToString("N"), "Game");
		foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleDatabase", "Game"), "*", SearchOption.AllDirectories))
		{
			string target = game + file.Substring(file.IndexOf(Path.DirectorySeparatorChar + "Game" + Path.DirectorySeparatorChar) + 5);
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		return game;
	}

	public static DataMinerClass Load(string game, ArrayList messages)
	{
		DataMinerClass miner = new DataMinerClass();
		Directory.SetCurrentDirectory(Path.Combine(game, "Data", "XML"));
		Assert.True(miner.Open_Game_Objects("DataMinerXMLFiles.xml", messages));
		Directory.SetCurrentDirectory(game);
		Assert.True(miner.Analyze_Game_Objects("DatabaseMapExport.xml", messages));
		miner.Resolve_Object_Inheritance(messages);
		miner.Cross_Reference("DataMinerXRef.xml", messages);
		return miner;
	}

	public static string Text(ArrayList messages)
	{
		string text = "";
		foreach (DisplayMessageClass message in messages) text += message.Message.TrimEnd() + "\n";
		return text;
	}

	public static DataMiner.Form1 Open(string game)
	{
		DataMiner.Form1 form = new DataMiner.Form1();
		Answer(Choose(Path.Combine(game, "Data", "XML", "DataMinerXMLFiles.xml")));
		form.Show();
		for (int wait = 0; wait < 100 && !Get<bool>(form, "GameObjectsLoaded"); wait++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
		Assert.True(Get<bool>(form, "GameObjectsLoaded"));
		return form;
	}

	/// <summary>Closes every window a test left open (the analysis, table and find windows are top-level forms).</summary>
	public static void Close_All()
	{
		foreach (Form open in new ArrayList(Application.OpenForms)) open.Dispose();
	}

	public static readonly ArrayList Asked = new ArrayList();

	/// <summary>Answers the next modal forms (message boxes, dialogs) in turn, noting each one's caption in Asked.</summary>
	public static void Answer(params Action<Form>[] answers)
	{
		Queue queue = new Queue(answers);
		ArrayList seen = new ArrayList();
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
				if (open.Modal && open.Visible && !seen.Contains(open))
				{
					seen.Add(open);
					Asked.Add(open.Text);
					((Action<Form>)queue.Dequeue())(open);
					if (queue.Count == 0) timer.Dispose();
					return;
				}
		};
		timer.Start();
	}

	public static Action<Form> Reply(DialogResult result) { return delegate(Form f) { f.DialogResult = result; }; }

	/// <summary>Types a file's folder and then its name into a file dialog, pressing its Open/Save button after each.</summary>
	public static Action<Form> Choose(string file)
	{
		return delegate(Form f)
		{
			foreach (string typed in new string[] { Path.GetDirectoryName(file), Path.GetFileName(file) })
			{
				foreach (Control c in All(f))
					if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = typed;
				foreach (Control c in All(f))
					if (c is Button && (c.Text.Contains("Open") || c.Text.Contains("Save"))) ((Button)c).PerformClick();
			}
		};
	}

	public static ArrayList All(Control parent)
	{
		ArrayList all = new ArrayList();
		foreach (Control c in parent.Controls) { all.Add(c); all.AddRange(All(c)); }
		return all;
	}

	public static T Get<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	public static object Do(object o, string name, params object[] args)
	{
		if (args.Length == 0 && name.EndsWith("_Click")) args = new object[] { null, EventArgs.Empty };
		return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Array.ConvertAll(args, a => a == null ? typeof(object) : a.GetType()), null).Invoke(o, args);
	}

	/// <summary>Follows tree items by label from the top, expanding each one passed on the way.</summary>
	public static TreeNode Node(TreeView tree, params string[] labels)
	{
		TreeNodeCollection nodes = tree.Nodes;
		TreeNode found = null;
		foreach (string label in labels)
		{
			if (found != null) found.Expand();
			found = null;
			foreach (TreeNode node in nodes)
				if (node.Text == label) { found = node; break; }
			Assert.True(found != null, label);
			nodes = found.Nodes;
		}
		return found;
	}

	public static TreeNode Select(DataMiner.Form1 form, params string[] labels)
	{
		TreeView tree = Get<TreeView>(form, "GameObjectTreeView");
		return tree.SelectedNode = Node(tree, labels);
	}

	public static XmlNodeClass Xml(TreeNode node) { return ((TreeTagClass)node.Tag).Node; }

	/// <summary>Fills a dialog's text boxes (name, text, ...) and presses its OK button.</summary>
	public static Action<Form> Fill(params string[] boxes_and_texts)
	{
		return delegate(Form f)
		{
			for (int i = 0; i < boxes_and_texts.Length; i += 2) Get<TextBox>(f, boxes_and_texts[i]).Text = boxes_and_texts[i + 1];
			Get<Button>(f, "OKButton").PerformClick();
		};
	}

	public static string Items(ListBox list)
	{
		string text = "";
		foreach (object item in list.Items) text += item.ToString().TrimEnd() + "\n";
		return text;
	}
}
