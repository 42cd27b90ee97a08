/// <summary>
/// Builds a small eight-node tree and walks it with the database's forward and reverse child
/// enumerators. The walks assert nothing; they only show whether the traversal runs to its end
/// without throwing. Each test rebuilds the tree first, so TestDatabase holds a fresh database and
/// the two tests share no nodes.
/// </summary>
class XmlDatabaseUTClass
{
    XmlDatabaseClass TestDatabase;

    public XmlDatabaseUTClass()
    {
        // TestDatabase stays null until a test calls Make_Test_Database.
        TestDatabase = null;
    }


    public void Test_All()
    {
        Test_Child_Enumerator();
        Test_Reverse_Child_Enumerator();
    }


    public void Test_Child_Enumerator()
    {
        Make_Test_Database();
        
        XmlDatabaseClass.
        ChildEnumerator a_enumerator = new XmlDatabaseClass.ChildEnumerator(TestDatabase.Root);

        // The first MoveNext is taken outside the loop, so the loop only runs once a first item
        // exists; the loop body is empty.
        if (a_enumerator.MoveNext())
        {
            while (a_enumerator.MoveNext())
            {
            }
        }
    }


    public void Test_Reverse_Child_Enumerator()
    {
        Make_Test_Database();
        
        XmlDatabaseClass.
        ReverseChildEnumerator a_enumerator = new XmlDatabaseClass.ReverseChildEnumerator(TestDatabase.Root);

        if (a_enumerator.MoveNext())
        {
            do
            {                
                // Top is checked for null before being read, and the value read is not used
                // further.
                if (a_enumerator.Top != null)
                {
                    var a_top = a_enumerator.Top;
                }
            }
            while (a_enumerator.MoveNext());
        }
    }


    private void Make_Test_Database()
    {
        TestDatabase = new XmlDatabaseClass();

        // The last constructor argument matches each node's depth: 0 for the root, 1 for nodes 2
        // and 5, 2 for their children. Root 1 holds 2 and 5, node 2 holds 3 and 4, and node 5
        // holds 6, 7 and 8, so the names 1 to 8 follow a depth-first order of the tree.
        XmlNodeClass One = new XmlNodeClass(XmlNodeClassTypeEnum.NormalNode,TestDatabase,null,0);
        One.Name = "1";
        TestDatabase.Root = One;

        XmlNodeClass Two = new XmlNodeClass(XmlNodeClassTypeEnum.NormalNode,TestDatabase,One,1);
        Two.Name = "2";
        One.Add_Node(Two);

        XmlNodeClass Five = new XmlNodeClass(XmlNodeClassTypeEnum.NormalNode,TestDatabase,One,1);
        Five.Name = "5";
        One.Add_Node(Five);

        XmlNodeClass Three = new XmlNodeClass(XmlNodeClassTypeEnum.NormalNode,TestDatabase,Two,2);
        Three.Name = "3";
        Two.Add_Node(Three);

        XmlNodeClass Four = new XmlNodeClass(XmlNodeClassTypeEnum.NormalNode,TestDatabase,Two,2);
        Four.Name = "4";
        Two.Add_Node(Four);

        XmlNodeClass Six = new XmlNodeClass(XmlNodeClassTypeEnum.NormalNode,TestDatabase,Five,2);
        Six.Name = "6";
        Five.Add_Node(Six);

        XmlNodeClass Seven = new XmlNodeClass(XmlNodeClassTypeEnum.NormalNode,TestDatabase,Five,2);
        Seven.Name = "7";
        Five.Add_Node(Seven);

        XmlNodeClass Eight = new XmlNodeClass(XmlNodeClassTypeEnum.NormalNode,TestDatabase,Five,2);
        Eight.Name = "8";
        Five.Add_Node(Eight);
    }

}
