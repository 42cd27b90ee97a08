/*
 * Loads a set of game object XML databases named by a list file, checks their elements against a
 * map of code class members, and offers editing and query operations over the loaded trees.
 * Open_Game_Objects must run first: it fills the shared database list and the lower-cased name
 * index, then gives every node a DataMinerTagClass that later steps cast. Analyze_Game_Objects
 * then loads the member map, counts member use, flags unknown and duplicate elements, follows
 * object-type references and writes usage reports, marking obsolete objects for the tree view.
 * QueryClass holds the row paths and value columns a table query uses.
 */
using System;
using System.IO;

using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;

using System.Collections;
using System.Windows.Forms;

using System.Drawing;

internal partial class DataMinerClass
{ 
	/// <summary>
	/// Parsed list file naming the game object databases; Open_Game_Objects requires its root
	/// element to be named GameXMLFiles.
	/// </summary>
	private XmlDatabaseClass GameXMLFileList;
	/// <summary>
	/// Every loaded game object database, in load order. Each one's Tag holds the type attribute
	/// from the list file, which later picks the matching class entry in the member map. Searches
	/// that stop at the first hit, such as variant lookup and value lookup, favour earlier entries.
	/// </summary>
	private ArrayList GameObjectDatabases;
	/// <summary>
	/// Member map loaded by Analyze_Game_Objects. Its KeyMapToClassDefinitions child maps classes
	/// to members, and its BehaviorTypeDefinitions child is read by Correct_Behavior_Types, so that
	/// method needs Analyze_Game_Objects to have run first.
	/// </summary>
	private XmlDatabaseClass DatabaseKeyToMemberMaps;
	/// <summary>
	/// Lower-cased member name to behavior type name. It is built on the first
	/// Correct_Behavior_Types call and stays null until then, or after a build that hit a
	/// duplicate.
	/// </summary>
	private Hashtable GameObjectMemberToBehaviorType;
	/// <summary>
	/// Lower-cased Name attribute to top-level object node across all databases; the first database
	/// to define a name keeps it.
	/// </summary>
	private Hashtable GameObjectTypeNameToData;

	/// <summary>
	/// All state starts null. Methods that guard with '?.Count' then skip their loops, while those
	/// reading GameObjectDatabases.Count directly need Open_Game_Objects to have run.
	/// </summary>
	public DataMinerClass()
	{
		GameXMLFileList = null;
		GameObjectDatabases = null;
		DatabaseKeyToMemberMaps = null;
		GameObjectMemberToBehaviorType = null;
		GameObjectTypeNameToData = null;
	}
	
	/// <summary>
	/// Returns false with a message on the first file that can't be read. List entries lacking a
	/// filename or type attribute are only reported with error code 4 and skipped.
	/// </summary>
	public bool Open_Game_Objects(String filename, ArrayList display_message_list)
	{
		XmlDatabaseClass database;
		XmlNodeClass node;
		XmlAttributeClass attr1;
		XmlAttributeClass attr2;
		XmlAttributeClass attr3;
		IEnumerator en;
		int marker;
		string str1 = null;
		string str2 = null;
		
		str1 = null;
		str2 = null;

		// Each call replaces the file list, database list and name index, so reopening discards
		// whatever was loaded earlier.
		GameXMLFileList = new XmlDatabaseClass();
		str1 = "";

		if(!GameXMLFileList.Read(filename, ref str1))
		{
			display_message_list.Add(new DisplayMessageClass(str1));
			return false;
		}

		// The root element name check is case-sensitive.
		if(String.Compare(GameXMLFileList.Root.Name, "GameXMLFiles") != 0)
		{
			display_message_list.Add(new DisplayMessageClass("Error: File doesn't appear to contain a list of xml files. Aborting."));
			return false;
		}
		
		GameObjectDatabases = new ArrayList();
		
		GameObjectTypeNameToData = new Hashtable();

		en = GameXMLFileList.Root.Get_Child_Enumerator();
		if(en.MoveNext())
		{
			do
			{
				node = (XmlNodeClass)en.Current;
				attr3 = node.get_Attribute("filename");

				if(attr3 == null)
				{
					Report_Error(GameXMLFileList, node, "Couldn't find a filename attribute! Skipping.", 4, display_message_list);
				}
				else
				{
					attr2 = node.get_Attribute("type");
					if(attr2 == null)
					{
						Report_Error(GameXMLFileList, node, "Couldn't find a type attribute! Skipping.", 4, display_message_list);
					}
					else
					{
						attr1 = node.get_Attribute("metafile");
						// A metafile entry's file lists further files: each child's trimmed
						// element text is one database filename, and every database read from it
						// gets this entry's type as its Tag. Only the exact value "true" selects
						// this branch.
						if((attr1 != null) && (String.Compare(attr1.Value, "true") == 0))
						{
							XmlDatabaseClass MetafileDatabase;

							MetafileDatabase = new XmlDatabaseClass();
							// The read error text left in str1 is not added to the messages on
							// this path; only the generic abort message is.
							if(!MetafileDatabase.Read(attr3.Value, ref str1))
							{
								display_message_list.Add(new DisplayMessageClass("Error: failed to read a file list of game objects. Aborting."));
								return false;
							}

							marker = 0;
							while(marker < MetafileDatabase.Child_Count)
							{
								database = new XmlDatabaseClass();
								database.Tag = attr2.Value;

								str2 = "";
								// A child with no element text stops the whole load, unlike a list
								// entry missing an attribute, which is only skipped.
								if(MetafileDatabase.get_Child(marker).Element_Text == null)
								{
									Report_Error(MetafileDatabase, MetafileDatabase.get_Child(marker), "No filename between <File> tags!", 4, display_message_list);
										return false;
								}
								else
								{
									string Filename;

									Filename = (MetafileDatabase.get_Child(marker).Element_Text).Trim();
									if(!database.Read(Filename, ref str2))
									{
										display_message_list.Add(new DisplayMessageClass(str2));
										display_message_list.Add(new DisplayMessageClass("Error: failed to read one of the game object files. Aborting."));
											return false;
									}
									GameObjectDatabases.Add(database);
									// Indexes the new database's top-level Name attributes right
									// away, so a name from an earlier file wins over the same name
									// in a later one.
									Setup_Game_Object_Type_Hash(database);
								}

								marker++;
							}
						}
						else
						{
							database = new XmlDatabaseClass();
							database.Tag = attr2.Value;
							str1 = "";

							if(!database.Read(attr3.Value, ref str1))
							{
								display_message_list.Add(new DisplayMessageClass(str1));
								display_message_list.Add(new DisplayMessageClass("Error: failed to read one of the game object files. Aborting."));
									return false;
							}

							// The read message is added to the list even when the read succeeds.
							display_message_list.Add(new DisplayMessageClass(str1));

							GameObjectDatabases.Add(database);
							Setup_Game_Object_Type_Hash(database);
						}
					}
				}
			} while(en.MoveNext());
		}
		// Runs once all files are read and gives every node in every database a fresh
		// DataMinerTagClass; later casts of UserTag depend on this.
		Prep_Data();
		return true;
	}

	/// <summary>
	/// Returns false only when the map file can't be read or lacks its KeyMapToClassDefinitions
	/// section; a database whose type has no class entry is reported and skipped. Writes
	/// GameObjectParameterUse.xml, UnusedParameters.html, ObsoleteGameObjectTypes.xml,
	/// UsedGameObjectTypes.xml and MapObjectAudit.html in the working directory, and reads
	/// MapFactionGameObjectTypes.xml and two stylesheets from it.
	/// </summary>
	public bool Analyze_Game_Objects(String database_map_filename, ArrayList display_message_lists)
	{
		XmlNodeClass key_map_root;
		XmlNodeClass node1;
		XmlNodeClass game_object_database;
		XmlNodeClass node2;
		int marker;
		int marker1;
		int marker2;
		ArrayList game_object_types;
		XmlAttributeClass attr;
		TagClass tag;
		String error_message = null;
		
		DatabaseKeyToMemberMaps = new XmlDatabaseClass();
		if (!DatabaseKeyToMemberMaps.Read(database_map_filename, ref error_message) )
		{
			error_message = String.Format("Not able to load the game code's data definitions file {0}. Aborting analyze operation.", database_map_filename);
			display_message_lists.Add(new DisplayMessageClass(error_message));
			return false;
		}

		key_map_root = null;
		marker1 = 0;
		// Scans the map root's children for the first one named KeyMapToClassDefinitions.
		while(marker1 < DatabaseKeyToMemberMaps.Child_Count)
		{
			if(String.Compare(DatabaseKeyToMemberMaps.Root[marker1].Name, "KeyMapToClassDefinitions") ==
				0)
			{
				key_map_root = DatabaseKeyToMemberMaps.Root[marker1];
				break;
			}

			marker1++;
		}

		if(key_map_root == null)
		{
			display_message_lists.Add(new DisplayMessageClass(String.Format("Couldn't find code data definitions in file {0}. Aborting analyze operation.",
				database_map_filename)));
			return false;
		}
		
		// Lower-cases every member Name so lookups by lower-cased XML element names match whatever
		// case the map file uses; for example 'MaxSpeed' becomes 'maxspeed'. Class names keep
		// their case.
		marker1 = 0;
		while(marker1 < key_map_root.Child_Count)
		{
			node1 = key_map_root[marker1];

			marker2 = 0;
			while(marker2 < node1.Child_Count)
			{
				attr = node1[marker2].get_Attribute("Name");
				if(attr != null)
				{
					attr.Value = attr.Value.ToLower();
				}

				marker2++;
			}

			marker1++;
		}

		// Hashes classes by Name so a database Tag picks its class in one lookup; the Tag is
		// looked up as written, without lower-casing.
		key_map_root.Add_Hashed_Child_Attribute("Name");

		marker1 = 0;
		while(marker1 < key_map_root.Child_Count)
		{
			// Hashes each class's members by their now lower-cased Name.
			key_map_root[marker1].Add_Hashed_Child_Attribute("Name");

			node1 = key_map_root[marker1];
			
			marker2 = 0;
			while(marker2 < node1.Child_Count)
			{
				// Each member gets a DatabaseMapTagClass whose UseCount Check_Param_Node
				// increments. The map is reread on every call, so counts start from zero each
				// time.
				tag = new DatabaseMapTagClass();
				node1[marker2].UserTag = tag;

				marker2++;
			}
			
			marker1++;
		}
		
		game_object_types = new ArrayList();

		display_message_lists.Add(new DisplayMessageClass("Matching XML against game code data members."));

		marker = 0;
		while(marker <
			GameObjectDatabases?.Count)
		{
			// The database's Tag, taken from the list file's type attribute, names the class to
			// check it against.
			String writeup = (String)(((XmlDatabaseClass)GameObjectDatabases[marker]).Tag);

			game_object_database = key_map_root.Get_Child_Hashed_Attribute(writeup);

			if(game_object_database == null)
			{
				// error_message still holds whatever the map Read left in it, and is put in front
				// of this message.
				display_message_lists.Add(new DisplayMessageClass(error_message + "Couldn't find '" + writeup + "' entry in the game code's data definitions. Aborting."));
			}
			else
			{
				Check_Nodes_Against_Map((XmlDatabaseClass)GameObjectDatabases[marker], game_object_database, writeup, display_message_lists);
			}

			marker ++;
		}
		
		Look_For_Duplicates(display_message_lists);

		// Reports the member use counts gathered by the Check_Nodes_Against_Map calls above, so it
		// must follow them.
		Output_Key_Map_Param_Use("GameObjectParameterUse.xml", key_map_root);

		game_object_types = new ArrayList();

		// The map-usage list seeds the reference walk. A file that can't be read or has the wrong
		// root leaves the list empty, so every named top-level object is then written as obsolete.
		Load_Map_Game_Object_Types("MapFactionGameObjectTypes.xml", game_object_types, display_message_lists);

		Check_Nodes_For_Object_References(game_object_types, key_map_root, display_message_lists);

		return true;
	}

