/*
 * Parses an XML file into a tree of XmlNodeClass objects and keeps the top-level nodes in Nodes:
 * the root element plus any comments, text or whitespace around it. It can write them back to the
 * same file on request. Read sets the file name that Write uses, so Read has to run first. Four
 * nested enumerators walk the tree depth-first from the root element, forward or in reverse, over
 * either Node_Count/get_Node or Child_Count and the integer indexer. Each keeps a stack of markers
 * that is the path from the root to the current node, and the Get_*_Enumerator(node) overloads
 * advance that stack until the given node is current.
 */
using System;
using System.Collections;
using System.Xml;

public partial class XmlDatabaseClass {
    /// <summary>
    /// The first element read from the file; it is also held in Nodes, which is where Write finds
    /// it.
    /// </summary>
    XmlNodeClass RootNode;
    /// <summary>
    /// Top-level nodes in document order: the root element plus any comments, text or whitespace
    /// read outside it. Stays null until Read adds a node or Root is set.
    /// </summary>
    ArrayList Nodes;
    string XmlFilename;
    /// <summary>
    /// Starts true and takes the file's read-only attribute once Read runs.
    /// </summary>
    bool ReadOnly;
    /// <summary>
    /// Only stored and returned through Modified; Read and Write leave it unchanged.
    /// </summary>
    bool XmlModified;
    object UserTag;

    private XmlDatabaseClass(XmlDatabaseClass database) {
    }

    //============
    // CONSTRUCTORS
    //============
    public XmlDatabaseClass() {
        // A new database has no nodes and no file name, and counts as read-only until Read checks
        // the file.
        RootNode = null;
        Nodes = null;
        XmlFilename = null;
        ReadOnly = true;
        XmlModified = false;
    }

