/*
 * Models an element path: a list of name steps, optionally anchored at the root, where a "*" step
 * matches any name. XmlPathClass builds the steps from a node or a slash-separated string, and
 * tests a node against them by walking up its parents. It searches a tree with a ChildEnumerator,
 * resuming from the enumerator's stack so that repeated Find_Next calls return successive matches.
 * Paths are saved as an XmlPath element with one PathStep child per step, and LoadPath picks the
 * path class from the element name the reader is on.
 */
using System;
using System.Collections;

abstract class XmlBasePathClass {
    /// <summary>
    /// When true, the first step must match the root element rather than any ancestor.
    /// </summary>
    protected bool FromRoot;
    /// <summary>
    /// Step names from the outermost element down; null until a subclass assigns a list.
    /// </summary>
    protected ArrayList ElementPath;

    //==========
    // MATCHES
    //==========
    public abstract bool Matches(XmlNodeClass node);
    //==========
    // IS PATH FROM ROOT
    //==========
    public bool Is_Path_From_Root { get { return FromRoot; } set { FromRoot = value; } }
    //==========
    // DISPLAY STRING
    //==========
    public abstract string Get_Path_Display_String();
    //==========
    // XML_PATH CONSTRUCTORS
    //==========
    public XmlBasePathClass() {
        FromRoot = false;
        ElementPath = null;
    }

    //==========
    // PATH STEP
    //==========
    [System.Runtime.CompilerServices.IndexerName("Path_Step")]
    public string this[int i] { get { return (string)ElementPath[i]; } }

    //==========
    // PATH STEP COUNT
    //==========
    public int Path_Step_Count { get { int count;  if (ElementPath != null) count = ElementPath.Count; else count = 0; return count; } }

    /// <summary>
    /// Prepends, so building from a node upward ends with the root name first.
    /// </summary>
    public void Add_Path_Step_Front(string step) {
        ElementPath.Insert(0, step);
    }

    public void Add_Path_Step(string step) {
        ElementPath.Add(step);
    }

    public string Get_Last_Step() {
        int count;
        if(ElementPath != null) count = ElementPath.Count; else count  = 0;
        return (string)ElementPath[count - 1];
    }

    /// <summary>
    /// Always starts with a slash, whether or not FromRoot is set: steps a and b give "/a/b".
    /// </summary>
    public string Get_Path_String() {
        int i;
        string response = "";

        for (i = 0; i < ElementPath.Count; i++) {
            response += "/" + ElementPath[i];
        }

        return response;
    }

    public abstract XmlBasePathClass MakeCopy();

    /// <summary>
    /// These default search and lookup hooks return null, and Save and Load return false;
    /// subclasses override the ones they support.
    /// </summary>
    public virtual XmlNodeClass Find_Next(XmlDatabaseClass.ChildEnumerator node_enum) {
        return null;
    }

    public virtual XmlNodeClass Find_XRefed_Node(XmlNodeClass start_node) {
        return null;
    }

    public virtual XmlNodeClass Find_Relative_To_Node(XmlNodeClass start_node, XmlPathClass start_path) {
        return null;
    }

    public virtual bool Save(System.Xml.XmlTextWriter xml_writer) { return false; }
    public virtual bool Load(System.Xml.XmlTextReader xml_reader, ref string messages) { return false; }

    /// <summary>
    /// Dispatches on the name of the element the reader is on. Returns false only when the chosen
    /// class fails to load; for any other element name it returns true with new_path untouched.
    /// </summary>
    public static bool LoadPath(System.Xml.XmlTextReader xml_reader, ref XmlBasePathClass new_path, ref string messages) {
        if (string.Compare(xml_reader.Name, "XmlPath") == 0) {
            XmlPathClass xml_path = new XmlPathClass();
            if (!xml_path.Load(xml_reader, ref messages)) return false;
            new_path = xml_path;
        }
       
        if (string.Compare(xml_reader.Name, "XRefPath") == 0) {
            XRefPathClass xref_path = new XRefPathClass();
            if (!xref_path.Load(xml_reader, ref messages)) return false;
            new_path = xref_path;
        }

        return true;
    }
}

//=============================================================
//===== XMLPATHCLASS ==========================================
//=== Implements a path to node ===============================
//=============================================================

