/*
 * Each test loads its own temporary copy of the sample game through Sample.Load, which opens,
 * analyzes, resolves inheritance and cross-references it, so files written here never reach
 * another test. The tests then check the loaded trees: inherited nodes and what gets saved,
 * cross-reference links and their errors, error codes for unknown parameters and duplicates, path
 * matching, and a query's save/load round trip feeding a table. From these tests, miner[0] holds
 * the units and miner[1] the buildings.
 */
using System.Collections;
using System.IO;
using Xunit;

/// <summary>
/// The rules the jobs rest on, on the sample database loaded as Form1 loads it.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Finds a unit among the unit database root's children by its Name.
	/// </summary>
	static XmlNodeClass Unit(DataMinerClass miner, string name) { return miner[0].Root.Get_Child("Name", name); }

	static bool Inherited(XmlNodeClass node) { return ((DataMinerTagClass)node.UserTag).Is_Inherited; }

	[Fact]
	public void VariantsInheritOnlyWhatTheyLackAndSaveOnlyTheirOwn()
	{
		ArrayList messages = new ArrayList();
		DataMinerClass miner = Sample.Load(Sample.Copy(), messages);
		XmlNodeClass heavy = Unit(miner, "Heavy_Soldier");
		// Heavy_Soldier sets its own Health, so that value is not marked inherited, while
		// Max_Speed, BehaviorType and the Armor nested in it are copies taken from Soldier.
		Assert.Equal("150", heavy["Health"].Element_Text);
		Assert.False(Inherited(heavy["Health"]));
		Assert.True(Inherited(heavy["Max_Speed"]) && Inherited(heavy["BehaviorType"]) && Inherited(heavy["BehaviorType"]["Armor"]));
		// An inherited node is attached under the variant itself, not left under its base.
		Assert.Same(heavy, heavy["Primary_Weapon"].Parent);
		Assert.Equal(2, Unit(miner, "Ghost")["Variant_Of_Existing_Type"].Error);

		string messages_text = "";
		// Saving must drop the inherited copies: Primary_Weapon appears once in the file, and
		// Heavy_Soldier's first written child is still its own Variant_Of_Existing_Type.
		Assert.True(miner.Write_Database(miner[0], ref messages_text));
		string saved = File.ReadAllText(miner[0].Filename);
		Assert.Equal(1, saved.Split(new[] { "<Primary_Weapon>" }, System.StringSplitOptions.None).Length - 1);
		Assert.Contains("\t<Unit Name=\"Heavy_Soldier\">\r\n\t\t<Variant_Of_Existing_Type>Soldier</Variant_Of_Existing_Type>", saved);
	}

	[Fact]
	public void CrossReferencesLinkTextListsAndItemCountLists()
	{
		string game = Sample.Copy();
		ArrayList messages = new ArrayList();
		DataMinerClass miner = Sample.Load(game, messages);
		XmlNodeClass soldier = Unit(miner, "Soldier"), barracks = miner[1].Root.Get_Child("Name", "Barracks");
		DataMinerTagClass variant = (DataMinerTagClass)Unit(miner, "Heavy_Soldier")["Variant_Of_Existing_Type"].UserTag;
		// The variant link resolves to the Soldier node itself, not to a copy.
		Assert.Equal(1, variant.XRef_Count);
		Assert.Same(soldier, variant[0]);
		DataMinerTagClass build = (DataMinerTagClass)barracks["Build_Units"].UserTag, spawn = (DataMinerTagClass)barracks["Spawn_Units"].UserTag;
		// Build_Units lists two units and keeps their order, with Heavy_Soldier second;
		// Spawn_Units lists only Soldier.
		Assert.Equal(2, build.XRef_Count);
		Assert.Same(Unit(miner, "Heavy_Soldier"), build[1]);
		Assert.Equal(1, spawn.XRef_Count);
		Assert.Same(soldier, spawn[0]);
		Assert.Equal("Rifle", ((DataMinerTagClass)soldier["Primary_Weapon"].UserTag)[0].get_Attribute("Name").Value);
		// Ghost names a base that does not exist, so its link stays empty, which matches error 2
		// in the first test.
		Assert.Equal(0, ((DataMinerTagClass)Unit(miner, "Ghost")["Variant_Of_Existing_Type"].UserTag).XRef_Count);

		File.WriteAllText(Path.Combine(game, "Broken.xml"), "<DataMinerXRef>\r\n<XRef>\r\n<From path=\"Health\" type=\"TEXT\" />\r\n</XRef>\r\n</DataMinerXRef>\r\n");
		messages.Clear();
		miner.Cross_Reference("Broken.xml", messages);
		Assert.Equal("Error in file Broken.xml, line 2: Can't find the 'To' element in the XRef, skipping!\n", Sample.Text(messages));
	}

	[Fact]
	public void UnknownParametersAndLeafDuplicatesAreFlagged()
	{
		ArrayList messages = new ArrayList();
		DataMinerClass miner = Sample.Load(Sample.Copy(), messages);
		XmlNodeClass heavy = Unit(miner, "Heavy_Soldier"), soldier = Unit(miner, "Soldier");
		// The misspelled Max_Sped is flagged 1, and the two children at index 1 and 2 are flagged
		// 3 as duplicates of each other; Soldier's own nodes stay clean.
		Assert.Equal(1, heavy["Max_Sped"].Error);
		Assert.Equal(3, heavy[1].Error);
		Assert.Equal(3, heavy[2].Error);
		Assert.Equal(0, soldier["BehaviorType"]["Armor"].Error);
		Assert.Equal(0, soldier["Max_Speed"].Error);
		string text = Sample.Text(messages);
		Assert.Equal(1, text.Split(new[] { "is not read by" }, System.StringSplitOptions.None).Length - 1);
		Assert.Equal(1, text.Split(new[] { "Duplicate entries" }, System.StringSplitOptions.None).Length - 1);

		// Adding a copy of Soldier's BehaviorType makes a second duplicate, and a fresh scan
		// reports exactly one message for it.
		soldier.Add_Node(new XmlNodeClass(soldier["BehaviorType"]));
		messages.Clear();
		miner.Look_For_Duplicates(messages);
		Assert.Equal(1, messages.Count);
	}

	/// <summary>
	/// Counts the matches by calling Find_Next until it returns null, walking the whole tree from
	/// the database root.
	/// </summary>
	static int Count(XmlPathClass path, XmlDatabaseClass database)
	{
		int count = 0;
		XmlDatabaseClass.ChildEnumerator en = new XmlDatabaseClass.ChildEnumerator(database.Root);
		for (XmlNodeClass node = path.Find_Next(en); node != null; node = path.Find_Next(en)) count++;
		return count;
	}

	[Fact]
	public void PathsMatchRootedOrAnywhereWithStarSteps()
	{
		DataMinerClass miner = Sample.Load(Sample.Copy(), new ArrayList());
		XmlNodeClass unit_health = Unit(miner, "Soldier")["Health"], building_health = miner[1].Root[0]["Health"];
		XmlPathClass rooted = new XmlPathClass(), anywhere = new XmlPathClass(), star = new XmlPathClass();
		rooted.Set_Path_From_String("/Units/Unit/Health");
		anywhere.Set_Path_From_String("Unit/Health");
		star.Set_Path_From_String("/*/*/Health");
		// A leading slash anchors the path at the root; without one it matches at any depth, and
		// "*" matches any single element name.
		Assert.True(rooted.Matches(unit_health) && anywhere.Matches(unit_health) && star.Matches(unit_health));
		Assert.False(rooted.Matches(building_health) || anywhere.Matches(building_health));
		Assert.True(star.Matches(building_health));
		Assert.False(star.Matches(Unit(miner, "Soldier")["BehaviorType"]["Armor"]));
		Assert.Equal("(root) -> (all) -> (all) -> Health", star.Get_Path_Display_String());

		Assert.Equal(3, Count(rooted, miner[0]));
		Assert.Equal(3, Count(anywhere, miner[0]));
		// With "*" steps, building Health nodes also match: there are 2 in the building database,
		// against 3 unit Health nodes.
		Assert.Equal(2, Count(star, miner[1]));

		star.Set_Path_From_String("/Units/*/Health");
		// A path object can be reset, and a bare name matches that element anywhere.
		rooted.Set_Path_From_String("Health");
		Assert.True(star.Matches(unit_health) && rooted.Matches(building_health));
	}

	[Fact]
	public void QueryRulesSurviveSaveAndLoad()
	{
		string game = Sample.Copy(), file = Path.Combine(game, "Query.xml"), messages = "";
		DataMinerClass miner = Sample.Load(game, new ArrayList());
		DataMinerClass.QueryClass query = new DataMinerClass.QueryClass(), loaded = new DataMinerClass.QueryClass();
		XmlPathClass for_each = new XmlPathClass();
		for_each.Set_Path_From_String("/*/Unit");
		query.Add_Path(for_each);
		XRefPathClass name = new XRefPathClass(), armor = new XRefPathClass();
		query.Add_Attribute_Value(name, "Name", -1);
		armor.Add_Path_Step("BehaviorType");
		// Each step takes a qualifier; null leaves the step unqualified.
		armor.Add_Qualifier(null);
		armor.Add_Path_Step("Armor");
		armor.Add_Qualifier(null);
		query.Add_Value(armor, -1);

		// messages is passed as the assertion text, so a failure shows why.
		Assert.True(query.Save(file, ref messages), messages);
		Assert.False(query.Is_Modified());
		Assert.True(loaded.Load(file, ref messages), messages);
		Assert.Equal(for_each.Get_Path_Display_String(), loaded[0].Get_Path_Display_String());
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal(query.get_Value_Spec(i).Get_Display_String(), loaded.get_Value_Spec(i).Get_Display_String());
			Assert.Equal(query.get_Value_Spec(i).Get_Column_String(), loaded.get_Value_Spec(i).Get_Column_String());
		}
		string table = "";
		foreach (System.Windows.Forms.ListViewItem row in miner.Get_Table_As_ListViewItems(loaded, ref messages))
			table += row.Text + "=" + row.SubItems[1].Text + " ";
		// Heavy_Soldier's Armor of 5 comes from inheriting Soldier's BehaviorType; Ghost gets 0.
		Assert.Equal("Soldier=5 Heavy_Soldier=5 Ghost=0 ", table);
	}
}