	/// <summary>
	/// Only databases tagged GameObjectType are checked. Depth 2 means that, from a root at depth
	/// 0, the members of each depth-1 object are compared.
	/// </summary>
	public void Look_For_Duplicates(ArrayList display_message_list)
	{
		for(int marker = 0;
			marker < GameObjectDatabases?.Count; marker++)
		{
			if(String.Compare((String)(((XmlDatabaseClass)GameObjectDatabases[marker]).Tag), "GameObjectType") == 0)
			{
				XmlDatabaseClass tdb = (XmlDatabaseClass)GameObjectDatabases[marker];

				Check_Node_For_Duplicates(tdb.Root, 2, display_message_list);
			}
		}
	}

	/// <summary>
	/// Descends until node.Depth reaches depth - 1, then compares the names of that node's element
	/// children. A repeat is flagged only when the first occurrence has no element children and is
	/// not named BehaviorType, so repeated blocks pass; both nodes get error code 3. Only the first
	/// occurrence is kept in the table, so a third copy is reported against the first.
	/// </summary>
	public void Check_Node_For_Duplicates(XmlNodeClass node, int depth, ArrayList display_message_list)
	{
		XmlNodeClass node1;
		XmlNodeClass node2;
		int marker;
	
		if(node.Depth < (depth - 1))
		{
			marker = 0;
			while(marker < node.Child_Count)
			{
				Check_Node_For_Duplicates(node[marker], depth, display_message_list);
				marker++;
			}

			return;
		}

		Hashtable ht = new Hashtable();

		for(marker=0; marker<node.Child_Count; marker++)
		{
			node1 = node[marker];

			if ((node2 = (XmlNodeClass)ht[node1.Name]) != null)
			{
				if (node2.Child_Count == 0)
				{
					if(String.Compare(node2.Name, "BehaviorType") != 0)
					{
						XmlAttributeClass attr;
					
						attr = null;
						string msg;
						XmlPathClass path;

						path = new XmlPathClass();
						path.Set_Path_From_Node(node);
						
						String name;
						name = "(none)";
						
						// The Name reported belongs to the parent, identifying which object holds
						// the duplicate.
						attr = node.get_Attribute("Name");
						if(attr != null)
						{
							name = attr.Value;
						}

						// The message gives the first occurrence's line before the later one.
						msg = String.Format("Error in file {0}, lines {1} and {2} ", node1.Database.Filename, node2.LineNumber, node1.LineNumber);
						msg += String.Format("Duplicate entries of \"{0}\" found in node: {1}, name={2} \r\n", node1.Name, path.Get_Path_Display_String(), name);
						
						display_message_list.Add(new DisplayMessageClass(msg, node1));
						node1.Error = 3;
						node2.Error = 3;
					}
				}
			}
			else
			{
				ht.Add(node1.Name, node1);
			}
		}
	}

	/// <summary>
	/// For each top-level object with a Variant_Of_Existing_Type element, copies in every member of
	/// the named base object that the variant lacks by element name. Copies are marked inherited,
	/// so Write_Node leaves them out of saved files and Add_Tree_Node_Child can group them. The
	/// base is the first top-level object with that Name, searched database by database in load
	/// order. A base that is itself a variant passes on its inherited members only if it was
	/// resolved earlier in this loop.
	/// </summary>
	public void Resolve_Object_Inheritance(ArrayList display_message_list)
	{
		XmlNodeClass node1;
		XmlNodeClass node2;
		XmlNodeClass node3;
		int marker2;
		int marker3;
		int marker;
		String error_message;
		XmlDatabaseClass database;

		marker=0;
		while(marker<GameObjectDatabases.Count)
		{
			database = (XmlDatabaseClass)(GameObjectDatabases[marker]);

			marker2=0;
			while(marker2 < database.Child_Count)
			{
				string name;
				string obj_name;
				XmlAttributeClass attr;

				node1 = database.get_Child(marker2);

				node3 = null;
				
				node3 = node1["Variant_Of_Existing_Type"];	

				// Trims the text so whitespace around it inside the element doesn't defeat the
				// Name lookup.
				if((node3 != null) && (node3.Element_Text != null))
				{
					name = node3.Element_Text.Trim();

					node2 = null;
					marker3 = 0;
					while(marker3 < GameObjectDatabases.Count)
					{
						node2 = ((XmlDatabaseClass)GameObjectDatabases[marker3]).Root.Get_Child("Name", name);
						if(node2 != null)
						{
							break;
						}

						marker3++;
					}

					// A missing base marks the Variant_Of_Existing_Type element with error code 2
					// and leaves the object unchanged.
					if(node2 == null)
					{
						attr = node1.get_Attribute("Name");
						if(attr != null)
						{
							obj_name = attr.Value;
						}
						else
						{
							obj_name = "(no name)";
						}
						
						error_message = String.Format("Object '{0}', Name='{1}' is a variant of '{2}' which couldn't be found!", node1.Name, obj_name, name);

						node3.Error = 2;
						display_message_list.Add(new DisplayMessageClass(String.Format("Error in file {0}, line {1}: {2}\r\n",
							database.Filename, node3.LineNumber, error_message), node3));
					}
					else
					{
						marker3=0;
						while(marker3 < node2.Child_Count)
						{
							// A member the variant already has by element name overrides the
							// base's. After one copy is added, later base members with the same
							// name are skipped too, and a second call adds nothing for names the
							// first call already filled.
							if(node1[node2[marker3].Name] == null)
							{
								XmlNodeClass newnode;
								newnode = new XmlNodeClass(node2[marker3]);
								Mark_Node_Inherited(newnode, true);

								node1.Add_Node(newnode);
							}

							marker3++;
						}
						node1.Recursive_Parent_Update(node1.Parent, node1.Depth, node1.Database);
					}
				}

				marker2++;
			}

			marker++;
		}
	}


	/// <summary>
	/// Adds one top-level tree node per database, labelled by filename and tagged with the database
	/// root at cross-reference depth 0. The lone "&lt;empty&gt;" child gives the node an expand
	/// button; Expand_Node clears it and builds the real children on demand.
	/// </summary>
	public void Generate_Tree_View_Nodes(TreeNodeCollection nodes, bool sort_file_list, bool show_comments, bool show_whitespace)
	{
		TreeNode node;
		XmlDatabaseClass database;
		int marker;

		for(int marker2=0; marker2<GameObjectDatabases?.Count; marker2++)
		{
			database = (XmlDatabaseClass)(GameObjectDatabases[marker2]);
			
			node = new TreeNode(database.Filename);
			node.Tag = new TreeTagClass(database.Root, 0);
			node.Nodes.Add(new TreeNode("<empty>"));

			if(database.Read_Only)
			{
				node.ImageIndex = (int)(NodeImageEnum.NODE_IMAGE_TOP_LEVEL_READONLY);
				node.SelectedImageIndex = (int)(NodeImageEnum.NODE_IMAGE_TOP_LEVEL_READONLY);
			}
			else
			{
				node.ImageIndex = (int)(NodeImageEnum.NODE_IMAGE_TOP_LEVEL);
				node.SelectedImageIndex = (int)(NodeImageEnum.NODE_IMAGE_TOP_LEVEL);
			}

			// Brown marks a file holding at least one top-level object flagged obsolete by the
			// last Analyze_Game_Objects run.
			if(Contains_Obsolete_Object_Type(database.Root))
			{
				Color c;
				c = Color.Brown;
				node.ForeColor = c;
			}
			
			if (sort_file_list == false)
		        {
			        nodes.Add(node); 
		        }
			else
			{
				DataMinerTagClass tag1;
				DataMinerTagClass tag2;

				tag2 = (DataMinerTagClass)(((TreeTagClass)(node.Tag)).Node.UserTag);

				// Inserts before the first existing node whose text doesn't sort before this
				// filename under the culture-sensitive String.Compare. For example, adding 'b.xml'
				// to 'a.xml', 'c.xml' stops at 'c.xml' and inserts at index 1.
				for(marker=0; marker<nodes.Count; marker++)
				{
					tag1 = (DataMinerTagClass)(((TreeTagClass)(nodes[marker].Tag)).Node.UserTag);

					if(String.Compare(nodes[marker].Text, node.Text) < 0)
					{ continue; }

					break;
				}

				nodes.Insert(marker, node);
			}
		}
	}

	/// <summary>
	/// Rebuilds a tree node's children from its XML node: first the node's own child nodes at the
	/// same cross-reference depth, then the nodes its DataMinerTagClass cross-references, one level
	/// deeper. Make_Tree_Node may return null to leave a node out. Children are never sorted by
	/// name here, only grouped by inherited status when sort_inherited is set.
	/// </summary>
	public void Expand_Node(TreeNode tree_node, bool sort_inherited, bool show_comments, bool show_whitespace)
	{
		TreeNode child;
		int xref_depth;
		int marker;
		
		TreeTagClass tag;

		XmlNodeClass node;
		DataMinerTagClass user_tag;
		
		// Clearing first drops the "<empty>" placeholder and any earlier expansion, so expanding
		// twice doesn't duplicate children.
		tree_node.Nodes.Clear();

		tag = (TreeTagClass)tree_node.Tag;
		xref_depth = tag.XRefDepth;

		node = tag.Node;
		user_tag = (DataMinerTagClass)node.UserTag;

		marker=0;
		while(marker<node.Node_Count)
		{
			child = Make_Tree_Node(node.get_Node(marker), xref_depth, sort_inherited, show_comments, show_whitespace);
			if(child != null)
			{
				Add_Tree_Node_Child(tree_node.Nodes, child, false, sort_inherited);
			}
			
			marker++;
		}
		
		if (user_tag != null)
		{
			marker=0;
			while(marker<user_tag.XRef_Count)
			{
				child = Make_Tree_Node(user_tag[marker], xref_depth+1, sort_inherited, show_comments, show_whitespace);
				if (child != null)
				{
					Add_Tree_Node_Child(tree_node.Nodes, child, false, sort_inherited);
				}

				marker++;
			}
		}
	}
	/// <summary>
	/// Runs the query over every node of every database and returns one ListViewItem per matching
	/// node. export_string gets the same table as text, values tab-separated and each row ending in
	/// CRLF, appended to whatever the caller passed in. A query with no value specs throws once any
	/// node matches, because column 0 is always read.
	/// </summary>
	public ArrayList Get_Table_As_ListViewItems(QueryClass query, ref String export_string)
	{
		ArrayList list_item_array = null;
		list_item_array = new ArrayList();
		
		int db_marker;
		
		db_marker = 0;
		while(db_marker < GameObjectDatabases.Count)
		{
			XmlDatabaseClass database;
			database = (XmlDatabaseClass)(GameObjectDatabases[db_marker]);
			Get_List_Items_For_Node(database.Root, query, ref list_item_array, ref export_string);

			db_marker++;
		}
		return list_item_array;
		
	}

