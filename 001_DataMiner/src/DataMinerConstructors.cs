/*
 * Supplies the constructors of several partial classes. Each enumerator hands its start node to
 * its base class, and each path class either starts with empty lists or copies another path
 * through Copy.
 */
using System.Collections;

public partial class XmlDatabaseClass
{
	public partial class Enumerator { public Enumerator(XmlNodeClass start_node) : base(start_node) { } }
	public partial class ReverseEnumerator { public ReverseEnumerator(XmlNodeClass start_node) : base(start_node) { } }
	public partial class ChildEnumerator { public ChildEnumerator(XmlNodeClass start_node) : base(start_node) { } }
	public partial class ReverseChildEnumerator { public ReverseChildEnumerator(XmlNodeClass start_node) : base(start_node) { } }
}

partial class XmlPathClass
{
	public XmlPathClass() { ElementPath = new ArrayList(); }
	public XmlPathClass(XmlPathClass path) { Copy(path); }
}

internal partial class XRefPathClass
{
	public XRefPathClass() { ElementPath = new ArrayList(); PathQualifiers = new ArrayList(); }
	public XRefPathClass(XRefPathClass path) { Copy(path); }
}
