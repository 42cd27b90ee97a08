/*
 * Holds one node of an in-memory XML tree and keeps several views of its direct contents in step.
 * Every node goes in Nodes in document order, Tag nodes also go in Children, and ElementHash maps
 * each name to the first child with that name. After Add_Hashed_Child_Attribute names an
 * attribute, AttributeHash maps each value of that attribute to the first child carrying it. The
 * add, insert, remove and replace methods update these views together. Copying builds a deep copy
 * of the subtree, and Recursive_Parent_Update and Clear_Parents rewrite parent links throughout a
 * subtree.
 */
using System;
using System.Collections;

public class XmlNodeClass
{
	public XmlNodeClassTypeEnum Node_Type;
	public string Name;
	public string Text;
	public XmlDatabaseClass Database;
	public int LineNumber;
	/// <summary>
	/// Attribute objects in the order they were added. The list stays null until the first
	/// Add_Attribute, and the count and name lookup treat null as empty.
	/// </summary>
	public ArrayList Attributes;
	/// <summary>
	/// Null marks a root node, which Remove() hands to the database instead of to a parent.
	/// </summary>
	public XmlNodeClass Parent;
	public int Error;
	public TagClass UserTag;

	public XmlNodeClass(XmlNodeClass node)
	{
		Copy(node);
	}

	/// <summary>
	/// Creates an empty node linked to its parent and database. The depth is stored as given and is
	/// not checked against the parent's depth.
	/// </summary>
	public XmlNodeClass(XmlNodeClassTypeEnum node_type, XmlDatabaseClass database, XmlNodeClass parent_node, int depth)
	{
		this.Node_Type = node_type;
		this.Name = null;
		this.Text = null;
		this.Database = database;
		this.LineNumber = 0;
		this.Attributes = null;
		this.Parent = parent_node;
		this.Error = 0;
		this.UserTag = null;
		this.ElementHash = null;
		this.AttributeHashName = null;
		this.Nodes = null;
		this.Children = null;
		this.NodeDepth = depth;
	}

	public XmlNodeClass()
	{		
		this.Node_Type = XmlNodeClassTypeEnum.Unknown;
		this.Name = null;
		this.Text = null;
		this.Database = null;
		this.LineNumber = 0;
		this.Attributes = null;
		this.Parent = null;
		this.Error = 0;
		this.UserTag = null;
		this.ElementHash = null;
		this.AttributeHashName = null;
		this.Nodes = null;
		this.Children = null;
		this.NodeDepth = 0;
	}

	//********************************************
	public XmlNodeClassTypeEnum Type
	{
		get
		{
			return this.Node_Type;
		}
		set
		{
			this.Node_Type = value;
		}
	}

	//********************************************
	public int Node_Count
	{
		get
		{
			return this.Nodes != null ? this.Nodes.Count : 0;
		}
	}

	//********************************************
	public XmlNodeClass get_Node(int i)
	{
		// The index counts every node, text included, unlike this[int], which counts only Tag
		// children.
		return (XmlNodeClass)this.Nodes[i];
	}

	//********************************************
	public int Child_Count
	{
		get
		{
			return this.Children != null ? this.Children.Count : 0;
		}
	}

	//********************************************
	public int Attribute_Count
	{
		get
		{
			return (this.Attributes != null) ? this.Attributes.Count : 0;
		}
	}

	//********************************************
	public XmlAttributeClass get_Attribute(string name)
	{
		if (this.Attributes == null)
		{
			return null;
		}
		for (int i = 0; i < this.Attributes.Count; i++)
		{
			XmlAttributeClass attr = (XmlAttributeClass)this.Attributes[i];
			// String.Compare is case-sensitive, so "Id" does not match "id", and the first
			// attribute with the name is returned.
			if (String.Compare(name, attr.Name) == 0)
			{
				return (XmlAttributeClass)this.Attributes[i];
			}
		}
		return null;
	}

	//********************************************
	public XmlAttributeClass get_Attribute(int i)
	{
		return (XmlAttributeClass)this.Attributes[i];
	}

	//********************************************
	public TagClass Tag
	{
		get
		{
			return this.UserTag;
		}
		set
		{
			this.UserTag = value;
		}
	}

	//********************************************
	public int Depth
	{
		get
		{
			return this.NodeDepth;
		}
		set
		{
			this.NodeDepth = value;
		}
	}

	//********************************************
	public string Child_Attribute_Hash_Name
	{
		get
		{
			return this.AttributeHashName;
		}
	}

	//********************************************
	public XmlDatabaseClass Owner_Database
	{
		get
		{
			return this.Database;
		}
	}