    //============
    // READ FILE
    //============
    public bool Read(string filename, ref string message_string) {
        XmlTextReader xml_reader = null;

        // Set before opening, so Write targets this file even when this Read fails.
        XmlFilename = filename;

        // set the reader
        try {
            // attempt to determine if the file is writeable, if not
            // then set this database to read-only
            ReadOnly = (new System.IO.FileInfo(filename)).IsReadOnly;

            xml_reader = new XmlTextReader(filename);
            // With no resolver, external resources such as DTDs named in the file are not fetched.
            xml_reader.XmlResolver = null;
        } catch (Exception ex) {
            // Open failures are appended as the full exception text.
            message_string += ex.ToString();
            return false;
        }

        message_string += "Reading XML file: " + filename + "\r\n";

        // reset variables
        XmlNodeClass parent_node = null;
        // Set once the root element closes; any later element is then an error, while later
        // comments or whitespace still go to Nodes.
        bool got_root_node_end = false;
        // Depth of the next node: 0 at top level, one more per open non-empty element. Example: in
        // <a><b/>x</a>, a gets 0, and b and the text x both get 1.
        int depth = 0;

        // attempt to read
        try {
            while (xml_reader.Read()) {
                switch (xml_reader.NodeType) {
                    // as soon as we find an element
                    case XmlNodeType.Element:

                        // we can't find another element if we've
                        // already got the root node ending
                        if (got_root_node_end) {
                            message_string += string.Format("Line {0}: Found an element '{1}', after the root element '{2}' was closed.\r\n", xml_reader.LineNumber, xml_reader.Name, RootNode.Name);
                            return false;
                        }

                        // Captured before the attributes are walked, since MoveToNextAttribute
                        // moves the reader onto attribute nodes. An empty element such as <b/>
                        // produces no EndElement, so it must not become the parent.
                        bool is_empty_element = xml_reader.IsEmptyElement;

                        // create the node
                        XmlNodeClass xml_node = new XmlNodeClass();
                        xml_node.Node_Type = XmlNodeClassTypeEnum.Element;
                        xml_node.Parent = parent_node;
                        xml_node.Name = xml_reader.Name;
                        xml_node.LineNumber = xml_reader.LineNumber;
                        xml_node.Database = this;
                        xml_node.Depth = depth;

                        // if any attributes add them
                        if (xml_reader.AttributeCount > 0) {
                            while (xml_reader.MoveToNextAttribute()) {
                                XmlAttributeClass xml_attribute = new XmlAttributeClass();
                                xml_attribute.Name = xml_reader.Name;
                                xml_attribute.Value = xml_reader.Value;
                                xml_node.Add_Attribute(xml_attribute);
                            }
                        }

                        // where to put the node
                        if (RootNode == null) {
                            RootNode = xml_node;

                            if (Nodes == null) {
                                Nodes = new ArrayList();
                            }

                            Nodes.Add(xml_node);
                        } else {
                            parent_node.Add_Node(xml_node);
                        }

                        // set the new parent if this element is not empty
                        if (is_empty_element == false) {
                            parent_node = xml_node;
                            depth += 1;
                        }

                        break;

                    // add text, comments and whitespace
                    case XmlNodeType.Text:
                    case XmlNodeType.Comment:
                    case XmlNodeType.Whitespace:
                        xml_node = new XmlNodeClass();
                        xml_node.Parent = parent_node;
                        xml_node.LineNumber = xml_reader.LineNumber;
                        xml_node.Database = this;
                        xml_node.Depth = depth;
                        xml_node.Text = xml_reader.Value;

                        switch (xml_reader.NodeType) {
                            case XmlNodeType.Text:
                                xml_node.Node_Type = XmlNodeClassTypeEnum.Text;
                                break;

                            case XmlNodeType.Comment:
                                xml_node.Node_Type = XmlNodeClassTypeEnum.Comment;
                                break;

                            case XmlNodeType.Whitespace:
                                // Plain Whitespace is stored under the SignificantWhitespace kind,
                                // which Write_Node emits with WriteWhitespace.
                                xml_node.Node_Type = XmlNodeClassTypeEnum.SignificantWhitespace;
                                break;
                        }

                        // With no open element (before the root or after it closes), the node is
                        // kept at top level so that Write reproduces it in place.
                        if (parent_node != null) {
                            parent_node.Add_Node(xml_node);
                        } else {
                            if (Nodes == null) {
                                Nodes = new ArrayList();
                            }

                            Nodes.Add(xml_node);
                        }
                        break;

                    case XmlNodeType.EndElement:
                        // Climb back to the enclosing element; reaching null means the root has
                        // just closed.
                        parent_node = parent_node.Parent;
                        depth -= 1;

                        if (parent_node == null) {
                            got_root_node_end = true;
                        }
                        break;
                }
            }
        } catch (Exception ex) {
            message_string += ex.ToString() + "\r\n";
            return false;
        } finally {
            // Runs on every exit from the loop, including the early return for an element after
            // the root.
            xml_reader.Close();
        }
        return true;
    }

    //============
    // WRITE XML
    //============
    public bool Write(ref string messages) {
        XmlTextWriter writer = null;

        try {
            writer = new XmlTextWriter(XmlFilename, null);
        } catch (Exception ex) {
            messages = messages + "Error writing '" + XmlFilename + "': " + ex.ToString();
            return false;
        }
        writer.Formatting = Formatting.Indented;
        // One tab per nesting level.
        writer.Indentation = 1;
        writer.IndentChar = '\t';
        // Namespace processing is off, so prefixed names and xmlns attributes read from the file
        // are written back as plain names.
        writer.Namespaces = false;

        // Writes the XML declaration, since Read does not keep the one in the source.
        writer.WriteStartDocument();

        // work through the nodes writing them
        for (int i = 0; i < Nodes.Count; i++) {
            Write_Node((XmlNodeClass)Nodes[i], writer);
        }

        writer.Flush();
        writer.Close();

        return true;
    }

    /// <summary>
    /// Starts at the root element, so top-level comments and whitespace in Nodes are not visited.
    /// </summary>
    public ChildEnumerator Get_Child_Enumerator() {
        return new ChildEnumerator(RootNode);
    }

    /// <summary>
    /// Returns an enumerator already advanced from the root until node is Current, with the stack
    /// holding the path down to it, so the next MoveNext continues after node. If node is not in
    /// the tree, the walker ends exhausted with Current null.
    /// </summary>
    public ChildEnumerator Get_Child_Enumerator(XmlNodeClass node) {
        ChildEnumerator walker = new ChildEnumerator(RootNode);
        while (walker.MoveNext() == true) {
            if (node == walker.Current) break;
        }

        return walker;
    }