	/// <summary>
	/// Reports every value found by valspec's path that no other node in any database carries. For
	/// each value, a text-matching spec is built and each database's child enumerator is scanned
	/// until some node other than the source matches. Values with no match get error code 6 and a
	/// message. Each value rescans all databases, so cost grows with values times nodes.
	/// </summary>
	public void Find_Unreferenced_Data(XmlValueSpecClass valspec, ArrayList display_message_list)
	{
		XmlNodeClass node;

		XmlDatabaseClass.ChildEnumerator en;
		XmlDatabaseClass.ChildEnumerator match_en;
		XmlValueSpecClass temp_valspec;

		string value;
		string message;

		int db_marker;
		int total_values;
		int unk_values;

		total_values = 0;
		unk_values = 0;

		message = "Unreferenced Values for path ";
		message += valspec.Path.Get_Path_Display_String();

		display_message_list.Add(new DisplayMessageClass(message));

		db_marker = 0;
		while(db_marker<GameObjectDatabases.Count)
		{
			en = new XmlDatabaseClass.ChildEnumerator(((XmlDatabaseClass)GameObjectDatabases[db_marker]).Root);
		
			node = valspec.Path.Find_Next(en);
			while(node != null)
			{
				// Nodes without a value are skipped and don't count toward the total.
				value = valspec.Get_Value(node);
				if(value != null)
				{
					total_values++;

					temp_valspec = new XmlValueSpecClass();
					temp_valspec.Match_Any_Text(value, true);

					int marker;
					bool found;

					found = false;
					marker=0;
					while((!found) && (marker<GameObjectDatabases.Count))
					{
						match_en = ((XmlDatabaseClass)(GameObjectDatabases[marker])).Get_Child_Enumerator();

						if(match_en.MoveNext())
						{
							do
							{
								if(temp_valspec.Matches(match_en.Current))
								{
									// Skipping the source node stops a value from counting as a
									// reference to itself.
									if((XmlNodeClass)match_en.Current != node)
									{
										found = true;
										break;
									}
								}
							}	while(match_en.MoveNext());
						}

						marker++;
					}

					if(!found)
					{
						string msg;

                        XmlDatabaseClass database;
                        database = node.Database;
                        msg = String.Format("Element: {0} File {1}, Line {2}\r\n", value, database.Filename, Convert.ToString(node.LineNumber));
						display_message_list.Add(new DisplayMessageClass(msg, node));
						node.Error = 6;
						unk_values++;

					}
				}

				node = valspec.Path.Find_Next(en);
			}

			db_marker++;
		}

		// For example, 40 values checked with 3 unreferenced means 37 were found elsewhere.
		display_message_list.Add(new DisplayMessageClass("==> Values Checked: " + Convert.ToString(total_values)));
		display_message_list.Add(new DisplayMessageClass("    Unreferenced: " + Convert.ToString(unk_values)));
	}

	/// <summary>
	/// Overwrites the database's own file. Returns false, with the exception text added to
	/// messages, only when the file can't be opened; errors while writing propagate. Write_Node
	/// skips inherited nodes, so variants are saved without their copied base members.
	/// </summary>
	public bool Write_Database(XmlDatabaseClass database, ref String messages)
	{
		XmlTextWriter xml_writer;
		
		int marker;

		xml_writer = null;
		
		try
		{
			xml_writer = new XmlTextWriter(database.Filename, null);
		}
		catch(Exception e)
		{
			messages += "Error writing '" + database.Filename + "': " + e.ToString();
			return false;
		}

		xml_writer.Formatting = Formatting.Indented;
		xml_writer.Indentation = 1;
		xml_writer.IndentChar = '\t';
		xml_writer.Namespaces = false;

		// WriteStartDocument emits the XML declaration first.
		xml_writer.WriteStartDocument();

		marker = 0;

		// A leading whitespace node is dropped so nothing comes before the first element after the
		// declaration. This reads database[0], so the database must hold at least one node.
		if(database[0].Node_Type == XmlNodeClassTypeEnum.WHITESPACE_NODE)
		{
			marker = 1;
		}
		
		while(marker < database.Node_Count)
		{
			Write_Node(database[marker], xml_writer);
			marker++;
		}

		xml_writer.Flush();
		xml_writer.Close();

		return true;
	}

	/// <summary>
	/// Moves each object's members into the BehaviorType block the member map assigns them, and out
	/// of blocks they don't belong to. Needs Analyze_Game_Objects to have loaded the map. Returns
	/// false when the database isn't tagged GameObjectType, the map lacks BehaviorTypeDefinitions,
	/// a member is listed under two behavior types, or an object has a BehaviorType block without a
	/// Name. Objects handled before such a failure keep their changes.
	/// </summary>
	public bool Correct_Behavior_Types(XmlDatabaseClass database, ArrayList display_message_list)
	{
		int marker;

		if (String.Compare((string)database.Tag, "GameObjectType") != 0)
		{
			display_message_list.Add(new DisplayMessageClass("Can't correct behavior types in non-GameObjectType databases"));
			return false;
		}

		XmlNodeClass bt_root;

		bt_root = null;
		marker = 0;
		while(marker < DatabaseKeyToMemberMaps.Child_Count)
		{
			if(String.Compare(DatabaseKeyToMemberMaps.Root[marker].Name, "BehaviorTypeDefinitions") ==
				0)
			{
				bt_root = DatabaseKeyToMemberMaps.Root[marker];
				break;
			}

			marker++;
		}

		if(bt_root == null)
		{
			display_message_list.Add(new DisplayMessageClass
				(
					String.Format
					(
						"Couldn't find behavior-type definitions in file {0}. Aborting Correct Behavior Types operation.\r\n",
						DatabaseKeyToMemberMaps.Filename
					)
				)
			);

			return false;
		}

		// Hashes behavior types by Name unless that is already done, so repeated calls don't
		// rebuild the hash.
		if((bt_root.AttributeHashName == null) || (String.Compare(bt_root.AttributeHashName, "Name") != 0))
		{
			bt_root.Add_Hashed_Child_Attribute("Name");
		}

		// The member-to-behavior-type table is built once and cached for later calls. Member names
		// are lower-cased, so lookups must lower-case too. A duplicate member stops the build and
		// discards the partial table.
		if(GameObjectMemberToBehaviorType == null)
		{
			GameObjectMemberToBehaviorType = new Hashtable();

			for(int marker2 = 0; marker2 < bt_root.Child_Count; marker2++)
			{
				string bt_name;
				XmlNodeClass child;

				child = bt_root[marker2];

				// Every behavior type and member entry must have a Name attribute; it is read
				// without a null check.
				bt_name = child.get_Attribute("Name").Value;

				for(marker = 0; marker < child.Child_Count; marker++)
				{
					string member_name;

					member_name = child[marker].get_Attribute("Name").Value.ToLower();
					
					if(GameObjectMemberToBehaviorType[member_name] != null)
					{
						display_message_list.Add(new DisplayMessageClass
							(
								String.Format
								(
									"Duplicate behavior type member: '{0}' - Can't complete operation!\r\n", member_name
								)
							)
						);

						GameObjectMemberToBehaviorType = null;
						return false;
					}

					GameObjectMemberToBehaviorType.Add(member_name, bt_name);
				}
			}
		}

		// Stops at the first object that fails, leaving later objects untouched.
		marker = 0;
		while(marker < database.Root.Child_Count)
		{
			if(!Correct_Behavior_Types_On_Object(database.Root[marker], display_message_list))
			{
				return false;
			}

			marker++;
		}

		return true;
	}

	/// <summary>
	/// Applies Fix_Formatting_On_Node to node, then walks its nodes: elements and comments are
	/// fixed recursively, and a single-line text node gets a space added at each end where missing,
	/// so "5" becomes " 5 ". Text containing line breaks is left alone. A text node must not be
	/// empty, since its first character is read.
	/// </summary>
	public void Fix_Formatting(XmlNodeClass node)
	{
		XmlNodeClass tempnode;
		XmlNodeClass newtempnode;
		int marker;
		int num_marker;
		int num_newlines;

		Fix_Formatting_On_Node(node);
		
		marker = 0;
		while(marker < node.Node_Count)
		{
			tempnode = node.get_Node(marker);

			switch(tempnode.Node_Type)
			{
				case XmlNodeClassTypeEnum.TEXT_NODE:
				/* check to make sure there's no \r\n's */
					if(Count_Carriage_Returns(tempnode.Text) == 0)
					{
						if(tempnode.Text[0] != ' ')
						{
							tempnode.Text = " " + tempnode.Text;
						}
						if(tempnode.Text[tempnode.Text.Length - 1] != ' ')
						{
							tempnode.Text = tempnode.Text + " ";
						}
					}
					break;

				case XmlNodeClassTypeEnum.TAG_WITH_CHILDREN_NODE:
				case XmlNodeClassTypeEnum.COMMENT_NODE:
					Fix_Formatting(tempnode);
					break;

				default:
					break;
			}

			marker++;
		}

	}

	/// <summary>
	/// Returns false for anything but an element with no element children; otherwise true unless it
	/// holds a comment or more than one text node. An element holding only whitespace nodes, or no
	/// nodes, also returns true, since no text node has to be found.
	/// </summary>
	public static bool Solo_Text_Node(XmlNodeClass node)
	{
		int marker;
		int num_text;

		if(node.Node_Type != XmlNodeClassTypeEnum.TAG_WITH_CHILDREN_NODE)
		{
			return false;
		}

		if(node.Child_Count != 0)
		{
			return false;
		}

		/* it's a tag with no children, with at least one text node of its own, any other text nodes */
		/* or recognized comment nodes mean that it's not a solo text node tag */
		num_text = 0;

		marker = 0;
		while(marker < node.Node_Count)
		{
			if(node.get_Node(marker).Node_Type == XmlNodeClassTypeEnum.COMMENT_NODE)
			{
				return false;
			}

			if(node.get_Node(marker).Node_Type == XmlNodeClassTypeEnum.TEXT_NODE)
			{
				num_text++;
				if(num_text > 1)
				{
					return false;
				}
			}

			marker++;
		}

		return true;
	}
	
	/// <summary>
	/// Sets the inherited flag on node and every node beneath it. A node without a tag gets a new
	/// DataMinerTagClass built with true, whatever inherited says.
	/// </summary>
	public static void Mark_Node_Inherited(XmlNodeClass node, bool inherited)
	{
		int marker;
		DataMinerTagClass tag;

		tag = (DataMinerTagClass)node.UserTag;
		if(tag == null)
		{
			node.UserTag = new DataMinerTagClass(true);
		}
		else
		{
			tag.Is_Inherited = inherited;
		}

		marker = 0;
		while(marker < node.Node_Count)
		{
			Mark_Node_Inherited(node.get_Node(marker), inherited);

			marker++;
		}

		return;
	}

	/// <summary>
	/// Builds a whitespace node that starts a new line indented by one tab per level of node.Depth.
	/// A start tag at depth 0 or 1 gets an extra blank line before it. For example depth 2 gives
	/// "\r\n\t\t", a depth-1 start tag gives "\r\n\r\n\t", and depth 0 adds no tabs.
	/// </summary>
	public static XmlNodeClass Create_Whitespace_For_Node (XmlNodeClass node, bool start_tag)
	{
		XmlNodeClass node2;
		string str;
		int marker;

		node2 = new XmlNodeClass(XmlNodeClassTypeEnum.WHITESPACE_NODE, node.Database, node, node.Depth);
		
		if(start_tag && (node.Depth <= 1))
		{
			node2.Text = "\r\n\r\n";
		}
		else
		{
			node2.Text = "\r\n";
		}

		if(node.Depth > 0)
		{
			str = node2.Text;
			for(marker=0; marker<node.Depth; marker++)
			{
				str += "\t";
			}

			node2.Text = str;
		}

		return node2;
	}
	
	/// <summary>
	/// Zero until Open_Game_Objects has created the list.
	/// </summary>
	public int Database_Count
	{
		get
		{
			return GameObjectDatabases?.Count ?? 0;
		}
	}

	/// <summary>
	/// Indexes databases in load order; i must be below Database_Count.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Database")]
	public XmlDatabaseClass this [int i]
	{
		get
		{
			return (XmlDatabaseClass)GameObjectDatabases[i];
		}
	}

