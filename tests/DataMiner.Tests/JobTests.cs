/*
 * Runs the DataMiner's menu and button handlers on the sample game data and checks what they leave
 * in the tree, the side windows and the files on disk. Each fact opens a form on a fresh copy and
 * calls private handlers by name through Sample.Do. Any dialog a handler shows is answered by a
 * reply queued with Sample.Answer before that call. Sample.Asked records the prompts that were
 * shown. Expected results are compared as joined strings: tree labels, list items and table cells.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataMiner;
using Xunit;

/// <summary>
/// Each job of the DataMiner from Form1's handlers, on a fresh copy of the sample database.
/// </summary>
public class JobTests : System.IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each fact and disposes it afterwards, so Sample.Close_All
	/// runs once after every test, including one that fails.
	/// </summary>
	public void Dispose() { Sample.Close_All(); }

	/// <summary>
	/// These are node labels as the tree shows them: the element name, then its Name attribute in
	/// quotes. They are compared with TreeNode.Text, so one changed space or quote breaks every
	/// lookup that uses them.
	/// </summary>
	static readonly string Soldier = "Unit Name=\"Soldier\"", Heavy = "Unit Name=\"Heavy_Soldier\"";
	static readonly DialogResult OK = DialogResult.OK, Yes = DialogResult.Yes;

	/// <summary>
	/// Ends every label with "|", so three nodes give "A|B|C|" and an empty collection gives "".
	/// Expected strings in the asserts keep that trailing bar.
	/// </summary>
	static string Labels(TreeNodeCollection nodes)
	{
		string text = "";
		foreach (TreeNode node in nodes) text += node.Text + "|";
		return text;
	}

	/// <summary>
	/// Returns the message list of the analysis window as one string. The asserts show each message
	/// ending in "\n", so they can check the start, the end or a whole line.
	/// </summary>
	static string Analysis(Form1 form)
	{
		return Sample.Items(Sample.Get<ListBox>(Sample.Get<XmlFileAnalysis>(form, "XMLAnalysisWindow"), "MessageListBox"));
	}

	[Fact]
	public void OpenReloadAndBrowseTheTree()
	{
		Form1 form = Sample.Open(Sample.Copy());
		TreeView tree = Sample.Get<TreeView>(form, "GameObjectTreeView");
		Assert.Equal("Buildings.xml|Units.xml|Weapons.xml|", Labels(tree.Nodes));
		Assert.Equal("<!-- Ground units -->|" + Soldier + "|" + Heavy + "|Unit Name=\"Ghost\"|", Labels(Sample.Node(tree, "Units.xml", Soldier).Parent.Nodes));

		// Reload, sort the files, then toggle comments. Units.xml moves to the front and the
		// comment node seen at load is gone, so comments start shown and the toggle hides them.
		Sample.Do(form, "ReloadDatabaseMI_Click");
		Sample.Do(form, "SortFileListMI_Click");
		Sample.Do(form, "ShowCommentsMI_Click");
		Assert.Equal("Units.xml|Buildings.xml|Weapons.xml|", Labels(tree.Nodes));
		Assert.Equal(Soldier + "|" + Heavy + "|Unit Name=\"Ghost\"|", Labels(Sample.Node(tree, "Units.xml", Soldier).Parent.Nodes));
		TreeNode heavy = Sample.Node(tree, "Units.xml", Heavy, "Variant_Of_Existing_Type");
		// The last child of the Heavy_Soldier node is drawn gray.
		Assert.Equal(Color.Gray, heavy.Parent.LastNode.ForeColor);

		// The cross-reference node is one level deep and wraps the very XmlNodeClass that the
		// Soldier node shows, not a copy.
		TreeNode xref = Sample.Node(tree, "Units.xml", Heavy, "Variant_Of_Existing_Type", Soldier);
		Assert.Equal(1, ((TreeTagClass)xref.Tag).XRefDepth);
		Assert.Same(Sample.Xml(Sample.Node(tree, "Units.xml", Soldier)), Sample.Xml(xref));

		tree.SelectedNode = heavy;
		Assert.Equal("\"Variant_Of_Existing_Type\" is in file Units.xml, Line 14", Sample.Get<TextBox>(form, "StatusTextBox").Text);

		Sample.Do(form, "ShowWhitespaceMI_Click");
		Sample.Node(tree, "Units.xml").Expand();
		// With whitespace shown, the first child of Units.xml is a whitespace node whose label
		// spells its characters as escapes.
		Assert.Equal("\\r\\n \\t", Sample.Node(tree, "Units.xml").Nodes[0].Text);
		Sample.Do(form, "SortInheritedMI_Click");
		// After sorting inherited entries, the gray child is still the last one.
		Assert.Equal(Color.Gray, Sample.Node(tree, "Units.xml", Heavy, "Variant_Of_Existing_Type").Parent.LastNode.ForeColor);
		Sample.Do(form, "CollapseAllMI_Click");
		Assert.False(Sample.Node(tree, "Units.xml").IsExpanded);
	}

	[Fact]
	public void AnalyzeListsTheFaultsSelectsTheirNodesAndWritesTheReports()
	{
		string game = Sample.Copy();
		Form1 form = Sample.Open(game);
		// Loading already reports the unit whose variant base is missing. Deleting
		// UnusedParameters.html before the analysis makes its later presence proof that the
		// analysis wrote it.
		Assert.Contains("Error in file Units.xml, line 22: Object 'Unit', Name='Ghost' is a variant of 'Phantom' which couldn't be found!", Analysis(form));
		File.Delete(Path.Combine(game, "UnusedParameters.html"));

		Sample.Do(form, "AnalyzeObjectsButton_Click");
		string messages = Analysis(form);
		Assert.StartsWith("Analyzing list of game object types.\n", messages);
		Assert.Contains("Error in file Units.xml, line 18: XML Parameter 'Max_Sped' is not read by the 'GameObjectType' class in the game code. Typo in element name?\n", messages);
		Assert.Contains("Error in file Units.xml, lines 15 and 16 Duplicate entries of \"Health\" found in node: (root) -> Units -> Unit, name=Heavy_Soldier\n", messages);
		// The load-time message about Phantom is gone, so the analysis replaces the list rather
		// than appending to it.
		Assert.DoesNotContain("Phantom", messages);

		ListBox list = Sample.Get<ListBox>(Sample.Get<XmlFileAnalysis>(form, "XMLAnalysisWindow"), "MessageListBox");
		// Item 2 is the Max_Sped message. Double-clicking it selects that element in the tree and
		// colours it red.
		list.SelectedIndex = 2;
		Sample.Do(Sample.Get<XmlFileAnalysis>(form, "XMLAnalysisWindow"), "MessageListBox_DoubleClick", null, System.EventArgs.Empty);
		XmlNodeClass selected = Sample.Xml(Sample.Get<TreeView>(form, "GameObjectTreeView").SelectedNode);
		Assert.Equal("Max_Sped", selected.Name);
		Assert.Equal(Color.Red, Sample.Get<TreeView>(form, "GameObjectTreeView").SelectedNode.ForeColor);

		// The analysis writes four reports into the game folder; each is checked for one row or
		// entry.
		Assert.Contains("<td>cost</td>", File.ReadAllText(Path.Combine(game, "UnusedParameters.html")));
		Assert.Contains("<td>Barracks</td>", File.ReadAllText(Path.Combine(game, "MapObjectAudit.html")));
		Assert.Contains("Type=\"old_tower\"", File.ReadAllText(Path.Combine(game, "ObsoleteGameObjectTypes.xml")));
		Assert.Contains("Type=\"heavy_soldier\"", File.ReadAllText(Path.Combine(game, "UsedGameObjectTypes.xml")));
	}

	[Fact]
	public void FindNextPreviousAndAll()
	{
		Form1 form = Sample.Open(Sample.Copy());
		TreeView tree = Sample.Get<TreeView>(form, "GameObjectTreeView");
		Sample.Get<TextBox>(form, "FindTextBox").Text = "rifle";

		// The search is case-insensitive: "rifle" first stops on the Soldier's Primary_Weapon, and
		// four more steps reach the Rifle weapon type.
		Sample.Do(form, "FindNextButton_Click");
		Assert.Same(Sample.Xml(Sample.Node(tree, "Units.xml", Soldier, "Primary_Weapon")), Sample.Xml(tree.SelectedNode));
		for (int i = 0; i < 4; i++) Sample.Do(form, "FindNextButton_Click");
		Assert.Equal("Rifle", Sample.Xml(tree.SelectedNode).get_Attribute("Name").Value);
		// The reply is queued before the step past the last hit, because that step shows a prompt
		// titled "Find:".
		Sample.Answer(Sample.Reply(OK));
		Sample.Do(form, "FindNextButton_Click");
		Assert.Equal("Find:", Sample.Asked[Sample.Asked.Count - 1]);

		// Searching backwards lands on a text node "Rifle" two levels under Heavy_Soldier.
		Sample.Do(form, "FindPreviousButton_Click");
		XmlNodeClass text = Sample.Xml(tree.SelectedNode);
		Assert.Equal("Rifle", text.Text);
		Assert.Equal("Heavy_Soldier", text.Parent.Parent.get_Attribute("Name").Value);

		Sample.Get<TextBox>(form, "FindTextBox").Text = "Soldier";
		Sample.Do(form, "FindAllButton_Click");
		ListBox found = Sample.Get<ListBox>(Sample.Get<FindAllWindow>(form, "MainFindAllWindow"), "FoundItemListBox");
		Assert.Contains("Text:\"Heavy_Soldier\"", Sample.Items(found));
		int all = found.Items.Count;
		// Whole word drops "Heavy_Soldier" but keeps at least one hit, so the count ends strictly
		// between 0 and the first count.
		Sample.Get<CheckBox>(form, "WholeWordCheckBox").Checked = true;
		Sample.Do(form, "FindAllButton_Click");
		Assert.DoesNotContain("Text:\"Heavy_Soldier\"", Sample.Items(found));
		Assert.InRange(found.Items.Count, 1, all - 1);
	}

	static void Make_Query(Form1 form)
	{
		Sample.Select(form, "Units.xml", Soldier);
		Sample.Do(form, "ForEachButton_Click");
		Sample.Select(form, "Units.xml", Soldier, "Health");
		Sample.Do(form, "AddButton_Click");
	}

	/// <summary>
	/// Joins the first two columns of each row as "name=value ", the format the expected strings
	/// use.
	/// </summary>
	static string Table(Form1 form)
	{
		string text = "";
		foreach (ListViewItem item in Sample.Get<ListView>(Sample.Get<ParameterTable>(form, "MainParameterTable"), "TableListView").Items)
			text += item.Text + "=" + item.SubItems[1].Text + " ";
		return text;
	}

	[Fact]
	public void MakeTableFromForEachAndColumnsThenEditTheForEachPath()
	{
		Form1 form = Sample.Open(Sample.Copy());
		Make_Query(form);
		Sample.Do(form, "MakeTableButton_Click");
		// Ghost shows 0, since its variant base is missing and it has no Health of its own.
		Assert.Equal("Soldier=100 Heavy_Soldier=150 Ghost=0 ", Table(form));

		Sample.Get<ListBox>(form, "ForEachListBox").SelectedIndex = 0;
		// Editing the row path to /Buildings/Building switches the rows to buildings while the
		// value columns stay.
		Sample.Answer(Sample.Fill("EditForEachPathTextBox", "/Buildings/Building"));
		Sample.Do(form, "ForEachPopUpEditMenuItem_Click");
		Sample.Do(form, "MakeTableButton_Click");
		Assert.Equal("Barracks=500 Old_Tower=300 ", Table(form));
		// The export is tab-separated with a header row and "\r\n" after every row, the last one
		// included.
		Assert.Equal("Name\tHealth\r\nBarracks\t500\r\nOld_Tower\t300\r\n", Sample.Get<ParameterTable>(form, "MainParameterTable").ExportString);
	}

	[Fact]
	public void SaveAndLoadTableRules()
	{
		string game = Sample.Copy();
		Form1 form = Sample.Open(game);
		Make_Query(form);
		string for_each = Sample.Items(Sample.Get<ListBox>(form, "ForEachListBox")), values = Sample.Items(Sample.Get<ListBox>(form, "ValueListBox"));
		Assert.Equal("(root) -> Units -> Unit\n", for_each);
		Assert.Equal("(ForEach) Attribute \"Name\"\n(ForEach) -> Health\n", values);

		// The same file is chosen for saving and loading. Clearing both lists in between proves
		// that the load, not leftover state, restores them.
		Sample.Answer(Sample.Choose(Path.Combine(game, "Data", "XML", "Rules.xml")));
		Sample.Do(form, "SaveTableRulesMI_Click");
		Sample.Do(form, "ClearForEachButton_Click");
		Sample.Do(form, "ClearButton_Click");
		Sample.Answer(Sample.Choose(Path.Combine(game, "Data", "XML", "Rules.xml")));
		Sample.Do(form, "LoadTableRulesMI_Click");
		Assert.Equal(for_each, Sample.Items(Sample.Get<ListBox>(form, "ForEachListBox")));
		Assert.Equal(values, Sample.Items(Sample.Get<ListBox>(form, "ValueListBox")));
		Sample.Do(form, "MakeTableButton_Click");
		Assert.Equal("Soldier=100 Heavy_Soldier=150 Ghost=0 ", Table(form));
	}

	[Fact]
	public void EditAddOverrideDeleteFixFormattingAndGoToTheOriginal()
	{
		Form1 form = Sample.Open(Sample.Copy());
		TreeView tree = Sample.Get<TreeView>(form, "GameObjectTreeView");
		XmlNodeClass soldier = Sample.Xml(Sample.Node(tree, "Units.xml", Soldier)), heavy = Sample.Xml(Sample.Node(tree, "Units.xml", Heavy));

		Sample.Select(form, "Units.xml", Soldier, "Health");
		// The first edit changes the element's text through the element dialog. The second selects
		// the text node itself, which opens a dialog with a NewTextTextbox instead.
		Sample.Answer(Sample.Fill("ElementTextTextbox", "120"));
		Sample.Do(form, "EditPopUpMI_Click");
		Assert.Equal("120", soldier["Health"].Element_Text);
		Sample.Select(form, "Units.xml", Soldier, "Health", "120");
		Sample.Answer(delegate(Form f) { Sample.Get<TextBox>(f, "NewTextTextbox").Text = "130"; f.DialogResult = OK; });
		Sample.Do(form, "EditPopUpMI_Click");
		Assert.Equal("130", soldier["Health"].Element_Text);
		// An edited element's children belong to the edited copy, so they are edited in it
		Sample.Select(form, "Units.xml", Soldier, "BehaviorType Name=\"Combat\"");
		Sample.Answer(Sample.Reply(OK));
		Sample.Do(form, "EditPopUpMI_Click");
		// Armor is edited after the surrounding BehaviorType has been through its own edit. The
		// change must still show through soldier's indexers.
		Sample.Select(form, "Units.xml", Soldier, "BehaviorType Name=\"Combat\"", "Armor");
		Sample.Answer(Sample.Fill("ElementTextTextbox", "7"));
		Sample.Do(form, "EditPopUpMI_Click");
		Assert.Equal("7", soldier["BehaviorType"]["Armor"].Element_Text);

		Sample.Select(form, "Units.xml", Soldier, "Max_Speed");
		Sample.Answer(Sample.Fill("ElementNameTextbox", "Cost", "ElementTextTextbox", "25"));
		Sample.Do(form, "AddElementPopUpMI_Click");
		// An added element goes directly after the selected sibling.
		Assert.Equal(soldier.Index_Of_Child(soldier["Max_Speed"]) + 1, soldier.Index_Of_Child(soldier["Cost"]));
		// An element renamed to a sibling's name
		Sample.Select(form, "Units.xml", Soldier, "Cost");
		Sample.Answer(Sample.Fill("ElementNameTextbox", "Health"));
		Sample.Do(form, "EditPopUpMI_Click");
		// The renamed element keeps the position that Cost had, right after Max_Speed.
		Assert.Equal("Health", soldier[soldier.Index_Of_Child(soldier["Max_Speed"]) + 1].Name);
		Sample.Select(form, "Units.xml", Soldier, "BehaviorType Name=\"Combat\"");
		Sample.Answer(Sample.Fill("ElementNameTextbox", "Shield", "ElementTextTextbox", "3"));
		Sample.Do(form, "AddChildElementPopUpMI_Click");
		// An added child goes first among the selected element's children.
		Assert.Equal("Shield", soldier["BehaviorType"][0].Name);

		Sample.Select(form, "Units.xml", Heavy, "Max_Speed");
		Sample.Answer(Sample.Fill("ElementTextTextbox", "1.2"));
		// Overriding an inherited value on Heavy_Soldier gives it its own Max_Speed that is not
		// inherited. The tree selection moves to that new node.
		Sample.Do(form, "OverrideInheritedValuePopUpMI_Click");
		Assert.Equal("1.2", heavy["Max_Speed"].Element_Text);
		Assert.False(((DataMinerTagClass)heavy["Max_Speed"].UserTag).Is_Inherited);
		Assert.Same(heavy["Max_Speed"], Sample.Xml(tree.SelectedNode));

		Sample.Select(form, "Units.xml", Heavy, "Max_Sped");
		Sample.Do(form, "DeletePopUpMI_Click");
		Assert.Null(heavy["Max_Sped"]);

		XmlNodeClass tower = Sample.Xml(Sample.Select(form, "Buildings.xml", "Building Name=\"Old_Tower\""));
		Sample.Do(form, "FixFormattingPopUpMI_Click");
		// Fixing the formatting of Old_Tower leaves "\r\n\t\t" as the whitespace node before
		// Health.
		Assert.Equal("\r\n\t\t", tower.get_Node(tower.Index_Of_Node(tower["Health"]) - 1).Text);

		// Going to the original from a cross-reference selects the Soldier node itself, at depth
		// 0.
		Sample.Select(form, "Units.xml", Heavy, "Variant_Of_Existing_Type", Soldier);
		Sample.Do(form, "GoToNonXRefMI_Click");
		Assert.Equal(0, ((TreeTagClass)tree.SelectedNode.Tag).XRefDepth);
		Assert.Same(soldier, Sample.Xml(tree.SelectedNode));
		Assert.True(soldier.Database.Modified && tower.Database.Modified);
	}

	[Fact]
	public void CheckOutSaveOneSaveAllAndThePromptOnExit()
	{
		string game = Sample.Copy(), units = Path.Combine(game, "Data", "XML", "Units.xml"), buildings = Path.Combine(game, "Data", "XML", "Buildings.xml");
		// Units.xml is made read-only on disk before opening, so the tree shows the read-only icon
		// for it.
		File.SetAttributes(units, FileAttributes.ReadOnly);
		Form1 form = Sample.Open(game);
		TreeNode file = Sample.Select(form, "Units.xml");
		Assert.Equal((int)NodeImageEnum.NODE_IMAGE_TOP_LEVEL_READONLY, file.ImageIndex);
		// Answering Yes to the check-out prompt clears the flag in the database and on disk, and
		// the plain icon returns.
		Sample.Answer(Sample.Reply(Yes));
		Sample.Do(form, "CheckOutFileMI_Click");
		Assert.False(Sample.Xml(file).Database.Read_Only);
		Assert.False(Module1.Is_File_Read_Only(units));
		Assert.Equal((int)NodeImageEnum.NODE_IMAGE_TOP_LEVEL, file.ImageIndex);

		Sample.Select(form, "Units.xml", Heavy, "Max_Sped");
		Sample.Do(form, "DeletePopUpMI_Click");
		Sample.Select(form, "Units.xml");
		// Save is run with the file node selected and rewrites only Units.xml. Save all then
		// writes the Buildings.xml change.
		Sample.Do(form, "SaveXMLFileMI_Click");
		Assert.DoesNotContain("Max_Sped", File.ReadAllText(units));

		Sample.Select(form, "Buildings.xml", "Building Name=\"Old_Tower\"");
		Sample.Do(form, "DeletePopUpMI_Click");
		Sample.Do(form, "SaveAllXMLFilesMI_Click");
		Assert.DoesNotContain("Old_Tower", File.ReadAllText(buildings));

		Sample.Select(form, "Units.xml", "Unit Name=\"Ghost\"");
		Sample.Do(form, "DeletePopUpMI_Click");
		// Ghost's deletion is left unsaved, so closing asks "Warning...". Yes saves it before the
		// form is disposed.
		Sample.Answer(Sample.Reply(Yes));
		form.Close();
		Assert.Equal("Warning...", Sample.Asked[Sample.Asked.Count - 1]);
		Assert.True(form.IsDisposed);
		Assert.DoesNotContain("Ghost", File.ReadAllText(units));
	}

	[Fact]
	public void FindUnreferencedDataByAttributeAndByText()
	{
		Form1 form = Sample.Open(Sample.Copy());
		XmlNodeClass rifle = Sample.Xml(Sample.Select(form, "Weapons.xml", "WeaponType Name=\"Rifle\""));
		Sample.Answer(Sample.Reply(OK));
		Sample.Do(form, "FindUnreferencedDataMI_Click");
		Assert.Equal("Unreferenced Values for path (root) -> Weapons -> WeaponType\nElement: Cannon File Weapons.xml, Line 7\n==> Values Checked: 2\n    Unreferenced: 1\n", Analysis(form));
		Assert.Equal(6, rifle.Parent[1].Error);

		Sample.Select(form, "Weapons.xml", "WeaponType Name=\"Rifle\"", "Damage");
		// Choosing FindTextRadioButton checks the Damage element's text instead, and both values
		// then count as unreferenced.
		Sample.Answer(delegate(Form f) { Sample.Get<RadioButton>(f, "FindTextRadioButton").Checked = true; f.DialogResult = OK; });
		Sample.Do(form, "FindUnreferencedDataMI_Click");
		Assert.EndsWith("==> Values Checked: 2\n    Unreferenced: 2\n", Analysis(form));
	}

	[Fact]
	public void BulkDeletesAndFixBehaviorTypes()
	{
		Form1 form = Sample.Open(Sample.Copy());
		TreeView tree = Sample.Get<TreeView>(form, "GameObjectTreeView");
		XmlNodeClass heavy = Sample.Xml(Sample.Node(tree, "Units.xml", Heavy)), soldier = heavy.Parent[0];

		Sample.Select(form, "Units.xml", Soldier, "Health");
		// Each bulk delete takes two replies, Yes to confirm and then OK. Deleting by path removes
		// Health from every unit that matches that path, Heavy_Soldier included.
		Sample.Answer(Sample.Reply(Yes), Sample.Reply(OK));
		Sample.Do(form, "DeleteAllEntriesWithPathMI_Click");
		Assert.Null(soldier["Health"]);
		Assert.Null(heavy["Health"]);

		XmlNodeClass weapons = Sample.Xml(Sample.Select(form, "Weapons.xml", "WeaponType Name=\"Rifle\"")).Parent;
		Sample.Answer(Sample.Reply(OK));
		Sample.Do(form, "FindUnreferencedDataMI_Click");
		Sample.Answer(Sample.Reply(Yes), Sample.Reply(OK));
		// This uses the result of the search just before it and leaves one weapon type.
		Sample.Do(form, "DeleteUnreferencedDataMI_Click");
		Assert.Equal(1, weapons.Child_Count);

		Sample.Answer(Sample.Reply(Yes), Sample.Reply(OK));
		// Deleting ignored data removes Max_Sped from Heavy_Soldier.
		Sample.Do(form, "DeleteAllIgnoredDataMenuItem_Click");
		Assert.Null(heavy["Max_Sped"]);

		Sample.Select(form, "Units.xml", Heavy, "Armor");
		Sample.Answer(Sample.Fill("ElementNameTextbox", "Cost", "ElementTextTextbox", "25"));
		Sample.Do(form, "AddElementPopUpMI_Click");
		Sample.Select(form, "Units.xml", Soldier, "BehaviorType Name=\"Combat\"");
		Sample.Answer(Sample.Fill("ElementNameTextbox", "Shield", "ElementTextTextbox", "3"));
		Sample.Do(form, "AddChildElementPopUpMI_Click");
		// With the reply No, fixing behavior types moves Heavy_Soldier's Armor into a BehaviorType
		// of its own. That BehaviorType is its second-to-last child, is not inherited, and holds
		// Armor 8; the move is logged.
		Sample.Answer(Sample.Reply(DialogResult.No));
		Sample.Do(form, "FixBehaviorTypesMI_Click");
		Assert.Null(heavy["Armor"]);
		XmlNodeClass own = heavy[heavy.Child_Count - 2];
		Assert.Equal("BehaviorType", own.Name);
		Assert.False(((DataMinerTagClass)own.UserTag).Is_Inherited);
		Assert.Equal("8", own["Armor"].Element_Text);
		Assert.Contains("- Moving Armor to behavior type Combat in game object Heavy_Soldier.", Analysis(form));
		Sample.Do(form, "SaveAllXMLFilesMI_Click");
		string units = File.ReadAllText(heavy.Database.Filename);
		// The saved text is checked as well as the tree: Cost sits before the new Combat
		// BehaviorType with Armor 8, and Shield 3 follows the BehaviorType that ends in Armor 5.
		Assert.Matches("<Cost>25</Cost>(.|\\n)*<BehaviorType Name=\"Combat\">\\s*<Armor>8</Armor>", units);
		Assert.Matches("<Armor>5</Armor>\\s*</BehaviorType>\\s*<Shield>3</Shield>", units);
		// Saving all leaves the form open.
		Assert.False(form.IsDisposed);
	}
}