    public Enumerator Get_Enumerator() {
        return new Enumerator(RootNode);
    }

    /// <summary>
    /// Same search as the ChildEnumerator overload, in this walk's order.
    /// </summary>
    public Enumerator Get_Enumerator(XmlNodeClass node) {
        Enumerator walker = new Enumerator(RootNode);
        while (walker.MoveNext() == true) {
            if (node == walker.Current) break;
        }

        return walker;
    }

    public ReverseChildEnumerator Get_Reverse_Child_Enumerator() {
        return new ReverseChildEnumerator(RootNode);
    }

    /// <summary>
    /// Same search as the ChildEnumerator overload, in reverse order over Child_Count.
    /// </summary>
    public ReverseChildEnumerator Get_Reverse_Child_Enumerator(XmlNodeClass node) {
        ReverseChildEnumerator walker = new ReverseChildEnumerator(RootNode);
        while (walker.MoveNext() == true) {
            if (node == walker.Current) break;
        }

        return walker;
    }

    public ReverseEnumerator Get_Reverse_Enumerator() {
        return new ReverseEnumerator(RootNode);
    }

    /// <summary>
    /// Same search as the ChildEnumerator overload, in reverse order over Node_Count.
    /// </summary>
    public ReverseEnumerator Get_Reverse_Enumerator(XmlNodeClass node) {
        ReverseEnumerator walker = new ReverseEnumerator(RootNode);
        while (walker.MoveNext() == true) {
            if (node == walker.Current) break;
        }

        return walker;
    }

    /// <summary>
    /// Removes node from the top-level list and, if it was the root, leaves the database without
    /// one.
    /// </summary>
    public void Remove_Root_Node(XmlNodeClass node) {
        Nodes.Remove(node);
        if (node == RootNode) RootNode = null;
    }

    /// <summary>
    /// Keeps the replacement at node's position in Nodes so that Write preserves document order;
    /// RootNode is swapped even if node is not in Nodes.
    /// </summary>
    public void Replace_Root_Node(XmlNodeClass node, XmlNodeClass with_this_node) {
        if (node == RootNode) RootNode = with_this_node;

        int index = Nodes.IndexOf(node);
        if (index != -1) {
            Nodes[index] = with_this_node;
        }
    }

    public int Index_Of_Node(XmlNodeClass node) {
        return Nodes.IndexOf(node);
    }

    //============
    // PROPERTIES
    //============
    /// <summary>
    /// A new root takes the old one's place in Nodes, or is added to Nodes when there was none, so
    /// Write saves it.
    /// </summary>
    public XmlNodeClass Root {
        get { return RootNode; }
        set {
            if (Nodes == null) Nodes = new ArrayList();
            if (Nodes.Contains(RootNode)) Replace_Root_Node(RootNode, value);
            else { Nodes.Add(value); RootNode = value; }
        }
    }
    public string Filename { get { return XmlFilename; } }
    /// <summary>
    /// These two address the root element's children, unlike this[int] and Node_Count, which cover
    /// the top-level Nodes list.
    /// </summary>
    public XmlNodeClass get_Child(int i) { return RootNode[i]; }
    public int Child_Count { get { return RootNode.Child_Count; } }
    public object Tag { get { return UserTag; } set { UserTag = value; } }
    public bool Read_Only { get { return ReadOnly; } set { ReadOnly = value; } }
    public bool Modified { get { return XmlModified; } set { XmlModified = value; } }
    public int Node_Count { get { return Nodes.Count; } }
    /// <summary>
    /// IndexerName gives the indexer the property name Node for languages that don't use C# indexer
    /// syntax.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Node")]
    public XmlNodeClass this[int i] { get { return (XmlNodeClass)Nodes[i]; } }

    //============
    // OPERATORS
    //============
    private XmlDatabaseClass op_Assign(XmlDatabaseClass a) {
        return this;
    }