	//********************************************
	[System.Runtime.CompilerServices.IndexerName("Child")]
	public XmlNodeClass this[string element_name]
	{
		get
		{
			// Returns the first Tag child added under that name, or null when there is none or the
			// node has no children yet.
			return this.ElementHash != null ? (XmlNodeClass)this.ElementHash[element_name] : null;
		}
	}

	//********************************************
	[System.Runtime.CompilerServices.IndexerName("Child")]
	public XmlNodeClass this[int i]
	{
		get
		{
			return (XmlNodeClass)this.Children[i];
		}
	}

	//********************************************
	public string Element_Text
	{
		get
		{
			// Starts null, so a node with no Text nodes returns null rather than an empty string.
			// For direct nodes "a", a Tag, then "b", the result is "ab": the Tag is skipped and
			// not descended into.
			string ret = null;
			for (int i = 0; i < ((this.Nodes != null) ? this.Nodes.Count : 0); i++)
			{
				if (((XmlNodeClass)this.Nodes[i]).Node_Type == XmlNodeClassTypeEnum.Text)
				{
					XmlNodeClass child = (XmlNodeClass)this.Nodes[i];
					ret += child.Text;
				}
			}
			return ret;
		}
	}

	//********************************************
	public IEnumerator Get_Child_Enumerator()
	{
		// An empty list gives callers a usable enumerator when no children exist.
		return this.Children != null ? this.Children.GetEnumerator() : new ArrayList().GetEnumerator();
	}

	//********************************************
	public int Index_Of_Child(XmlNodeClass child)
	{
		return this.Children.IndexOf(child);
	}

	//********************************************
	public int Index_Of_Node(XmlNodeClass node)
	{
		return this.Nodes.IndexOf(node);
	}

	//********************************************
	public void Add_Attribute(XmlAttributeClass attr)
	{
		if (this.Attributes == null)
		{
			this.Attributes = new ArrayList();
		}

		this.Attributes.Add(attr);
	}

	//********************************************
	public void Remove_Attribute(XmlAttributeClass attr)
	{
		this.Attributes.Remove(attr);
	}

	//********************************************
	public void Remove_Attribute(int index)
	{
		this.Attributes.RemoveAt(index);
	}

	//********************************************
	public void Add_Node(XmlNodeClass node)
	{
		// Tag nodes are first entered in Children and the hashes, then every node goes into Nodes,
		// so both lists keep the same relative order.
		if (node.Node_Type == XmlNodeClassTypeEnum.Tag)
		{
			this.Add_Child(node);
		}

		if (this.Nodes == null)
		{
			this.Nodes = new ArrayList();
		}

		this.Nodes.Add(node);
	}

	//********************************************
	public void Insert_Node(int position, XmlNodeClass node)
	{
		// Insert_Child counts the Tags in Nodes before position, so it must run before the node
		// itself is inserted into Nodes.
		if (node.Node_Type == XmlNodeClassTypeEnum.Tag)
		{
			this.Insert_Child(position, node);
		}

		if (this.Nodes == null)
		{
			this.Nodes = new ArrayList();
		}

		this.Nodes.Insert(position, node);
	}

	//********************************************
	public XmlNodeClass Get_Child(string attribute_name, string attribute_value)
	{
		XmlNodeClass this_node;

		// Linear scan that returns the first child whose attribute value matches exactly. It works
		// without Add_Hashed_Child_Attribute, unlike the hashed lookup.
		for (int i = 0; i < ((this.Children != null) ? this.Children.Count : 0); i++)
		{
			this_node = (XmlNodeClass)this.Children[i];
			XmlAttributeClass attr = this_node.get_Attribute(attribute_name);
			if (attr == null)
			{
				continue;
			}

			if (String.Compare(attr.Value, attribute_value) == 0)
			{
				return this_node;
			}
		}
		return null;
	}

	//************************************
	public void Remove(XmlNodeClass node)
	{
		if (this.Nodes != null)
		{
			this.Nodes.Remove(node);
		}
		if (this.Children != null)
		{
			this.Children.Remove(node);
		}
		// The name then maps to the first remaining sibling of that name, if any.
		if (this.ElementHash != null && node.Name != null && this.ElementHash[node.Name] == node)
		{
			this.ElementHash.Remove(node.Name);
			foreach (XmlNodeClass child in this.Children)
				if (child.Name == node.Name) { this.ElementHash.Add(child.Name, child); break; }
		}
		if (this.AttributeHash != null)
		{
			// The removed node's value for the hashed attribute is the key whose entry is dropped.
			XmlAttributeClass attr = node.get_Attribute(this.AttributeHashName);
			if (attr != null)
			{
				this.AttributeHash.Remove(attr.Value);
			}
		}
	}