partial class XmlPathClass : XmlBasePathClass {
    //==========
    // CLEAR
    //==========
    public void Clear() {
        ElementPath.Clear();
    }

    //==========
    // MATCHES
    //==========
    public override bool Matches(XmlNodeClass node) {
        // A rooted path must cover the whole ancestry, so the node's Depth (0 for the root, as
        // Read sets it) must equal the step count minus one. Example: /a/b/c only tests nodes at
        // depth 2.
        if (FromRoot == true && (node.Depth != (this.Path_Step_Count - 1))) return false;

        int i;
        XmlNodeClass workingNode = node;
        for (i = Path_Step_Count - 1; i >= 0; i--) {
            if (workingNode == null) return false;
            // A "*" step accepts any name but still climbs to the parent, so it uses up one
            // ancestor.
            if (String.Compare(this[i], "*") != 0 && String.Compare(this[i], workingNode.Name) != 0) return false;
            workingNode = workingNode.Parent;
        }

        return true;
    }


    //==========
    // SET PATH FROM NODE
    //==========
    public void Set_Path_From_Node(XmlNodeClass node) {
        if (node != null) {
            do {
                Add_Path_Step_Front(node.Name);
                node = node.Parent;
            } while (node != null);
        }

        FromRoot = true;
    }


    //==========
    // SET PATH FROM STRING
    //==========
    public void Set_Path_From_String(string str) {
        ElementPath.Clear();
        FromRoot = false;
        if (str.StartsWith("/")) {
            FromRoot = true;
            str = str.Remove(0, 1);
        }

        IEnumerator check;
        char[] separators = { '/' };
        for (check = str.Split(separators).GetEnumerator(); check.MoveNext(); ) {
            Add_Path_Step((string)check.Current);
        }
    }


    //==========
    // DISPLAY STRING
    //==========
    public override string Get_Path_Display_String() {
        int i;
        string response;
        if (FromRoot == true) response = "(root)"; else response = "(all)";

        for (i = 0; i < ElementPath.Count; i++) {
            string test = (string)ElementPath[i];
            if (string.Compare(test, "*") == 0) test = "(all)";
            response += " -> " + test;
        }

        return response;
    }

    //==========
    // OPERATORS
    //==========
    public XmlPathClass op_Assign(XmlPathClass a) {
        FromRoot = a.FromRoot;
        ElementPath = new ArrayList(a.ElementPath);

        return this;
    }

    //==========
    // MAKE COPY
    //==========
    public override XmlBasePathClass MakeCopy() {
        return new XmlPathClass(this);
    }

    //==========
    // SAVE
    //==========
    public override bool Save(System.Xml.XmlTextWriter xml_writer) {
        int i;

        xml_writer.WriteStartElement("XmlPath");
        xml_writer.WriteAttributeString("FromRoot", System.Convert.ToString(FromRoot));

        for (i = 0; i < Path_Step_Count; i++) {
            xml_writer.WriteStartElement("PathStep");
            xml_writer.WriteString(this[i]);
            xml_writer.WriteEndElement();
        }
        xml_writer.WriteEndElement();

        return true;
    }