	/// <summary>
	/// Walks every node of every database with ChildEnumerator and gives each a fresh
	/// DataMinerTagClass, replacing any tag it had.
	/// </summary>
	private void Prep_Data()
	{
		XmlNodeClass node;
		XmlDatabaseClass tdb;
		XmlDatabaseClass.ChildEnumerator en;

		
		for(int marker=0; marker<GameObjectDatabases?.Count; marker++)
		{
			tdb = (XmlDatabaseClass)GameObjectDatabases[marker];

			en = new XmlDatabaseClass.ChildEnumerator(tdb.Root);
			
			if(en.MoveNext())
			{
				do
				{
					node = en.Top.Node;
					node.UserTag = new DataMinerTagClass();
				}while(en.MoveNext());
			}
		}
	}

	/// <summary>
	/// Fixes one object, got. Returns false only for a BehaviorType block without a Name, which the
	/// first pass finds before any change is made.
	/// </summary>
	private bool Correct_Behavior_Types_On_Object(XmlNodeClass got, ArrayList display_message_list)
	{
		XmlNodeClass bt_node;
		XmlNodeClass target_node;
		XmlNodeClass member_node;
		int marker;
		int marker2;
		string bt_name;
		string member_bt_name;
		Hashtable object_behavior_types;
		XmlAttributeClass bt_attr;

		// First pass: indexes the object's own BehaviorType blocks by Name so members can be moved
		// into existing blocks (an inherited copy is never saved, so it is no target). A block
		// without a Name aborts the object. A duplicate name is reported, and only the first block
		// is used as a target.
		object_behavior_types = new Hashtable();

		marker = 0;
		while(marker < got.Child_Count)
		{
			// Casting UserTag assumes every child carries a DataMinerTagClass, which Prep_Data and
			// Add_Behavior_Type provide.
			if((String.Compare(got[marker].Name, "BehaviorType") == 0) && !((DataMinerTagClass)got[marker].UserTag).Is_Inherited)
			{
				bt_attr = got[marker].get_Attribute("Name");
				if(bt_attr == null)
				{
					display_message_list.Add(new DisplayMessageClass(
						String.Format(
							"Error: BehaviorType entry has no Name attribute! File: {0}," +
							" Line: {1}. Skipping this object!\r\n",
							got[marker].Database.Filename, got[marker].LineNumber)));

					return false;
				}

				// A duplicate is reported, and the object is still processed.
				if(object_behavior_types[bt_attr.Value] != null)
				{
					display_message_list.Add(new DisplayMessageClass(
						String.Format(
							"Error: Duplicate BehaviorType '{0}' found! File: {1}," +
							" Line {2}. Skipping this object!\r\n",
							bt_attr.Value, got[marker].Database.Filename, got[marker].LineNumber)));
				}
				else
				{
					object_behavior_types.Add(bt_attr.Value, got[marker]);
				}
			}

			marker++;
		}

		// Second pass over the object's own members. Inside a BehaviorType block, a member the map
		// doesn't list moves up to the object, and one listed under another type moves to that
		// type's block, which is created when missing. A member outside any block that the map
		// lists moves into its block the same way.
		marker = 0;
		while(marker < got.Child_Count)
		{
			member_node = got[marker];

			if(((DataMinerTagClass)member_node.UserTag).Is_Inherited == false)
			{
				if(String.Compare(member_node.Name, "BehaviorType") == 0)
				{
					bt_name = member_node.get_Attribute("Name").Value;

					for(marker2 = 0; marker2 < member_node.Child_Count; marker2++)
					{
						bt_node = member_node[marker2];
						// Lower-cases the element name to match the lower-cased map table.
						member_bt_name = (String)GameObjectMemberToBehaviorType[member_node[marker2].Name.ToLower()];
						if(member_bt_name == null)
						{
							display_message_list.Add
							(
								new DisplayMessageClass
								(
									String.Format("File: {0}, Line: {1} ", bt_node.Database.Filename, bt_node.LineNumber) +
									String.Format("- Moving {0} out of behavior type {1} in game object {2}.",
										bt_node.Name,
										bt_name,
										got.get_Attribute("Name").Value)
								)
							);

							// Removing shifts later members down, so marker2 steps back to revisit
							// the same index.
							Remove_Child_And_Whitespace(member_node, bt_node);
							marker2--;

							// The member is appended to got itself. got's loop reaches it again
							// later and leaves it there, because the map doesn't list it.
							Add_Child_And_Whitespace(got, bt_node);
						}
						else
						{
							if(String.Compare(bt_name, member_bt_name) != 0)
							{
								display_message_list.Add
								(
									new DisplayMessageClass
									(
										String.Format
										(
											"File: {0}, Line: {1} ",
											bt_node.Database.Filename,
											bt_node.LineNumber
										) +
										String.Format("- Moving {0} to behavior type {1} in game object {2}.",
											bt_node.Name,
											member_bt_name,
											got.get_Attribute("Name").Value
										)
									)
								);

								Remove_Child_And_Whitespace(member_node, bt_node);
								marker2--;
								
								// Only blocks indexed in the first pass, or created here, are
								// targets.
								target_node = (XmlNodeClass)object_behavior_types[member_bt_name];
								if(target_node == null)
								{
									display_message_list.Add(new DisplayMessageClass
										(
											String.Format
											(
												"File: {0}, Line: {1} ",
												bt_node.Database.Filename,
												bt_node.LineNumber
											) +
											String.Format
											(
												"- Adding behavior type {0} in game object {1}.\r\n",
												member_bt_name,
												got.get_Attribute("Name").Value
											)
										)
									);
									
									target_node = Add_Behavior_Type(got, member_bt_name);

									// Registering the new block makes later members of the same
									// type join it instead of creating another.
									object_behavior_types.Add(member_bt_name, target_node);
								}

								Add_Child_And_Whitespace(target_node, bt_node);
							}
						}
					}
				}
				else
				{
					member_bt_name = (String)GameObjectMemberToBehaviorType[member_node.Name.ToLower()];
					if(member_bt_name != null)
					{
						display_message_list.Add
						(
							new DisplayMessageClass
							(
								String.Format
								(
									"File: {0}, Line: {1} ",
									member_node.Database.Filename,
									member_node.LineNumber
								) +
								String.Format
								(
									"- Moving {0} to behavior type {1} in game object {2}.",
									member_node.Name,
									member_bt_name,
									got.get_Attribute("Name").Value
								)
							)
						);
					
						Remove_Child_And_Whitespace(got, member_node);

						// Removing from got shifts its later children down, so the outer index
						// steps back.
						marker--;

						bt_node = (XmlNodeClass)object_behavior_types[member_bt_name];
						if(bt_node == null)
						{
							display_message_list.Add
							(
								new DisplayMessageClass
								(
									String.Format
									(
										"File: {0}, Line: {1} ",
										member_node.Database.Filename,
										member_node.LineNumber
									) +
									String.Format
									(
										"- Adding behavior type {0} in game object {1}.\r\n",
										member_bt_name,
										got.get_Attribute("Name").Value
									)
								)
							);

							bt_node = Add_Behavior_Type(got, member_bt_name);

							object_behavior_types.Add(member_bt_name, bt_node);
						}

						// A block created here was appended to got, so the outer loop reaches it
						// later; its members already match its type and stay put.
						Add_Child_And_Whitespace(bt_node, member_node);
					}
				}
			}

			marker++;
		}

		return true;
	}

	/// <summary>
	/// Creates an empty BehaviorType element named behavior_type_name one level below parent_node,
	/// with a single whitespace node so its closing tag sits on its own line, and appends it with
	/// Add_Child_And_Whitespace. The fresh DataMinerTagClass lets the not-inherited checks cast its
	/// tag like any loaded node's.
	/// </summary>
	private XmlNodeClass Add_Behavior_Type(XmlNodeClass parent_node, string behavior_type_name)
	{
		XmlNodeClass node;
		XmlNodeClass whitespace_node;
		XmlAttributeClass attribute;

		node = new XmlNodeClass(XmlNodeClassTypeEnum.TAG_WITH_CHILDREN_NODE,
								parent_node.Database, parent_node, parent_node.Depth + 1);
		node.Name = "BehaviorType";
		attribute = new XmlAttributeClass();
		node.UserTag = new DataMinerTagClass();

		attribute.Name = "Name";
		attribute.Value = behavior_type_name;
		
		node.Add_Attribute(attribute);

		whitespace_node = Create_Whitespace_For_Node(node, false);
		node.Add_Node(whitespace_node);

		Add_Child_And_Whitespace(parent_node, node);

		return node;
	}

	/// <summary>
	/// Inserts child_node just before parent_node's last node, normally the whitespace before the
	/// closing tag, with an indenting whitespace node in front of it. For example nodes [ws, A,
	/// ws_end] give index 2 and become [ws, A, ws_new, child, ws_end]. An empty parent first gets
	/// closing-tag whitespace at index 0, and the child and its whitespace go in front of that. The
	/// database is marked modified.
	/// </summary>
	private void Add_Child_And_Whitespace(XmlNodeClass parent_node, XmlNodeClass child_node)
	{
		XmlNodeClass whitespace_node;
		int index;
		
		// The depth is set before the whitespace is built, because Create_Whitespace_For_Node
		// indents by it.
		child_node.Depth = parent_node.Depth + 1;

		index = parent_node.Node_Count - 1;
		if(index < 0)
		{
			index = 0;
			
			whitespace_node = Create_Whitespace_For_Node(parent_node, false);
			
			parent_node.Insert_Node(0, whitespace_node);
		}

		parent_node.Insert_Node(index, child_node);
		
		whitespace_node = Create_Whitespace_For_Node(child_node, true);
		
		parent_node.Insert_Node(index, whitespace_node);

		parent_node.Database.Modified = true;
	}

	/// <summary>
	/// Removes child_node and the whitespace node right before it, the pair
	/// Add_Child_And_Whitespace inserts, and marks the database modified. A child at index 0, or
	/// with no whitespace before it, loses nothing else.
	/// </summary>
	private void Remove_Child_And_Whitespace(XmlNodeClass parent_node, XmlNodeClass child_node)
	{
		int child_index;
		int white_index;

		child_index = parent_node.Index_Of_Node(child_node);
		if(child_index > 0)
		{
			white_index = child_index - 1;
			if(parent_node.get_Node(white_index).Node_Type == XmlNodeClassTypeEnum.WHITESPACE_NODE)
			{
				parent_node.get_Node(white_index).Remove();
			}
		}

		child_node.Remove();
		parent_node.Database.Modified = true;
	}
	
	/// <summary>
	/// Checks each top-level object's members against the class entry for the database's type. A
	/// member named BehaviorType isn't looked up itself; its children are checked instead. An
	/// object with no element children is checked as if it were a member.
	/// </summary>
	private void Check_Nodes_Against_Map(XmlDatabaseClass database_of_game_objects, XmlNodeClass key_map_table_node, string type_to_check, ArrayList display_message_list)
	{
		XmlNodeClass node;
		XmlNodeClass node2;
		XmlNodeClass tempnode;
		int marker;
		int marker2;

		for(marker = 0; marker < database_of_game_objects.Child_Count; marker++)
		{
			node = database_of_game_objects.get_Child(marker);

			if(node.Child_Count == 0)
			{
				Check_Param_Node(node, key_map_table_node, type_to_check, display_message_list);
			}
			else
			{
				for(marker2 = 0; marker2 < node.Child_Count; marker2++)
				{
					tempnode = node[marker2];

					if(String.Compare(tempnode.Name, "BehaviorType") == 0)
					{
						for(int marker3 = 0; marker3 < tempnode.Child_Count; marker3++)
						{
							Check_Param_Node(tempnode[marker3], key_map_table_node, type_to_check, display_message_list);
						}

						continue;
					}

					Check_Param_Node(tempnode, key_map_table_node, type_to_check, display_message_list);
				}
			}
		}
	}