	//************************************
	public void Remove()
	{
		XmlNodeClass parent = this.Parent;
		if (parent == null)
		{
			// A parentless node is treated as a root of the database.
			this.Database.Remove_Root_Node(this);
		}
		else
		{
			parent.Remove(this);
		}
	}

	//********************************************
	public void Add_Hashed_Child_Attribute(string attribute_name)
	{
		// Replaces any earlier hash. Children are scanned in order, so a value shared by two
		// children maps to the first of them.
		this.AttributeHashName = attribute_name;
		this.AttributeHash = new Hashtable();
		// loop through each child and hash using its attribute value
		for (int i = 0; i < ((this.Children != null) ? this.Children.Count : 0); i++)
		{
			XmlAttributeClass attr = ((XmlNodeClass)this.Children[i]).get_Attribute(attribute_name);
			if ((attr != null) && (this.AttributeHash[attr.Value] == null))
			{
				XmlNodeClass node = (XmlNodeClass)this.Children[i];
				this.AttributeHash.Add(attr.Value, node);
			}
		}
	}

	//********************************************
	public XmlNodeClass Get_Child_Hashed_Attribute(string attribute_value)
	{
		// AttributeHash exists only after Add_Hashed_Child_Attribute, or after a copy from a node
		// that had one. Without it, this line throws NullReferenceException.
		return (XmlNodeClass)this.AttributeHash[attribute_value];
	}

	//********************************************
	public bool Replace(XmlNodeClass this_node, XmlNodeClass with_that_node)
	{
		// Nodes must exist. The replacement takes the old node's slot, so its position in Nodes
		// and Children is kept.
		int index = this.Nodes.IndexOf(this_node);
		if (index == -1)
		{
			return false;
		}
		this.Nodes[index] = with_that_node;

		index = this.Children != null ? this.Children.IndexOf(this_node) : -1;
		if (index != -1)
		{
			this.Children[index] = with_that_node;
		}
		if (this.ElementHash != null && index != -1)
		{
			// After this, the name maps to the replacement even if an earlier same-named sibling
			// held the slot, or another sibling already owns with_that_node's name.
			this.ElementHash.Remove(this_node.Name);
			this.ElementHash[with_that_node.Name] = with_that_node;
		}
		if (this.AttributeHash != null)
		{
			XmlAttributeClass attr = this_node.get_Attribute(this.AttributeHashName);
			if (attr != null)
			{
				this.AttributeHash.Remove(attr.Value);
			}
			attr = with_that_node.get_Attribute(this.AttributeHashName);
			if (attr != null)
			{
				// Hashtable.Add throws ArgumentException if another child already holds the
				// replacement's value under the hashed attribute.
				this.AttributeHash.Add(attr.Value, with_that_node);
			}
		}
		return true;
	}

	//********************************************
	public XmlNodeClass op_Assign(XmlNodeClass node)
	{
		// Works like an assignment operator: it overwrites this node with a deep copy of the other
		// node and returns this node for chaining.
		Copy(node);
		return this;
	}

	//********************************************
	public void CopyEverythingButChildren(XmlNodeClass node)
	{
		// Copies the same scalar fields as Copy but leaves this node's Nodes, Children and hashes
		// untouched, so its existing subtree stays attached.
		this.NodeDepth = node.NodeDepth;
		this.Node_Type = node.Node_Type;
		this.Name = node.Name != null ? String.Copy(node.Name) : null;
		this.Text = node.Text != null ? String.Copy(node.Text) : null;
		this.Database = node.Database;
		this.LineNumber = node.LineNumber;
		// The new list holds the same attribute objects. Adding or removing attributes stays
		// separate between the nodes, but editing one attribute object shows in both.
		this.Attributes = node.Attributes != null ? new ArrayList(node.Attributes) : null;
		this.Parent = node.Parent;
		this.Error = node.Error;
		this.UserTag = (node.UserTag != null) ? node.UserTag.Copy() : null;
	}

	//********************************************
	public void Recursive_Parent_Update(XmlNodeClass myParent, int depth, XmlDatabaseClass the_database)
	{
		// Depth grows by one per level. Called as (null, 0, db) on a root, its children get 1 and
		// its grandchildren get 2.
		this.NodeDepth = depth;
		this.Parent = myParent;
		this.Database = the_database;
		for (int i = 0; i < ((this.Nodes != null) ? this.Nodes.Count : 0); i++)
		{
			((XmlNodeClass)this.Nodes[i]).Recursive_Parent_Update(this, depth + 1, the_database);
		}
	}

	//********************************************
	public void Clear_Parents()
	{
		// Afterwards, Remove() on any node of this subtree goes to Database.Remove_Root_Node.
		this.Parent = null;
		for (int i = 0; i < ((this.Nodes != null) ? this.Nodes.Count : 0); i++)
		{
			((XmlNodeClass)this.Nodes[i]).Clear_Parents();
		}
	}