    //========
    // LOAD
    //========
    public override bool Load(System.Xml.XmlTextReader xml_reader, ref string messages) {
        bool exit;

        string from_root = xml_reader.GetAttribute("FromRoot");
        if (from_root == null) return false;
        FromRoot = (string.Compare(from_root, "True") == 0);

        if (xml_reader.IsEmptyElement == true) return true;

        // exit is true while inside a PathStep; only text found there becomes a step.
        exit = false;

        try {
            while (xml_reader.Read()) {
                switch (xml_reader.NodeType) {
                    // as soon as we find an element
                    case System.Xml.XmlNodeType.Element:
                        if (string.Compare(xml_reader.Name, "PathStep") == 0) exit = true;
                        break;
                    case System.Xml.XmlNodeType.Text:
                        if (exit == true) ElementPath.Add(xml_reader.Value);
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        // An EndElement outside a PathStep is the closing XmlPath, so reading
                        // stops with the reader left on it.
                        if (exit == true) exit = false;
                        else return true;
                        break;
                }
            }
        } catch (Exception ex) {
            messages = ex.ToString() + "\r\n";
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the next match after the enumerator's current position, or null when the tree is
    /// used up, leaving the enumerator positioned for the following call.
    /// </summary>
    public override XmlNodeClass Find_Next(XmlDatabaseClass.ChildEnumerator xml_enum) {
        if (FromRoot) {
            if (xml_enum.At_Start) {
                xml_enum.MoveNext();
            } else {
                // A stack deeper than the path is cut back to one marker per step. A stack no
                // deeper loses its top marker, which after a rooted match is the matched node, so
                // the search resumes at its parent's cursor on the next sibling.
                if (xml_enum.Stack_Count > this.Path_Step_Count) {
                    do {
                        xml_enum.Pop();
                    } while (xml_enum.Stack_Count > this.Path_Step_Count);
                } else if (xml_enum.Top != null) {
                    xml_enum.Pop();
                } else {      // at_start
                    return null;
                }
            }

            return this.Find_From_Root(xml_enum, 0);
        }

        // path is not from root so use stack changes
        if (xml_enum.MoveNext()) {
            do {
                if(this.Matches(xml_enum.Top == null ? null : xml_enum.Top.Node)) break;
            } while (xml_enum.MoveNext() != false);

            return xml_enum.Top == null ? null : xml_enum.Top.Node;
        }

        // no more to search
        return null;
    }

    /// <summary>
    /// Resumes a rooted search from the enumerator's stack, where the marker at depth d must match
    /// step d. It first recurses to the deepest marker already on the stack, so an interrupted
    /// search continues from the bottom. Each level returns its match, or pops its own marker and
    /// returns null, handing control back to the level above. Example: path /a/b on root a with
    /// children x and b: a matches, the name lookup moves the cursor to 1, and b is pushed, matches
    /// the last step, and is returned with the stack [a, b].
    /// </summary>
    private XmlNodeClass Find_From_Root(XmlDatabaseClass.ChildEnumerator xml_enum, int depth) {
        XmlNodeClass next_depth_node;
        XmlDatabaseClass.BaseEnumerator.MarkerClass tree_node;
        XmlNodeClass rooted_node;
        XmlNodeClass current_node;

        if (depth < xml_enum.Stack_Count - 1) {
            XmlNodeClass match = Find_From_Root(xml_enum, depth + 1);
            if (match != null) {
                return match;
            }
        }

        tree_node = (XmlDatabaseClass.BaseEnumerator.MarkerClass)xml_enum[depth];
        current_node = tree_node.Node;

        // Any step whose first character is '*' accepts every name here; a mismatch discards this
        // marker and its subtree.
        if (this[depth][0] != '*') {
            if (string.Compare(this[depth], current_node.Name) != 0) {      // differ
                xml_enum.Pop();
                return null;
            }
        }

        // The matched marker stays on the stack, so Find_Next can resume after it.
        if (depth == this.Path_Step_Count - 1) { 	// at the last element of the tree
            return current_node;
        }

        // this block of code speeds up search for
        // major nodes, ugh, what an inelegant hack
        // its just so damn slow looking for them
        if (tree_node.ChildIndex == 0) {
            if (this[depth + 1][0] != '*') {
                next_depth_node = current_node[this[depth + 1]];

                if (next_depth_node == null) {      // not there, so there is no matching node
                    xml_enum.Pop();
                    return null;
                } else {
                    tree_node.ChildIndex = current_node.Index_Of_Child(next_depth_node);
                }
            }
        }

        // Each remaining child is pushed and searched in turn; the cursor advances before
        // recursing, so a later resume starts at the next sibling.
        if (tree_node.ChildIndex < current_node.Child_Count) { // test each subtree node of the tree node
            do {
                rooted_node = current_node[tree_node.ChildIndex++];
                xml_enum.Push(new XmlDatabaseClass.BaseEnumerator.MarkerClass(rooted_node, depth + 1));

                if ((rooted_node = this.Find_From_Root(xml_enum, depth + 1)) != null) {
                    return rooted_node;
                }

            } while (tree_node.ChildIndex < current_node.Child_Count);
        }

        xml_enum.Pop();
        return null;
    }

    //=========
    // COPY
    //=========
    void Copy(XmlPathClass path) {
        FromRoot = path.FromRoot;
        ElementPath = new ArrayList(path.ElementPath);
    }

}