    /// <summary>
    /// Recursive: attributes are written before any child, as XmlTextWriter requires, then every
    /// child via Node_Count and get_Node, then the closing tag. Node kinds other than these four
    /// are skipped.
    /// </summary>
    private void Write_Node(XmlNodeClass node, XmlTextWriter xml_writer) {
        switch (node.Node_Type) {
            case XmlNodeClassTypeEnum.Element:
                xml_writer.WriteStartElement(node.Name);

                // add the attributes
                for (int i = 0; i < node.Attribute_Count; i++) {
                    xml_writer.WriteAttributeString(node.get_Attribute(i).Name, node.get_Attribute(i).Value);
                }

                // add the children of this node
                for (int i = 0; i < node.Node_Count; i++) {
                    Write_Node(node.get_Node(i), xml_writer);
                }

                xml_writer.WriteEndElement();
                break;

            case XmlNodeClassTypeEnum.Comment:
                xml_writer.WriteComment(node.Text);
                break;

            case XmlNodeClassTypeEnum.Text:
                xml_writer.WriteString(node.Text);
                break;

            case XmlNodeClassTypeEnum.SignificantWhitespace:
                xml_writer.WriteWhitespace(node.Text);
                break;
        }
    }

    // Enumeration classes
    public abstract class BaseEnumerator {
        protected ArrayList NodeStack;
        protected XmlNodeClass StartNode;

        public abstract bool MoveNext();

        /// <summary>
        /// Nulling the stack makes the next MoveNext start over from StartNode.
        /// </summary>
        public void Reset() {
            NodeStack = null;
        }

        public XmlNodeClass Current {
            get {
                if (Top == null) {
                    return null;
                } else {
                    return Top.Node;
                }
            }
        }

        [System.Runtime.CompilerServices.IndexerName("Stack_Item")]
        public MarkerClass this[int i] {
            get {
                return (MarkerClass)NodeStack[i];
            }
        }

        public int Stack_Count {
            get {
                return NodeStack.Count;
            }
        }

