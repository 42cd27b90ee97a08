/// <summary>
/// Holds an XmlNodeClass with an XRefDepth; the parameterless constructor leaves null and 0.
/// </summary>
class TreeTagClass {
    public XmlNodeClass Node;
    public int XRefDepth;

    public TreeTagClass(XmlNodeClass the_node, int xref_depth) {
        Node = the_node;
        XRefDepth = xref_depth;
    }

    public TreeTagClass() {
    }
};