	/// <summary>
	/// Looks up the lower-cased element name among the class's members. Unknown names get error
	/// code 1 and a message; known ones bump the member's UseCount for the usage report. The cast
	/// needs the tag Analyze_Game_Objects attaches to every member.
	/// </summary>
	private void Check_Param_Node(XmlNodeClass param_node, XmlNodeClass key_map_table_node, string type_to_check, ArrayList display_message_list)
	{
		XmlNodeClass node;
		XmlAttributeClass attr;
		string error_message;
		String str;

		str = param_node.Name.ToLower();
		node = key_map_table_node.Get_Child_Hashed_Attribute(str);
		if(node == null)
		{
			error_message = String.Format("XML Parameter '{0}' is not read by the '{1}' class in the game code. Typo in element name?",
											param_node.Name,
											type_to_check);

			Report_Error(param_node.Database, param_node, error_message, 1, display_message_list);
		}
		else
		{
			DatabaseMapTagClass tag;
			tag = (DatabaseMapTagClass)node.UserTag;
			tag.UseCount ++;
		}
	}

	/// <summary>
	/// With both flags false the child is appended. With sort_inherited, a non-inherited child goes
	/// before the first inherited node and an inherited child goes after every node, so own members
	/// stay above inherited ones. With sort, names are ordered by String.Compare within each group.
	/// Nodes without a DataMinerTagClass are stepped over.
	/// </summary>
	private void Add_Tree_Node_Child(TreeNodeCollection nodes, TreeNode child, bool sort, bool sort_inherited)
	{
		DataMinerTagClass child_tag, tag;
		int marker;

		if((sort == false) && (sort_inherited == false))
		{
			nodes.Add(child);
		}
		else
		{
			child_tag = (DataMinerTagClass)(((TreeTagClass)(child.Tag)).Node.UserTag);
			for(marker=0; marker<nodes.Count; marker++)
			{
				tag = (DataMinerTagClass)(((TreeTagClass)(nodes[marker].Tag)).Node.UserTag);

				if(sort_inherited == true)
				{
					if(((tag == null) || (child_tag == null)) ||
						((child_tag.Is_Inherited == true) && (tag.Is_Inherited == false)))
					{
						continue;
					}

					if((child_tag.Is_Inherited == false) && (tag.Is_Inherited == true))
					{
						break;
					}
				}
				
				// Unsorted children keep their order within their group.
				if((sort == false) || (String.Compare(nodes[marker].Text, child.Text) < 0))
				{ continue; }
				break;
			}

			nodes.Insert(marker, child);
		}
	}

	/// <summary>
	/// Records error_code on the node and adds a message naming the file and the node's line, with
	/// the node attached to the message.
	/// </summary>
	private void Report_Error(XmlDatabaseClass database, XmlNodeClass node, string error_message, int error_code, ArrayList display_message_list)
	{
		node.Error = error_code;

		display_message_list.Add(new DisplayMessageClass(String.Format("Error in file {0}, line {1}: {2}\r\n",
			database.Filename, node.LineNumber, error_message), node));
	}

	/// <summary>
	/// A path from the root is resolved with Find_XRefed_Node; otherwise the path is tried relative
	/// to start_node under each of the query's ForEach paths in order, and the first hit wins.
	/// Returns null when no node is found or the spec yields no value.
	/// </summary>
	private string Find_Value_In_Node(XmlNodeClass start_node, XmlValueSpecClass value_spec, QueryClass query)
	{
		XmlNodeClass node;
		int path_marker;

		string str;
		
		str = null;

		node = null;

		if(value_spec.Path.Is_Path_From_Root)
		{
			node = value_spec.Path.Find_XRefed_Node(start_node);
		}
		else
		{
			path_marker = 0;
			while(path_marker < query.Path_Count)
			{
				node = value_spec.Path.Find_Relative_To_Node(start_node, query[path_marker]);
				if(node != null)
				{
					break;
				}
				path_marker++;
			}
		}
		
		if(node != null)
		{
			str = value_spec.Get_Value(node);
		}

		return str;
	}

	/// <summary>
	/// Depth-first over node's descendants: each child matching any query path adds a row, and
	/// recursion continues into every child whether or not it matched, so nested matches also make
	/// rows. A missing value becomes "0". The item gets trimmed text but export_string gets the raw
	/// value; for example values "Tank " and null give item "Tank" | "0" and export "Tank \t0\r\n".
	/// </summary>
	private void Get_List_Items_For_Node(XmlNodeClass node, QueryClass query, ref ArrayList list_item_array, ref String export_string)
	{
		string temp;
		ListViewItem item;
		XmlNodeClass tempnode;
		int marker;
		int col_marker;

		marker = 0;
		while(marker < node.Child_Count)
		{
			tempnode = node[marker];

			if(query.Matches(tempnode))
			{
				
				item = new ListViewItem();

				temp = Find_Value_In_Node(tempnode, query.get_Value_Spec(0), query);
				if(temp != null)
				{
					item.Text = temp.Trim();
					export_string += temp;
				}
				else
				{
					item.Text = "0";
					export_string += "0";
				}

				col_marker = 1;
				while(col_marker < query.Value_Count)
				{
					temp = Find_Value_In_Node(tempnode, query.get_Value_Spec(col_marker), query);
					if(temp != null)
					{
						item.SubItems.Add(temp.Trim());
						export_string += "\t" + temp;
					}
					else
					{
						item.SubItems.Add("0");
						export_string += "\t0";
					}
					col_marker++;
					
				}

				list_item_array.Add(item);
				export_string += "\r\n";
			}

			Get_List_Items_For_Node(tempnode, query, ref list_item_array, ref export_string);


			marker++;
		}
	}

	/// <summary>
	/// Builds a value spec from the element_name child of an XRef entry: its path attribute gives
	/// the path, and its type attribute is TEXT or ATTRIBUTE, the latter also needing
	/// attribute_name. Any missing piece reports error code 5 against the XRef and returns null,
	/// leaving *parse_type as it was. Another type value is accepted without setting ValueType. The
	/// optional parse attribute picks COMMA_LIST or ITEM_COMMA_COUNT; anything else means no
	/// parsing.
	/// </summary>
	unsafe private XmlValueSpecClass Get_ValueSpec_From_Link(XmlDatabaseClass database, XmlNodeClass xref, string element_name, ArrayList display_message_list, DataMinerParseEnum *parse_type)
	{
		XmlAttributeClass attr;
		XmlValueSpecClass val_spec;
		XmlPathClass path;
		XmlNodeClass node;
		String writeup;

		node = xref[element_name];
		if(node == null)
		{
			writeup = String.Format("Can't find the '{0}' element in the XRef, skipping!", element_name);
			Report_Error(database, xref, writeup, 5, display_message_list);
			return null;
		}

		attr = node.get_Attribute("path");
		
		
		if(attr == null)
		{
			Report_Error(database, xref, "Can't find the 'path' attribute", 5, display_message_list);
			return null;
		}

		val_spec = new XmlValueSpecClass();
				
		path = new XmlPathClass();
		path.Set_Path_From_String(attr.Value);
		val_spec.Path = path;

		attr = node.get_Attribute("type");
		
		if(attr == null)
		{
			Report_Error(database, xref, "Can't find the 'type' attribute", 5, display_message_list);
			return null;
		}

		if(String.Compare(attr.Value, "TEXT") == 0)
		{
			val_spec.ValueType = ValueSpecType.VALUE_TYPE_TEXT;
		}
		else
		{
			if(String.Compare(attr.Value, "ATTRIBUTE") == 0)
			{
				val_spec.ValueType = ValueSpecType.VALUE_TYPE_ATTRIBUTE;
				
				attr = node.get_Attribute("attribute_name");

				if(attr == null)
				{
					Report_Error(database, xref, "Can't find the 'attribute_name' attribute", 5, display_message_list);
					return null;
				}

				val_spec.Match_Attribute(attr.Value);
			}
		}

		*parse_type = DataMinerParseEnum.PARSE_TYPE_NO_PARSE_NEEDED;

		attr = node.get_Attribute("parse");
		if(attr != null)
		{
			if(String.Compare(attr.Value, "COMMA_LIST") == 0)
			{
				*parse_type = DataMinerParseEnum.PARSE_TYPE_COMMA_LIST;
			}
			else
			{
				if(String.Compare(attr.Value, "ITEM_COMMA_COUNT") == 0)
				{
					*parse_type = DataMinerParseEnum.PARSE_TYPE_COMMA_LIST_COUNT;
				}
			}
		}

		return val_spec;

	}

	/// <summary>
	/// Returns the first node, searching databases in load order, whose value under val_spec equals
	/// find_value by the case-sensitive String.Compare; null when none does.
	/// </summary>
	private XmlNodeClass FindValspecAndValue(XmlValueSpecClass val_spec, String find_value)
	{
		
		XmlNodeClass current_node;

		int marker = 0;
		while(marker < GameObjectDatabases?.Count)
		{
			XmlDatabaseClass.ChildEnumerator match_en;
			String Value;

			match_en = new XmlDatabaseClass.ChildEnumerator(((XmlDatabaseClass)GameObjectDatabases[marker]).Root);
			current_node = val_spec.Path.Find_Next(match_en);
			while(current_node != null)
			{
				Value = val_spec.Get_Value(current_node);
				if((Value != null) && (String.Compare(find_value, Value) == 0))
				{
					return current_node;
				}
				current_node = val_spec.Path.Find_Next(match_en);
			}

			marker++;
		}

		return null;
	}

	/// <summary>
	/// Splits from_value on commas and cross-references from_node to the node each trimmed item
	/// names, found through to_val_spec; "A, B" looks up "A" and "B" separately. Items with no
	/// match are dropped without a message. from_node must carry a DataMinerTagClass.
	/// </summary>
	private void Parse_From_Comma_List(string from_value, XmlNodeClass from_node, XmlValueSpecClass to_val_spec)
	{
		String str;
		IEnumerator en;
		XmlNodeClass node;

		en = from_value.Split(",".ToCharArray()).GetEnumerator();

		if(en.MoveNext())
		{
			do
			{
				str = (String)en.Current;
				str = str.Trim();
				node = FindValspecAndValue(to_val_spec, str);

				if(node != null)
				{
					((DataMinerTagClass)from_node.UserTag).Add_XRef(node);
				}

			} while(en.MoveNext());
		}

	}

	/// <summary>
	/// Writes one node recursively. Child nodes whose tag marks them inherited are skipped, so
	/// copies added by Resolve_Object_Inheritance never reach the file; nodes with no tag, such as
	/// whitespace created during edits, are written.
	/// </summary>
	private void Write_Node(XmlNodeClass node, XmlTextWriter xml_writer)
	{
		switch(node.Node_Type)
		{
			case XmlNodeClassTypeEnum.TAG_WITH_CHILDREN_NODE:
				DataMinerTagClass tag;
				int marker;

				xml_writer.WriteStartElement(node.Name);

				marker = 0;
				while(marker < node.Attribute_Count)
				{
					xml_writer.WriteAttributeString(node.get_Attribute(marker).Name, node.get_Attribute(marker).Value);
					marker++;
				}
				
				marker = 0;
				while(marker < node.Node_Count)
				{
					tag = (DataMinerTagClass)node.get_Node(marker).UserTag;

					if(tag == null || tag.Is_Inherited == false)
					{
						Write_Node(node.get_Node(marker), xml_writer);
					}

					marker++;
				}

				xml_writer.WriteEndElement();
				break;

			case XmlNodeClassTypeEnum.COMMENT_NODE:
				xml_writer.WriteComment(node.Text);
				break;

			case XmlNodeClassTypeEnum.TEXT_NODE:
				xml_writer.WriteString(node.Text);
				break;

			case XmlNodeClassTypeEnum.WHITESPACE_NODE:
				xml_writer.WriteWhitespace(node.Text);
				break;

		}
	}