        /// <summary>
        /// Null both before the first MoveNext and after the walk ends; Current and MoveNext use
        /// this to detect the end.
        /// </summary>
        public MarkerClass Top {
            get {
                if (NodeStack != null && NodeStack.Count > 0) {
                    return (MarkerClass)NodeStack[NodeStack.Count - 1];
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// True only before the first MoveNext or after Reset; an exhausted walk is not at start.
        /// </summary>
        public bool At_Start {
            get {
                return NodeStack == null;
            }
        }

        public void Push(MarkerClass new_marker) {
            NodeStack.Add(new_marker);
        }

        public void Pop() {
            NodeStack.RemoveAt(NodeStack.Count - 1);
        }

        protected BaseEnumerator(XmlNodeClass start_node) {
            NodeStack = null;
            StartNode = start_node;
        }

        /// <summary>
        /// One stack level: a node, its depth below StartNode, and a child cursor. Forward walks
        /// keep the index of the next child to visit. Reverse walks keep the index of the child
        /// being visited, which drops to -1 once all are done.
        /// </summary>
        public class MarkerClass {
            public int ChildIndex;
            public int Depth;
            public XmlNodeClass Node;

            public MarkerClass(XmlNodeClass the_node, int the_depth, int child_index) {
                ChildIndex = child_index;
                Depth = the_depth;
                Node = the_node;
            }

            public MarkerClass(XmlNodeClass the_node, int the_depth) {
                ChildIndex = 0;
                Depth = the_depth;
                Node = the_node;
            }
        }
    }

    //============
    // Enumerators for iteration through a tree
    //============
    public partial class Enumerator : BaseEnumerator {
        /// <summary>
        /// Pre-order walk over Node_Count and get_Node. The first call only pushes StartNode. Later
        /// calls pop every marker whose children are used up, then push the next child of the new
        /// top. Example: a root with children A (which has child A1) and B yields root, A, A1, B,
        /// then false once the root's marker is popped.
        /// </summary>
        public override bool MoveNext() {
            if (NodeStack == null) {
                NodeStack = new ArrayList();
                MarkerClass start_marker = new MarkerClass(StartNode, 0);
                Push(start_marker);
                return true;
            }

            if (Top != null) {
                while (Top.ChildIndex >= Top.Node.Node_Count) {
                    Pop();
                    if (Top == null) break;
                }
            }

            if (Top != null) {
                // Post-increment takes the current child and moves the parent's cursor on for the
                // next call.
                MarkerClass new_marker = new MarkerClass(Top.Node.get_Node(Top.ChildIndex++), Top.Depth + 1);
                Push(new_marker);
            }

            return Top != null;
        }
    }

    public partial class ReverseEnumerator : BaseEnumerator {
        /// <summary>
        /// Yields the pre-order sequence backwards. The first call descends through last children
        /// to the deepest last descendant. Each later call moves the top cursor one child left and
        /// again descends to the deepest last descendant, or, once the cursor passes 0, leaves the
        /// parent itself as Current. Example: a root with A (which has child A1) and B yields B,
        /// A1, A, root, then false.
        /// </summary>
        public override bool MoveNext() {
            if (NodeStack == null) {
                NodeStack = new ArrayList();

                XmlNodeClass node = StartNode;
                MarkerClass marker = new MarkerClass(node, 0, node.Node_Count - 1);
                Push(marker);

                int i = 1;
                if (node.Node_Count > 0) {
                    do {
                        node = node.get_Node(node.Node_Count - 1);
                        marker = new MarkerClass(node, i++, node.Node_Count - 1);
                        Push(marker);
                    } while (node.Node_Count > 0);
                }

                return Top != null;
            }

            if (Top != null) {
                // A marker at -1 has already been yielded as Current, so it is popped.
                while (Top.ChildIndex < 0) {
                    Pop();
                    if (Top == null) break;
                }
            }

            if (Top != null) {
                int depth = Top.Depth + 1;
                // When this reaches -1, no child is pushed, and the parent, whose children are all
                // done, becomes Current.
                if (--Top.ChildIndex >= 0) {
                    XmlNodeClass node = Top.Node.get_Node(Top.ChildIndex);

                    // Post-increment, so the pushed child is given one more than the depth of the
                    // marker currently on top.
                    int i = depth++;
                    MarkerClass marker = new MarkerClass(node, i, node.Node_Count - 1);
                    Push(marker);

                    if (node.Node_Count > 0) {
                        do {
                            node = node.get_Node(node.Node_Count - 1);
                            i = depth++;
                            marker = new MarkerClass(node, i, node.Node_Count - 1);
                            Push(marker);
                        } while (node.Node_Count > 0);
                    }
                }
            }


            return Top != null;
        }
    }

    public partial class ChildEnumerator : BaseEnumerator {
        public override bool MoveNext() {
            if (NodeStack == null) {
                NodeStack = new ArrayList();
                MarkerClass start_marker = new MarkerClass(StartNode, 0);
                Push(start_marker);
                return true;
            }

            if (Top != null) {
                while (Top.ChildIndex >= Top.Node.Child_Count) {
                    Pop();
                    if (Top == null) break;
                }
            }

            if (Top != null) {
                MarkerClass new_marker = new MarkerClass(Top.Node[Top.ChildIndex++], Top.Depth + 1);
                Push(new_marker);
            }

            return Top != null;
        }
    }
    public partial class ReverseChildEnumerator : BaseEnumerator {
        public override bool MoveNext() {
            if (NodeStack == null) {
                NodeStack = new ArrayList();

                XmlNodeClass node = StartNode;
                MarkerClass marker = new MarkerClass(node, 0, node.Child_Count - 1);
                Push(marker);

                int i = 1;
                if (node.Child_Count > 0) {
                    do {
                        node = node[node.Child_Count - 1];
                        marker = new MarkerClass(node, i++, node.Child_Count - 1);
                        Push(marker);
                    } while (node.Child_Count > 0);
                }

                return Top != null;
            }

            if (Top != null) {
                while (Top.ChildIndex < 0) {
                    Pop();
                    if (Top == null) break;
                }
            }

            if (Top != null) {
                int depth = Top.Depth + 1;
                if (--Top.ChildIndex >= 0) {
                    XmlNodeClass node = Top.Node[Top.ChildIndex];

                    int i = depth++;
                    MarkerClass marker = new MarkerClass(node, i, node.Child_Count - 1);
                    Push(marker);

                    if (node.Child_Count > 0) {
                        do {
                            node = node[node.Child_Count - 1];
                            i = depth++;
                            marker = new MarkerClass(node, i, node.Child_Count - 1);
                            Push(marker);
                        } while (node.Child_Count > 0);
                    }
                }
            }


            return Top != null;
        }
    }
};