	//********************************************
	private void Add_Child(XmlNodeClass new_child)
	{
		if (this.Children == null)
		{
			this.Children = new ArrayList();
			this.ElementHash = new Hashtable();
		}

		this.Children.Add(new_child);
		// Hashtable rejects null keys, so a Tag child needs a Name. Only the first child of each
		// name is hashed.
		if (this.ElementHash[new_child.Name] == null)
		{
			this.ElementHash.Add(new_child.Name, new_child);
		}
		// This runs even when AttributeHashName is null. The value is only used when AttributeHash
		// exists. A repeated attribute value keeps its first child, as in Add_Hashed_Child_Attribute.
		XmlAttributeClass attr = new_child.get_Attribute(this.AttributeHashName);
		if (this.AttributeHash != null && attr != null && this.AttributeHash[attr.Value] == null)
		{
			this.AttributeHash.Add(attr.Value, new_child);
		}
	}

	//********************************************
	private void Insert_Child(int position, XmlNodeClass new_child)
	{
		if (this.Children == null)
		{
			this.Children = new ArrayList();
			this.ElementHash = new Hashtable();
		}

		int child_count = 0;

		// Maps a position in Nodes to one in Children. With Nodes [Text, Tag A, Text, Tag B] and
		// position 3, one Tag comes before it, so the new child goes at Children index 1, between
		// A and B.
		for (int i = 0; i < position; i++)
		{
			if (((XmlNodeClass)this.Nodes[i]).Node_Type == XmlNodeClassTypeEnum.Tag)
			{
				child_count++;
			}
		}

		this.Children.Insert(child_count, new_child);
		if (this.ElementHash[new_child.Name] == null)
		{
			this.ElementHash.Add(new_child.Name, new_child);
		}
		XmlAttributeClass attr = new_child.get_Attribute(this.AttributeHashName);
		if (this.AttributeHash != null && attr != null && this.AttributeHash[attr.Value] == null)
		{
			this.AttributeHash.Add(attr.Value, new_child);
		}
	}

	//********************************************
	//	PRIVATE
	//********************************************
	private void Copy(XmlNodeClass node)
	{
		if (node.AttributeHashName != null)
		{
			this.AttributeHashName = node.AttributeHashName;
			// The attribute hash starts empty, and only children added through Add_Child below are
			// entered into it, the first of each attribute value.
			this.AttributeHash = new Hashtable();
		}

		// Children are copied before this node's own fields, each through the copy constructor,
		// which recurses down the whole subtree.
		if (node.Nodes != null && node.Nodes.Count > 0)
		{
			this.Nodes = new ArrayList();
			this.Children = new ArrayList();
			this.ElementHash = new Hashtable();
			for (int i = 0; i < ((node.Nodes != null) ? node.Nodes.Count : 0); i++)
			{
				XmlNodeClass child = new XmlNodeClass((XmlNodeClass)node.Nodes[i]);
				// The child's own Copy set its Parent to the original child's parent. This line
				// points it at the new node instead.
				child.Parent = this;
				if (child.Node_Type == XmlNodeClassTypeEnum.Tag)
				{
					this.Add_Child(child);
				}
				if (this.Nodes == null)
				{
					this.Nodes = new ArrayList();
				}

				this.Nodes.Add(child);
			}
		}

		this.NodeDepth = node.NodeDepth;
		this.Node_Type = node.Node_Type;
		this.Name = node.Name != null ? String.Copy(node.Name) : null;
		this.Text = node.Text != null ? String.Copy(node.Text) : null;
		this.Database = node.Database;
		this.LineNumber = node.LineNumber;
		this.Attributes = node.Attributes != null ? new ArrayList(node.Attributes) : null;
		// The copy keeps the original's parent link but is not added to that parent's lists.
		this.Parent = node.Parent;
		this.Error = node.Error;
		this.UserTag = (node.UserTag != null) ? node.UserTag.Copy() : null;
	}

	/// <summary>
	/// Maps a name to the first Tag child with that name. It is created together with Children.
	/// </summary>
	public Hashtable ElementHash;
	public String AttributeHashName;
	/// <summary>
	/// Maps a value of the AttributeHashName attribute to the first child that carries it. It stays
	/// null until hashing is enabled.
	/// </summary>
	public Hashtable AttributeHash;
	/// <summary>
	/// All direct nodes, text and tags alike, in document order.
	/// </summary>
	private ArrayList Nodes;
	/// <summary>
	/// Only the Tag entries of Nodes, in the same order.
	/// </summary>
	private ArrayList Children;

	private int NodeDepth;
}