	/// <summary>
	/// Turns tabs and CRLF pairs into spaces, collapses runs of spaces to one and trims. For
	/// example "a\t\r\nb" becomes "a  b" and then "a b". A lone CR or LF is left as it is.
	/// </summary>
	private string Format_Whitespace(string str)
	{
		int marker;

		int num_in_a_row;
		num_in_a_row = 0;

		str = str.Replace("\t", " ");
		str = str.Replace("\r\n", " ");

		marker = 0;
		while(marker < str.Length)
		{
			if(str[marker] == ' ')
			{
				num_in_a_row++;

				if(num_in_a_row > 1)
				{
					// After a removal the next character slides into marker, so the index isn't
					// advanced.
					str = str.Remove(marker, 1);
					continue;
				}
			}
			else
			{
				num_in_a_row = 0;
			}
			
			marker++;
		}

		return str.Trim();
	}

	/// <summary>
	/// Makes whitespace visible: each space becomes 's', a tab becomes backslash-t plus a space,
	/// and CRLF becomes backslash-r backslash-n plus a space. Spaces are replaced first so the
	/// spaces these markers add survive. For example "a b\t" gives "asb\t " before the trim removes
	/// the trailing space.
	/// </summary>
	private string Translate_Whitespace(string str)
	{
		str = str.Replace(" ", "s");
		str = str.Replace("\t", "\\t ");
		str = str.Replace("\r\n", "\\r\\n ");

		return str.Trim();
	}

	/// <summary>
	/// Replaces the whitespace before node with indentation for its depth while keeping its number
	/// of line breaks, then does the same for the whitespace before its closing tag. Nothing
	/// changes when the node is first, has no whitespace before it, or is a comment on the same
	/// line as what precedes it. For example three CRLFs before a depth-2 node become "\r\n\t\t"
	/// with two CRLFs put in front, so the blank lines survive. A node with no line break before it
	/// is moved onto its own line.
	/// </summary>
	private void Fix_Formatting_On_Node(XmlNodeClass node)
	{
		int index;
		XmlNodeClass whitespace_node;
		XmlNodeClass new_whitespace;
		int num_crs;
		XmlAttributeClass attr;
		XmlPathClass path_from_root;
		string path_str;

		/* first - fix up white space before node */
		if(node.Parent != null)
		{
			index = node.Parent.Index_Of_Node(node);
			if((index <= 0) || (node.Parent.get_Node(index - 1).Node_Type != XmlNodeClassTypeEnum.WHITESPACE_NODE))
			{
				return;
			}

			num_crs = Count_Carriage_Returns(node.Parent.get_Node(index - 1).Text);

			/* don't correct whitespace preceding a comment that's not on its */
			/* own line - this allows users to have comments at the end of */
			/* individual scenario objects, better for visibility */
			if((node.Node_Type == XmlNodeClassTypeEnum.COMMENT_NODE) && (num_crs == 0))
			{
				return;
			}

			node.Database.Modified = true;
			// The parent's list is edited in place: the old whitespace is removed, then the new
			// one is inserted at the same index.
			node.Parent.Remove(node.Parent.get_Node(index - 1));
			whitespace_node = Create_Whitespace_For_Node(node, false);
			node.Parent.Insert_Node(index - 1, whitespace_node);
		}
		else
		{
			index = node.Database.Index_Of_Node(node);
			if((index <= 0) || (node.Database[index - 1].Node_Type != XmlNodeClassTypeEnum.WHITESPACE_NODE))
			{
				return;
			}

			num_crs = Count_Carriage_Returns(node.Database[index - 1].Text);

			/* don't correct whitespace preceding a comment that's not on its */
			/* own line - this allows users to have comments at the end of */
			/* individual scenario objects, better for visibility */
			if((node.Node_Type == XmlNodeClassTypeEnum.COMMENT_NODE) && (num_crs == 0))
			{
				return;
			}

			node.Database.Modified = true;
			whitespace_node = Create_Whitespace_For_Node(node, false);
			// Top-level nodes have no parent, so the database's own node list is edited.
			node.Database.Replace_Root_Node(node.Database[index - 1],
				whitespace_node);
		}
		

		// The new whitespace already holds one line break, so one fewer is added.
		num_crs--;
		if(num_crs > 0)
		{
			while(num_crs != 0)
			{
				whitespace_node.Text = "\r\n" + whitespace_node.Text;
				num_crs--;
			}

		}
		
		/* second - fix up white space before the closing tag */
		if(node.Node_Type == XmlNodeClassTypeEnum.TAG_WITH_CHILDREN_NODE)
		{
			// Only elements with element children have their closing tag re-indented; text-only
			// elements are left as they are.
			if(node.Child_Count > 0)
			{
				whitespace_node = node.get_Node(node.Node_Count-1);

				if(whitespace_node.Node_Type == XmlNodeClassTypeEnum.WHITESPACE_NODE)
				{
					num_crs = Count_Carriage_Returns(whitespace_node.Text);
					whitespace_node.Remove();

					// The new whitespace uses node.Depth tabs, lining the closing tag up with the
					// opening one.
					new_whitespace = Create_Whitespace_For_Node(node, false);
					node.Add_Node(new_whitespace);

					num_crs--;
					if(num_crs > 0)
					{
						while(num_crs != 0)
						{
							new_whitespace.Text = "\r\n" + new_whitespace.Text;
							num_crs--;
						}

					}

				}
			}
		}
	}

	/// <summary>
	/// Counts CRLF pairs. Searching again from index + 1 is enough because the next pair can't
	/// start inside the current one; "\r\n\r\n" finds 0 and 2, giving 2.
	/// </summary>
	private int Count_Carriage_Returns(string whitespace)
	{
		int index;
		int count;
		
		count = 0;

		index = whitespace.IndexOf("\r\n", 0);
		if(index != -1)
		{
			do
			{
				count ++;
				index = whitespace.IndexOf("\r\n", index + 1);
				
			} while(index != -1);
		}

		return count;
	}

	/// <summary>
	/// Starting from the map-usage types, follows every object-type reference to build the set of
	/// used types, then sorts each database's named top-level objects into a used report and an
	/// obsolete report. summary_list starts with the map types lower-cased and grows as
	/// Check_Object_Type_Parameters reaches new types; sorting it allows the binary search. Each
	/// named object's Is_Obsolete flag is set, which the tree view uses to colour files. Both
	/// reports overwrite their files in the working directory.
	/// </summary>
	private void Check_Nodes_For_Object_References(ArrayList map_game_object_types, XmlNodeClass key_map_root, ArrayList display_message_list)
		{
			XmlDatabaseClass database;
			XmlNodeClass object_node;
			int xml_database_marker;
			int marker;
			DataMinerTagClass tag;
			XmlAttributeClass attr;
			string str;
            StreamWriter unused_writer;
            StreamWriter used_writer;
			ArrayList summary_list;
			GameObjectTypeDatabaseClass go_type;
			GameObjectTypeDatabaseClass object_type;
			bool is_test_database;

			summary_list = new ArrayList();

			marker = 0;
			while(marker < map_game_object_types.Count)
			{
				go_type = (GameObjectTypeDatabaseClass)map_game_object_types[marker];
				// Contains and BinarySearch compare only the type name, so the database part of an
				// entry never affects membership.
				if (!summary_list.Contains(go_type))
				{
					summary_list.Add(new GameObjectTypeDatabaseClass(go_type.Database, go_type.Type.ToLower()));
				}
				marker ++;
			}

			marker = 0;
			while(marker < map_game_object_types.Count)
			{
				GameObjectTypeDatabaseClass type = (GameObjectTypeDatabaseClass)map_game_object_types[marker];

				// Each call walks one type's parameters and recursively adds the types they
				// reference to summary_list.
				Check_Object_Type_Parameters(type.Type, key_map_root, summary_list, display_message_list);
				marker++;
			}

			summary_list.Sort();

			unused_writer = new StreamWriter("ObsoleteGameObjectTypes.xml", false);
			used_writer = new StreamWriter("UsedGameObjectTypes.xml", false);

			unused_writer.WriteLine("<?xml version=\"1.0\" ?>");
			used_writer.WriteLine("<?xml version=\"1.0\" ?>");

			unused_writer.WriteLine("<ObsoleteObjectTypes>");
			used_writer.WriteLine("<UsedObjectTypes>");

			for(xml_database_marker = 0; xml_database_marker<GameObjectDatabases?.Count; xml_database_marker++)
			{
				database = (XmlDatabaseClass)(GameObjectDatabases[xml_database_marker]);

				for(marker = 0; marker<database.Child_Count; marker++)
				{
					object_node = database.get_Child(marker);
					tag = (DataMinerTagClass)object_node.UserTag;
					
					attr = object_node.get_Attribute("Name");
					if(attr != null)
					{
						str = attr.Value;
						object_type = new GameObjectTypeDatabaseClass(database.Filename, str.ToLower());
						is_test_database = false;
						XmlNodeClass test_node = (XmlNodeClass)GameObjectTypeNameToData[object_type.Type.ToLower()];
						// IsTest is true when the element the name index holds for this type has a
						// name starting with X99, ignoring case.
						if (test_node != null)
						{
							if (test_node.Name.StartsWith("X99", true, null))
							{
								is_test_database = true;
							}
						}

						// A negative result means the type was never reached from the map-usage
						// list.
						if(summary_list.BinarySearch(object_type ) < 0)
						{
							unused_writer.WriteLine("\t<GameObjectTypeData Type=\"{0}\" Database=\"{1}\" IsTest=\"{2}\" />",  object_type.Type, object_type.Database, is_test_database);
							tag.Is_Obsolete = true;
						}
						else
						{
							used_writer.WriteLine("\t<GameObjectTypeData Type=\"{0}\" Database=\"{1}\" IsTest=\"{2}\" />",  object_type.Type, object_type.Database, is_test_database);
							tag.Is_Obsolete = false;
						}



					}
				}
			}

			unused_writer.WriteLine("</ObsoleteObjectTypes>");
			used_writer.WriteLine("</UsedObjectTypes>");
			
			unused_writer.Close();
			used_writer.Close();
		}

		/// <summary>
		/// Finds the object named object_type in the name index, then the class entry for its
		/// database's Tag, and checks each of its members for references. Objects whose element
		/// name starts with X99, ignoring case, are skipped. A missing entry adds a message and
		/// ends the walk for that type.
		/// </summary>
		private void Check_Object_Type_Parameters(String object_type, XmlNodeClass key_map_root, ArrayList game_object_types, ArrayList display_message_list)
		{
			XmlNodeClass object_node;
			XmlNodeClass key_map_class;
			XmlNodeClass temp;
			String writeup = null;
			String object_node_database;
			int marker;
			String type = object_type.ToLower();

			object_node = (XmlNodeClass)GameObjectTypeNameToData[type];

			if(object_node == null)
			{
				display_message_list.Add(new DisplayMessageClass
					(
						writeup + "Couldn't find '" + object_type + "' entry in the game object type name to data hashtable. Aborting."
					)
				);

				return;
			}

			object_node_database = (String)(object_node.Database.Tag);

			key_map_class = key_map_root.Get_Child_Hashed_Attribute(object_node_database);

			if(key_map_class == null)
			{
				display_message_list.Add(new DisplayMessageClass
					(
						writeup + "Couldn't find '" + object_node_database + "' entry in the game code's data definitions. Aborting."
					)
				);

				return;
			}

			if(object_node.Name.StartsWith("X99", true, null))
			{
				return;
			}

			for(marker = 0; marker<object_node.Child_Count; marker++)
			{
				temp = object_node[marker];
				Check_Param_Node_For_Object_References(temp, key_map_root, key_map_class, object_node_database, object_node.Database.Filename, game_object_types, display_message_list);
			}
		}


