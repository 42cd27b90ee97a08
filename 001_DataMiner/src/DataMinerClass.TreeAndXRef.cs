/*
 * Builds the tree items that display parsed XML nodes, and links nodes across the loaded game
 * object databases using cross-reference rules read from a file. Make_Tree_Node gives each node a
 * label, an icon and a colour, and attaches a TreeTagClass holding the node and its
 * cross-reference depth. Cross_Reference loads the rules into a database of its own and turns each
 * rule's From and To links into value specs. It then walks the root children of every database in
 * GameObjectDatabases with the From path and records each match on the matched node's
 * DataMinerTagClass through Add_XRef.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

internal partial class DataMinerClass
{
	/// <summary>
	/// One tree item for node: null for a comment or whitespace that is hidden. Nodes with children
	/// or cross-references get an "&lt;empty&gt;" placeholder that Expand_Node replaces.
	/// </summary>
	public TreeNode Make_Tree_Node(XmlNodeClass node, int xref_depth, bool sort_inherited, bool show_comments, bool show_whitespace)
	{
		TreeNode tree_node;
		// The tag is null when the node carries no DataMinerTagClass, so every later use of it
		// checks for null first.
		DataMinerTagClass tag = node.UserTag as DataMinerTagClass;
		NodeImageEnum image;

		switch(node.Node_Type)
		{
			case XmlNodeClassTypeEnum.COMMENT:
				// A null return tells the caller to leave this node out, so callers must be ready
				// for a null item.
				if(show_comments == false) return null;
				tree_node = new TreeNode("<!-- " + Format_Whitespace(node.Text) + " -->");
				image = NodeImageEnum.NODE_IMAGE_COMMENT;
				break;

			case XmlNodeClassTypeEnum.WHITESPACE:
				if(show_whitespace == false) return null;
				tree_node = new TreeNode(Translate_Whitespace(node.Text));
				image = NodeImageEnum.NODE_IMAGE_TEXT;
				break;

			case XmlNodeClassTypeEnum.TEXT:
				tree_node = new TreeNode(Format_Whitespace(node.Text));
				image = NodeImageEnum.NODE_IMAGE_TEXT;
				break;

			default:
				// An element shows its name followed by each attribute as name="value"; for
				// example, element Unit with Id 3 becomes: Unit Id="3".
				string label = node.Name;
				for(int marker = 0; marker < node.Attribute_Count; marker++)
				{
					label += String.Format(" {0}=\"{1}\"", node.get_Attribute(marker).Name, node.get_Attribute(marker).Value);
				}
				tree_node = new TreeNode(label);
				image = NodeImageEnum.NODE_IMAGE_ELEMENT;
				break;
		}

		// The tag lets the tree item be mapped back to its source node and depth when it is
		// expanded.
		tree_node.Tag = new TreeTagClass(node, xref_depth);
		tree_node.ImageIndex = (int)image;
		tree_node.SelectedImageIndex = (int)image;

		// Error red takes priority over obsolete brown, and obsolete over inherited gray; any
		// other node keeps the default colour.
		if(node.Error != 0)
		{
			tree_node.ForeColor = Color.Red;
		}
		else if((tag != null) && tag.Is_Obsolete)
		{
			tree_node.ForeColor = Color.Brown;
		}
		else if((tag != null) && tag.Is_Inherited)
		{
			tree_node.ForeColor = Color.Gray;
		}

		// Only a placeholder child is added, not the real children, so the item shows an expand
		// sign without its subtree being built yet.
		if((node.Node_Count > 0) || ((tag != null) && (tag.XRef_Count > 0)))
		{
			tree_node.Nodes.Add(new TreeNode("<empty>"));
		}

		return tree_node;
	}

	/// <summary>
	/// Reads the cross-reference rules (each XRef element's From and To links) and links every node
	/// the From path finds to the nodes whose To value equals its value.
	/// </summary>
	unsafe public void Cross_Reference(string xref_filename, ArrayList display_message_list)
	{
		// The rules are read into a fresh database on each call and are not kept afterwards.
		XmlDatabaseClass xref_database = new XmlDatabaseClass();
		string messages = "";
		DataMinerParseEnum from_parse, to_parse;

		// On a failed read, the reader's own messages are listed before the error line, and
		// nothing is linked.
		if(!xref_database.Read(xref_filename, ref messages))
		{
			display_message_list.Add(new DisplayMessageClass(messages));
			display_message_list.Add(new DisplayMessageClass("Error: failed to read the cross reference file."));
			return;
		}

		// Each direct child of the rules root is one rule; a rule whose From or To spec comes back
		// null is skipped without stopping the others.
		for(int xref_marker = 0; xref_marker < xref_database.Root.Child_Count; xref_marker++)
		{
			XmlNodeClass xref = xref_database.Root[xref_marker];
			XmlValueSpecClass from_spec = Get_ValueSpec_From_Link(xref_database, xref, "From", display_message_list, &from_parse);
			XmlValueSpecClass to_spec = Get_ValueSpec_From_Link(xref_database, xref, "To", display_message_list, &to_parse);
			if((from_spec == null) || (to_spec == null))
			{
				continue;
			}

			for(int marker = 0; marker < GameObjectDatabases.Count; marker++)
			{
				// The walk stops when Find_Next returns null.
				XmlDatabaseClass.ChildEnumerator en = new XmlDatabaseClass.ChildEnumerator(((XmlDatabaseClass)GameObjectDatabases[marker]).Root);
				XmlNodeClass node = from_spec.Path.Find_Next(en);
				while(node != null)
				{
					string value = from_spec.Get_Value(node);
					// A matched node for which the From spec gives no value is passed over.
					if(value != null)
					{
						switch(from_parse)
						{
							case DataMinerParseEnum.PARSE_TYPE_COMMA_LIST:
								Parse_From_Comma_List(value, node, to_spec);
								break;

							case DataMinerParseEnum.PARSE_TYPE_COMMA_LIST_COUNT:
								// "item, count, item, count": only the items are linked.
								string[] entries = value.Split(',');
								// For example, "Tank,2,Jeep,1" splits into four entries; taking
								// entries 0 and 2 builds "Tank,Jeep,", and the trailing comma is
								// trimmed before linking.
								string items = "";
								for(int entry = 0; entry < entries.Length; entry += 2)
								{
									items += entries[entry] + ",";
								}
								Parse_From_Comma_List(items.TrimEnd(','), node, to_spec);
								break;

							default:
								// A single value is trimmed and looked up through the To spec; a
								// link is added only when a target is found.
								XmlNodeClass target = FindValspecAndValue(to_spec, value.Trim());
								if(target != null)
								{
									((DataMinerTagClass)node.UserTag).Add_XRef(target);
								}
								break;
						}
					}
					node = from_spec.Path.Find_Next(en);
				}
			}
		}
	}
}