		/// <summary>
		/// Elements with children are descended into, so members inside BehaviorType blocks are
		/// checked. A leaf whose lower-cased name is a class member and which has text is parsed by
		/// the member's Type attribute, which must be present and a valid unsigned integer. Each
		/// referenced type goes through Add_Object_Type_If_Needed; cases that only break add
		/// nothing.
		/// </summary>
		private void Check_Param_Node_For_Object_References(XmlNodeClass param_node, XmlNodeClass key_map_root, XmlNodeClass key_map_table_node, string type_to_check, string database_filename, ArrayList game_object_types, ArrayList display_message_list)
		{
			XmlNodeClass node;
			string param_node_name;
			string writeup;
			string writeup2;
			char comma;
			char newline;
			uint parameter_type;

			if(param_node.Child_Count > 0)
			{
				for(int marker = 0; marker < param_node.Child_Count; marker++)
				{
					XmlNodeClass temp = (XmlNodeClass)(param_node[marker]);
					Check_Param_Node_For_Object_References(temp, key_map_root, key_map_table_node, type_to_check, database_filename, game_object_types, display_message_list);
				}
				return;
			}

			param_node_name = param_node.Name.ToLower();
			node = key_map_table_node.Get_Child_Hashed_Attribute(param_node_name);
            if (node == null)
			{
				return;
			}
			if (param_node.Element_Text == null)
			{
				return;
			}
			writeup = (String)(param_node.Element_Text);

            writeup = writeup.Trim();

			parameter_type = uint.Parse((String)(node.get_Attribute("Type").Value));
			
			char[] separator;
			separator = new char[1];
			String writeup1;

			switch(parameter_type)
			{
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE):
				{
					Add_Object_Type_If_Needed(writeup, database_filename, key_map_root, game_object_types, display_message_list);
					break;
				}

				// Every comma-separated item is a type: "A, B" adds A and B.
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST):
				{
					string[] result_strings;
					IEnumerator marker;

					separator[0] = ',';
					result_strings = writeup.Split(separator);
					if(result_strings.Length <= 0)
					{
						break;
					}

					marker = (IEnumerator)result_strings.GetEnumerator();
					if(marker.MoveNext() == false)
					{
						break;
					}
				
					do
					{
						writeup1 = (String)marker.Current;
						writeup1 = writeup1.Trim();
						Add_Object_Type_If_Needed(writeup1, database_filename, key_map_root, game_object_types, display_message_list);
					}while(marker.MoveNext());
					break;
				}

				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_2):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_3):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_4):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_5):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_6):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_7):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_8):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_9):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_10):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_11):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_12):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_13):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_14):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_15):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_16):
					break;

				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPES_USING_BEHAVIOR):
					break;

				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_PLAYER):
					break;

				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST):
					break;

				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_2):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_3):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_4):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_5):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_6):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_7):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_8):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_9):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_10):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_11):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_12):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_13):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_14):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_15):
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_AND_FLOAT_LIST_16):
					break;

				// Needs an even count of at least two items and adds the second of each pair. The
				// first MoveNext lands on item 0, and each pass steps once to reach and add an odd
				// item, then once more past the next even item. For example "X, A, Y, B" adds A
				// and B.
				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_LIST_PAIR_LIST):
				{
					separator = new char[1];
					separator[0] = ',';
					string[] result_strings2;
			
					result_strings2 = writeup.Split(separator);
					int resres;
					resres = result_strings2.Length;
					if(resres <= 0)
					{
						break;
					}
					if(resres < 2)
					{
						break;
					}

					if((resres % 2) != 0)
					{
						break;
					}
					IEnumerator marker3;
					marker3 = (IEnumerator)result_strings2.GetEnumerator();
					if(marker3.MoveNext() == false)
					{
						break;
					}
				
					do
					{
						if (!marker3.MoveNext())
						{
							break;
						}
						writeup2 = (String)marker3.Current;
						writeup2 = writeup2.Trim();
						Add_Object_Type_If_Needed(writeup2, database_filename, key_map_root, game_object_types, display_message_list);
					}while(marker3.MoveNext());
					break;
				}

				case (uint)(GameObjectParameterTypeEnum.TYPE_LIST_PAIR_LIST):
					break;

				// Needs at least two items; only the second is treated as a type, so "5, Tank, 3"
				// adds Tank.
				case (uint)(GameObjectParameterTypeEnum.OBJECT_ASSIGN_VALUE_LIST):
				{
					string[] result_strings;
					comma = ',';
					result_strings = writeup.Split(comma);
					int res;
					res = result_strings.Length;
					if(res <= 0)
					{
						break;
					}

					if(res < 2)
					{
						break;
					}

					IEnumerator marker2;
					marker2 = (IEnumerator)result_strings.GetEnumerator();
					marker2.MoveNext();
					marker2.MoveNext();

					writeup1 = (String)marker2.Current;
					
					writeup1 = writeup1.Trim();
					Add_Object_Type_If_Needed(writeup1, database_filename, key_map_root, game_object_types, display_message_list);
					break;
				}

				case (uint)(GameObjectParameterTypeEnum.OBJECT_TYPE_WITHOUT_BP):
					break;

				// Needs at least two items; only the first is treated as a type, so "Tank, 2" adds
				// Tank.
				case (uint)(GameObjectParameterTypeEnum.OBJECT_AND_MUL_WITHOUT_BP):
				{
					string[] result_strings;
					comma = ',';
					result_strings = writeup.Split(comma);
					int resultres;
					resultres = result_strings.Length;
					if (resultres<= 0)
					{
						break;
					}
					if(resultres < 2)
					{
						break;
					}
					IEnumerator marker3;
					marker3 = (IEnumerator)result_strings.GetEnumerator();
					marker3.MoveNext();

					writeup1 = (String)marker3.Current;

					writeup1 = writeup1.Trim();
					Add_Object_Type_If_Needed(writeup1, database_filename, key_map_root, game_object_types, display_message_list);
					break;
				}

				case (uint)(GameObjectParameterTypeEnum.TYPE_AND_OP_TYPE_LIST_PAIR_LIST):
					break;


				case (uint)(GameObjectParameterTypeEnum.MODE_TYPE):
				case (uint)(GameObjectParameterTypeEnum.VEHICLE_TYPE):
				case (uint)(GameObjectParameterTypeEnum.EQUIPMENT_TYPE):
				case (uint)(GameObjectParameterTypeEnum.WEAPON_TYPE):
				case (uint)(GameObjectParameterTypeEnum.OTHER_TYPE):
				default:
					break;
			}
		}

		/// <summary>
		/// Adds the lower-cased type and walks its parameters only the first time it is seen, which
		/// also ends cycles: if A references B and B references A, the second visit to A finds it
		/// already in the list and returns.
		/// </summary>
		private void Add_Object_Type_If_Needed(string object_type, string database_filename, XmlNodeClass key_map_root, ArrayList game_object_types, ArrayList display_message_list)
		{
			GameObjectTypeDatabaseClass type = new GameObjectTypeDatabaseClass(database_filename, object_type.ToLower());
			if (!game_object_types.Contains(type))
			{
				game_object_types.Add(type);
				Check_Object_Type_Parameters(type.Type, key_map_root, game_object_types, display_message_list);
			}
		}

		/// <summary>
		/// Reads the map-usage list, whose root must be MapFactionGameObjectTypes, adding a
		/// Database and Type pair per child unless the indexed object for that type has a name
		/// starting with X99. Types missing from the name index are still added. It then reloads
		/// the same file with XmlDocument and transforms it with MapObjectUsageInfoTransform.xslt
		/// into MapObjectAudit.html; only loading the document is caught, so stylesheet and
		/// transform errors reach the caller.
		/// </summary>
		private bool Load_Map_Game_Object_Types(string filename, ArrayList game_object_types, ArrayList display_message_list)
		{
			XmlDatabaseClass database;
			XmlNodeClass node;
			string str0;
			str0 = null;
			
			database = new XmlDatabaseClass();
			str0 = "";

			if(!database.Read(filename, ref str0))
			{
				display_message_list.Add(new DisplayMessageClass(str0));
				return false;
			}

			if(String.Compare(database.Root.Name, "MapFactionGameObjectTypes") != 0)
			{
				display_message_list.Add(new DisplayMessageClass("Error: File doesn't appear to contain a list game object type info. Aborting."));
				return false;
			}
			
			IEnumerator en;
			XmlAttributeClass attr1;
			XmlAttributeClass attr2;
			XmlNodeClass tno;

			en = database.Root.Get_Child_Enumerator();
			if(en.MoveNext())
			{
				do
				{
					node = (XmlNodeClass)en.Current;
					attr2 = node.get_Attribute("Database");

					if(attr2 == null)
					{
						Report_Error(database, node, "Couldn't find a database attribute! Skipping.", 4, display_message_list);
					}
					else
					{
						attr1 = node.get_Attribute("Type");
						if(attr1 == null)
						{
							Report_Error(database, node, "Couldn't find a database attribute! Skipping.", 4, display_message_list);
						}
						else
						{
							tno = (XmlNodeClass)GameObjectTypeNameToData[attr1.Value.ToLower()];
							if((tno == null) || (!tno.Name.StartsWith("X99", true, null)))
							{
								// Types keep their original case here; the caller lower-cases them
								// when it builds its summary.
								game_object_types.Add(new GameObjectTypeDatabaseClass(attr2.Value, attr1.Value));
							}
						}
					}
				} while(en.MoveNext());
			}


			System.Xml.XmlDocument doc = null;
			try
			{
				doc = new XmlDocument();
				// A null resolver stops the load from fetching external resources such as a DTD.
				doc.XmlResolver = null;
				doc.Load(filename);
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.Message);
				return false;
			}
			XPathNavigator nav = doc.CreateNavigator();
			nav.MoveToRoot();

			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load("MapObjectUsageInfoTransform.xslt");

			XmlTextWriter writer = new XmlTextWriter("MapObjectAudit.html", System.Text.Encoding.UTF8);

			writer.Formatting = Formatting.Indented;

			xslt.Transform(nav, null, writer);

			writer.Close();

			return true;
		}

		/// <summary>
		/// Maps each top-level object's lower-cased Name to its node. A name already present raises
		/// ArgumentException, which is swallowed, so the first definition loaded wins.
		/// </summary>
		private void Setup_Game_Object_Type_Hash(XmlDatabaseClass database_of_game_objects)
		{
			XmlNodeClass go_node;
			int marker;

			marker = 0;
			while(marker < database_of_game_objects.Child_Count)
			{
				XmlAttributeClass attr;
				go_node = database_of_game_objects.get_Child(marker);
				attr = go_node.get_Attribute("Name");
				if(attr != null)
				{
					String name = attr.Value.ToLower();
					try
					{
						GameObjectTypeNameToData.Add(name, go_node);
					}
					catch(ArgumentException)
					{
					}
				}
				marker++;
			}
		}

		/// <summary>
		/// Checks only node's direct children, so for a database root it asks whether any top-level
		/// object is flagged obsolete.
		/// </summary>
		private bool Contains_Obsolete_Object_Type(XmlNodeClass node)
		{
			int marker;
			DataMinerTagClass tag;
			marker = 0;
			while(marker < node.Child_Count)
			{
				tag = (DataMinerTagClass)(node[marker].UserTag);
				if((tag != null) && (tag.Is_Obsolete == true))
				{
					return true;
				}
				marker++;
			}
			return false;
		}
		
		/// <summary>
		/// Gives each child of database_node a fresh DatabaseMapTagClass, resetting use counts the
		/// same way Analyze_Game_Objects does for each class's members.
		/// </summary>
		private void Setup_Parameter_Reference_Count(XmlNodeClass database_node)
		{
			XmlNodeClass node;
			TagClass tag;
			
			int marker = 0;
			while(marker < database_node.Child_Count)
			{
				node = database_node[marker];
				tag = new DatabaseMapTagClass();

				database_node[marker].UserTag = tag;
	
				marker ++;
			}
		}

		/// <summary>
		/// Writes each mapped class, with its members that have Name, CodeName and a tag, and their
		/// use counts, to out_file_name. That file is then transformed with
		/// GameObjectParameterTransform.xslt into UnusedParameters.html. Member names come out
		/// lower-cased because Analyze_Game_Objects lowered them.
		/// </summary>
		private void Output_Key_Map_Param_Use(String out_file_name, XmlNodeClass key_map_root)
		{
			XmlNodeClass class_node;
			int marker;
			XmlNodeClass param_node;
			XmlAttributeClass attr1;
			XmlAttributeClass attr2;
			XmlAttributeClass attr3;
			DatabaseMapTagClass tag;

			// The file is overwritten and must be closed before XmlDocument reads it back below.
			StreamWriter writer = new StreamWriter(out_file_name, false);
			writer.WriteLine("<?xml version=\"1.0\" ?>");
			writer.WriteLine("<DatabaseMapParameterCount>");

			for(int marker2 = 0; marker2<key_map_root.Child_Count; marker2++)
			{
				class_node = key_map_root[marker2];

				attr1 = class_node.get_Attribute("Name");
				if(attr1 != null)
				{
					writer.WriteLine("\t<MappedClass Name=\"{0}\">", attr1.Value);

					marker = 0;
					while(marker < class_node.Child_Count)
					{
						param_node = class_node[marker];
						attr2 = param_node.get_Attribute("Name");
						attr3 = param_node.get_Attribute("CodeName");
						if((attr2 != null) && (attr3 != null))
						{
							tag = (DatabaseMapTagClass)(param_node.UserTag);
							if(tag != null)
							{
								writer.WriteLine("\t\t<Parameter Name=\"{0}\" CodeName=\"{1}\" UseCount=\"{2}\" />", attr2.Value, attr3.Value, tag.UseCount);
							}
						}

						marker++;
					}


					writer.WriteLine("\t</MappedClass>");
				}
			}

			writer.WriteLine("</DatabaseMapParameterCount>");
			
			writer.Close();

			
			System.Xml.XmlDocument doc = null;
			try
			{
				doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(out_file_name);
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.Message);
				return;
			}
			XPathNavigator nav = doc.CreateNavigator();
			nav.MoveToRoot();

			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load("GameObjectParameterTransform.xslt");

			XmlTextWriter xwriter = new XmlTextWriter("UnusedParameters.html", System.Text.Encoding.UTF8);

			xwriter.Formatting = Formatting.Indented;

			xslt.Transform(nav, null, xwriter);

			xwriter.Close();
		}

		/// <summary>
		/// Pairs a database filename with a game object type. Equals and CompareTo use only the
		/// type name, so ArrayList Contains and BinarySearch treat two entries with the same type
		/// as one whatever their database. Both throw ArgumentException for objects of any other
		/// type.
		/// </summary>
		private class GameObjectTypeDatabaseClass : IComparable
		{

			public GameObjectTypeDatabaseClass(GameObjectTypeDatabaseClass rhs)
			{
				ObjectType = rhs.ObjectType;
				ObjectTypeXmlDatabase = rhs.ObjectTypeXmlDatabase;
			}
			public GameObjectTypeDatabaseClass(string object_type_xml_database, string object_type)
			{
				ObjectTypeXmlDatabase = object_type_xml_database;
				ObjectType = object_type;
			}

			public GameObjectTypeDatabaseClass()
			{
				ObjectTypeXmlDatabase = null;
				ObjectType = null;
			}

			public override bool Equals(object obj)
			{
				if(obj.GetType() == typeof(GameObjectTypeDatabaseClass))
				{
					GameObjectTypeDatabaseClass rhs = obj as GameObjectTypeDatabaseClass;
					return (this.ObjectType == rhs.ObjectType);
				}
				else
				{
					throw new ArgumentException("obj is not a GameObjectTypeDatabaseClass");
				}
			}

			public virtual int CompareTo(object obj)
			{
				if(obj.GetType() == typeof(GameObjectTypeDatabaseClass))
				{
					GameObjectTypeDatabaseClass rhs = obj as GameObjectTypeDatabaseClass;
					return (this.ObjectType.CompareTo(rhs.ObjectType));
				}
				else
				{
					throw new ArgumentException("obj is not a GameObjectTypeDatabaseClass");
				}
			}

			public String Database
			{
				get { return this.ObjectTypeXmlDatabase;}
				set { this.ObjectTypeXmlDatabase = value;}
			}

			public String Type 
			{
				get { return this.ObjectType;}
				set { this.ObjectType = value;}
			}

			String ObjectTypeXmlDatabase;
			String ObjectType;

		}

	/// <summary>
	/// Holds a table query: ForEach paths choose which nodes become rows, and value specs, in
	/// order, become the columns. Modified records edits to values or paths since the last Save or
	/// Load; Add_Path, Clear_Paths and Clear_Values leave it unchanged.
	/// </summary>
	public class QueryClass
	{
		ArrayList ForEachList;

		ArrayList ValueList;

		bool Modified;

		/// <summary>
		/// Copies are shallow: new lists holding the same path and spec objects, so editing a
		/// shared spec shows in both queries.
		/// </summary>
		public QueryClass(QueryClass val)
		{
			Copy(val);
		}

		public QueryClass()
		{
			ForEachList = new ArrayList();
			ValueList = new ArrayList();
			Modified = false;
		}
						
		public XmlValueSpecClass get_Value_Spec(int i)
		{
			return (XmlValueSpecClass)ValueList[i];
		}
		
		public void set_Value_Spec(int i, XmlValueSpecClass val)
		{
			ValueList[i] = val;	
			Modified = true;
		}

		public int Value_Count
		{
			get{ return ValueList?.Count ?? 0; }
		}

		public int Path_Count
		{
			get{ return ForEachList?.Count ?? 0; }
		}

		[System.Runtime.CompilerServices.IndexerName("Path")]
		public XmlPathClass this[int i]
		{
			get{ return (XmlPathClass)ForEachList[i];}
			set{ ForEachList[i] = value; Modified = true; }
		}

		public ArrayList Paths
		{
			get{ return ForEachList;}
		}

		public bool Is_Modified()
		{
			return Modified;
		}
		public void Add_Path(XmlPathClass new_path)
		{
			ForEachList.Add(new_path);
		}

		public void Clear_Paths()
		{
			ForEachList.Clear();
		}


		public void Clear_Values()
		{
			ValueList.Clear();
		}
		
		public void Delete_Value(int i)
		{
			ValueList.RemoveAt(i);
			Modified = true;
		}

		/// <summary>
		/// A node matches when any ForEach path matches it; a query with no paths matches nothing.
		/// </summary>
		public bool Matches(XmlNodeClass node)
		{
			for(int marker=0; marker<ForEachList?.Count; marker++)
			{
				if(((XmlPathClass)ForEachList[marker]).Matches(node))
				{
					return true;
				}
			}
			return false;
		}

		public void Swap_Values(int a, int b)
		{
			XmlValueSpecClass temp;

			temp = (XmlValueSpecClass)ValueList[a];
			ValueList[a] = (XmlValueSpecClass)ValueList[b];
			Modified = true;
			ValueList[b] = temp;
			Modified = true;

		}

		/// <summary>
		/// A negative position appends; otherwise the text spec is inserted there, shifting later
		/// columns right.
		/// </summary>
		public void Add_Value(XmlBasePathClass new_path, int position)
		{
			XmlValueSpecClass temp;
			temp = new XmlValueSpecClass();
			temp.ValueType = ValueSpecType.VALUE_TYPE_TEXT;
			temp.Match_Path(new_path);

			if(position < 0)
			{
				ValueList.Add(temp);
			}
			else
			{
				ValueList.Insert(position, temp);
			}

			Modified = true;
			
		}

		public void Add_Attribute_Value(XmlBasePathClass new_path, string attribute_name, int position)
		{
			XmlValueSpecClass temp;
			temp = new XmlValueSpecClass();
			temp.ValueType = ValueSpecType.VALUE_TYPE_ATTRIBUTE;
			temp.Match_Path(new_path);
			temp.Match_Attribute(attribute_name);

			if(position < 0)
			{
				ValueList.Add(temp);
			}
			else
			{
				ValueList.Insert(position, temp);
			}

			Modified = true;
		}

		/// <summary>
		/// Overwrites filename with a DataMinerQuery element holding each path followed by each
		/// value spec, then clears Modified. Only failure to open the file is caught and reported.
		/// </summary>
		public bool Save(String filename, ref String messages)
		{
			XmlTextWriter xml_writer;

			int marker;

			xml_writer = null;
		
			try
			{
				xml_writer = new XmlTextWriter(filename, null);
			}
			catch(Exception e)
			{
				messages += "Error writing query file '" + filename + "': " + e.ToString();
				return false;
			}

			xml_writer.Formatting = Formatting.Indented;
			xml_writer.Indentation = 1;
			xml_writer.IndentChar = '\t';
			xml_writer.Namespaces = false;

			xml_writer.WriteStartDocument();

			xml_writer.WriteStartElement("DataMinerQuery");

			marker = 0;

			while(marker < ForEachList?.Count)
			{
				((XmlPathClass)ForEachList[marker]).Save(xml_writer);
				marker++;
			}

			marker = 0;

			while(marker < ValueList?.Count)
			{
				((XmlValueSpecClass)ValueList[marker]).Save(xml_writer);
				marker ++;
			}

			xml_writer.WriteEndElement();

			xml_writer.Flush();
			xml_writer.Close();

			Modified = false;

			return true;

		}

		/// <summary>
		/// Reads every XmlPath and XmlValueSpec element in the file, each loaded by its own class
		/// from the shared reader. Items are appended to the query's existing paths and values,
		/// which are not cleared first. Any failure returns false; a thrown exception replaces
		/// messages instead of adding to it.
		/// </summary>
		public bool Load(string filename, ref String messages)
		{
			XmlTextReader xml_reader = null;

			messages = "";
			messages += "Loading DataMiner Query File: " + filename + "\r\n";

			XmlValueSpecClass valspec;
			XmlPathClass path;

			try
			{
				xml_reader = new XmlTextReader(filename);
				// A null resolver keeps the reader from fetching external entities.
				xml_reader.XmlResolver = null;
			}
			catch(Exception e)
			{
				messages += e.ToString();
				return false;
			}
	
			try
			{
				while(xml_reader.Read())
				{
					switch(xml_reader.NodeType)
					{
						case XmlNodeType.Element:
							if(String.Compare(xml_reader.Name, "XmlPath") == 0)
							{
								path = new XmlPathClass();

								if(path.Load(xml_reader, ref messages) == false)
								{
									messages += "Error - DataMiner::Query: Couldn't read a 'ForEach' path.\r\n";
									return false;
								}

								Add_Path(path);
							}

							if(String.Compare(xml_reader.Name, "XmlValueSpec") == 0)
							{
								valspec = new XmlValueSpecClass();

								if(valspec.Load(xml_reader, ref messages) == true)
								{
									ValueList.Add(valspec);
								}
								else
								{
									messages += "Error - DataMiner::Query: Couldn't read a value specification!\r\n";
									return false;
								}
							}
					
							break;

						default:
							continue;
					}
				}
						

			}
			catch(Exception e)
			{
				messages = e.ToString() + "\r\n";
				return false;
			}
			finally
			{
				xml_reader.Close();
			}

			Modified = false;
			return true;
		}

		/// <summary>
		/// Makes this query a shallow copy of a and returns it.
		/// </summary>
		public QueryClass op_Assign (QueryClass a)
		{
			Copy(a);
			return this;
		}

		private void Copy(QueryClass query)
		{
			ForEachList = new ArrayList(query.ForEachList);

			ValueList = new ArrayList(query.ValueList);

			Modified = query.Modified;
		}
	} 
}
