 /*
  * Finds XML nodes by stored element paths and pulls text or attribute values out of matching
  * nodes. XRefPathClass records a path from a tree view selection, one optional attribute
  * qualifier per step. It can shorten that path against other paths, resolve it against an
  * XmlNodeClass tree and read or write it as XML. Where a node has no child for the next step, its
  * DataMinerTagClass cross-reference nodes are tried instead. XmlValueSpecClass combines a path
  * with name, attribute or free-text criteria, returns the first value that matches, and saves and
  * loads itself with its path nested inside.
  */
 using System;
 using System.IO;
 using System.Xml;
 using System.Windows.Forms;
 using System.Collections;
 using System.Runtime.CompilerServices;
 
 
 /////////////////////////////////////////////////////////////////////////////
 //   DataMiner Classes
 /////////////////////////////////////////////////////////////////////////////
 
 internal class DataMinerTagClass : TagClass
 {
   /// <summary>
   /// The copy gets the same flags and its own list, but the list holds the same XmlNodeClass
   /// objects as the source, so the referenced nodes are shared.
   /// </summary>
   public override TagClass Copy()
   {
     DataMinerTagClass new_tag = new DataMinerTagClass();
   
     new_tag.Inherited = Inherited;
     new_tag.ObsoleteType = ObsoleteType;
     
     // A tag with no cross-references stays with a null list, so XRef_Count and Add_XRef must
     // handle null.
     new_tag.XRefChildren = null;
     if (XRefChildren != null)
       new_tag.XRefChildren = new ArrayList(XRefChildren);
   
     return new_tag;
   }
   
   public DataMinerTagClass() { }
   public DataMinerTagClass(bool inherited) { Inherited = inherited; }

   public bool  Is_Inherited               
   {
     get { return Inherited; }
     set { Inherited = value; }
   }
   
   bool Inherited;
   bool ObsoleteType;
 
   public bool  Is_Obsolete                 
   {
     get { return ObsoleteType; }
     set { ObsoleteType = value; }
   }
 
   /// <summary>
   /// A null list (nothing ever added) counts as zero.
   /// </summary>
   public int XRef_Count                   
   {
     get
     {
       if (XRefChildren != null)
         return XRefChildren.Count;
       else
         return 0;
     }
   }
   
   /// <summary>
   /// IndexerNameAttribute makes this indexer show up as a property named XRef instead of Item to
   /// other .NET languages. It reads entry i as an XmlNodeClass, so i must be below XRef_Count.
   /// </summary>
   [IndexerNameAttribute("XRef")]
   public XmlNodeClass this [int i]
   {
   get { return (XmlNodeClass) XRefChildren[i]; }
   }
   
   /// <summary>
   /// The list is created on the first add, so a tag that never gets a cross-reference keeps a null
   /// list.
   /// </summary>
   public void Add_XRef(XmlNodeClass new_xref)
   {
     if (XRefChildren == null)
       XRefChildren = new ArrayList();
     
     XRefChildren.Add(new_xref);
   }
   
   ArrayList XRefChildren;
 }
 
 
 
 /// <summary>
 /// Tag holding a single counter. Copy carries only that count into a new tag.
 /// </summary>
 internal class DatabaseMapTagClass : TagClass
 {
   public override TagClass Copy()
   {
     DatabaseMapTagClass new_tag = new DatabaseMapTagClass();
   
     new_tag.ParameterUseCount = ParameterUseCount;
   
     return new_tag;
   }
   
   public int UseCount           // Appears as a parameter
   {
     get { return ParameterUseCount; }
     set { ParameterUseCount = value; }
   }
   
   int ParameterUseCount;
 }
 
 
 
 internal partial class XRefPathClass : XmlBasePathClass
 {
   public void Add_Qualifier(XmlAttributeClass attr)
   {
     PathQualifiers.Add(attr);
   }
   
   public void Add_Qualifier_Front(XmlAttributeClass attr)
   {
     PathQualifiers.Insert(0, attr);
   }
   
   /// <summary>
   /// Parallel to ElementPath: entry i is the attribute that step i must carry, or null for no
   /// qualifier. Every method here adds, removes or inserts steps and qualifiers together, so both
   /// lists keep the same length.
   /// </summary>
   ArrayList PathQualifiers;
   
   /// <summary>
   /// Walks from the selected node up through its parents and puts each step at the front, so the
   /// finished path runs from the root down to the selected node. Both lists are cleared first, and
   /// a null node leaves an empty root path.
   /// </summary>
   public void Set_Root_Path_From_Tree_Node(TreeNode tree_node, bool add_attribute_qualifiers)
   {
     TreeTagClass tag;
   
     ElementPath.Clear();
     PathQualifiers.Clear();
   
     if (tree_node != null)
  for (;;)
  {
    tag = (TreeTagClass) tree_node.Tag;
   
    // A tree node without a TreeTagClass tag adds neither a step nor a qualifier, which keeps the
    // two lists aligned.
    if (tag != null)
    {
      Add_Path_Step_Front(tag.Node.Name);
      
      // With qualifiers on, a step is qualified by its node's first attribute only, name and value
      // together; nodes without attributes get null.
      if (!add_attribute_qualifiers)
        PathQualifiers.Insert(0, null);
      else if (tag.Node.Attribute_Count > 0)
      {
      XmlAttributeClass attr;

      attr = tag.Node.get_Attribute(0);
      PathQualifiers.Insert(0, attr);
      }
      else
        PathQualifiers.Insert(0, null);
        
    }
     
    tree_node = tree_node.Parent;
    
    if (tree_node == null)
      break;
  }
     
     
   FromRoot = true;
   }
   
   /// <summary>
   /// Builds the full root path, then cuts off the longest leading part it shares with any of the
   /// given paths and marks the rest as relative. Example: for a/b/c/d against [a/x, a/b], the
   /// first gives 1 matching step and the second 2, so a/b is removed and c/d remains.
   /// </summary>
   public void Set_Relative_Path_From_Tree_Node(TreeNode tree_node, ArrayList relative_to_these_paths
                                               ,bool add_attribute_qualifiers)
   {
   int i, j, keep_count, keep_index;
   XmlPathClass path;
   
     Set_Root_Path_From_Tree_Node(tree_node, add_attribute_qualifiers);
     
     keep_count = 0;
     keep_index = -1;
     

     // Only a strictly longer match replaces the kept one, so among equal matches the earliest
     // path in the list wins.
     for (i = 0; i < relative_to_these_paths.Count; i++)
     {
       path = (XmlPathClass) relative_to_these_paths[i];
       
       // A candidate with more steps than this path can't be its prefix and is skipped.
       if (Path_Step_Count < path.Path_Step_Count)
         continue;
       
       for (j = 0; j < path.Path_Step_Count; j++)
       {
       // Steps match case-insensitively, and a "*" on either side matches any name. j ends as the
       // number of leading steps that matched.
       if (string.Compare(path[j], "*") != 0 && string.Compare(this[j], "*") != 0
       &&  string.Compare(this[j], path[j], true) != 0)
         break;
       }
         
       if (j > keep_count)
       {
       keep_count = j;
       keep_index = i;
       }
     }
     
     // If no candidate matched even one step, keep_index stays -1 and the path stays a root path.
     if (keep_index > -1)
     {
     FromRoot = false;

     ElementPath.RemoveRange(0, keep_count);
     PathQualifiers.RemoveRange(0, keep_count);
     }
   }

   /// <summary>
   /// Prefixes this path with the steps of start_path, which carry no qualifiers, into a new root
   /// path. The search then starts at start_node, whose Depth picks the step it must match, so
   /// Depth has to be counted in the same way as the combined steps.
   /// </summary>
   public override XmlNodeClass Find_Relative_To_Node(XmlNodeClass start_node, XmlPathClass start_path)
   {
   XRefPathClass combined_path = new XRefPathClass();
   int i;

     combined_path.FromRoot = true;
   
     if (start_path.Path_Step_Count > 0)
       for (i = 0; i < start_path.Path_Step_Count; i++) 
       {
       combined_path.Add_Path_Step(start_path[i]);
       
       // A null qualifier per copied step keeps the combined lists aligned.
       combined_path.PathQualifiers.Add(null);
       }
   
     if (Path_Step_Count > 0)
       for (i = 0; i < Path_Step_Count; i++)
       {
       combined_path.Add_Path_Step(this[i]);
       
       XmlAttributeClass attribute = (XmlAttributeClass) PathQualifiers[i];

       combined_path.PathQualifiers.Add(attribute);
       }
     
   return combined_path.Root_Path_Find_Node(start_node, start_node.Depth);
   }
   
   public override XmlNodeClass Find_XRefed_Node(XmlNodeClass start_node)
   {
     return Root_Path_Find_Node(start_node, start_node.Depth);
   }
   
   /// <summary>
   /// Checks that node matches step depth, then walks down one step at a time. A "*" next step
   /// tries every child recursively. A qualified next step tries only children with that name whose
   /// named attribute has exactly the qualifier's value. Otherwise it follows the child looked up
   /// by name. If the walk stops before the last step, the cross-reference nodes in the stopped
   /// node's tag are each tried as the next step. The first full match is returned, otherwise null.
   /// </summary>
   XmlNodeClass Root_Path_Find_Node(XmlNodeClass node, int depth)
   {
   XmlAttributeClass attribute;
   XmlNodeClass found;
   XmlNodeClass new_node;
   DataMinerTagClass tag;
   int i, j, k;
   
     // A depth past the last step can match nothing.
     if (depth >= Path_Step_Count)
       return null;
     
     j = depth + 1;
     
     for (;;)
     {
       // Unlike the relative-path test, the names here are compared case-sensitively, and only the
       // first character of the step is checked for '*'.
       if (!(this[depth][0] == '*' || string.Compare(this[depth], node.Name) == 0))
         return null;
       
       // Reaching the last step means node is the node the path names.
       if (depth == (Path_Step_Count - 1))
         return node;
       
       // After all wildcard children fail, control leaves the loop, so the cross-references of
       // this node are also tried.
       if (this[j][0] == '*')
       {
         for (i = 0; i < node.Child_Count; i++)
         {
         found = Root_Path_Find_Node(node[i], depth + 1);
         
           if (found != null)
             return found;
         }
         
         break;
       }
       
       // The recursive call passes j so the child is checked again against the step it was chosen
       // for. If no qualified child works, the loop is left for the cross-reference fallback.
       if (PathQualifiers[j] != null)
       {
       XmlAttributeClass  attr = (XmlAttributeClass) PathQualifiers[j];
       
         for (i = 0; i < node.Child_Count; i++)
           if (string.Compare(this[j], node[i].Name) == 0)
           {
           attribute = node[i].get_Attribute(attr.Name);
           
             if (attribute != null && string.Compare(attribute.Value, attr.Value) == 0)
             {
               found = Root_Path_Find_Node(node[i], j);
               
               if (found != null)
                 return found;
             }
           }
           
           break;
       }
       
       // Looked up by the next step's name. A missing child stops the walk at node so its
       // cross-references can stand in for that step.
       new_node = node[this[j]];
       
       if (new_node == null) 
         break;
       
       depth++;
       j++;
       
       node = new_node;
       
       if (depth >= Path_Step_Count)
         return null;
     }
     
     // node is the deepest node reached. A node without a DataMinerTagClass tag has no
     // cross-references, so the search fails.
     tag = (DataMinerTagClass) node.UserTag;
     
     if (tag == null)
       return null;
     
     // Each cross-referenced node is matched against step depth + 1, the step that no real child
     // satisfied, as if it were a child of node.
     for (k = 0; k < tag.XRef_Count; k++)
     {
     XmlNodeClass xref = tag[k];
     
       found = Root_Path_Find_Node(xref, depth + 1);
       
       if (found != null)
         return found;
     }
     
     return null;
   }
   
   /// <summary>
   /// Example: a root path a/b where b is qualified by id=5 gives "(root) -&gt; a -&gt; b (id = 5)
   /// ". A qualified step ends with a trailing space.
   /// </summary>
   public override string Get_Path_Display_String()
   {
   int i;
   string str;
     
     if (FromRoot)
       str = "(root)";
     else
       str = "(ForEach)";
     
     for (i = 0; i < ElementPath.Count; i++)
     {
     str += " -> " + ((string) ElementPath[i]);
     
       if (PathQualifiers[i] != null)
       {
       XmlAttributeClass  attribute = (XmlAttributeClass) PathQualifiers[i];
       
       str += string.Format(" ({0} = {1}) ", attribute.Name, attribute.Value);
       }
     }
   
   return str;
   }
 
   /// <summary>
   /// Any node is accepted, so an XmlValueSpecClass using this path filters only by its other
   /// criteria.
   /// </summary>
   public override bool Matches(XmlNodeClass node)
   {
     return true;
   }
   
   
   public XRefPathClass op_Assign(XRefPathClass a)
   {
     Copy(a);
     
     return this;
   }
   
   
   /// <summary>
   /// Gives this path new lists with the same entries, so later edits to either path's lists don't
   /// affect the other. The qualifier attribute objects themselves are shared.
   /// </summary>
   public void Copy(XRefPathClass a)
   {
     FromRoot = a.FromRoot;
     ElementPath = new ArrayList(a.ElementPath);
     PathQualifiers = new ArrayList(a.PathQualifiers);
   }
   
   
   public override XmlBasePathClass MakeCopy()
   {
   return new XRefPathClass (this);
   }
   
   /// <summary>
   /// Writes XRefPath with a FromRoot attribute ("True" or "False") and one PathStep per step. The
   /// step name comes first as text, followed by optional QualifierAttribute and QualifierValue
   /// children. Load expects this shape.
   /// </summary>
   public override bool Save(XmlTextWriter xml_writer)
   {
   int i;

     xml_writer.WriteStartElement("XRefPath");
     xml_writer.WriteAttributeString("FromRoot", Convert.ToString(FromRoot));
     
     for (i = 0; i < Path_Step_Count; i++)
     {
     xml_writer.WriteStartElement("PathStep");
     
       xml_writer.WriteString(this[i]);
       
       if (PathQualifiers[i] != null)
       {
       XmlAttributeClass attribute = (XmlAttributeClass) PathQualifiers[i];
       
       xml_writer.WriteStartElement("QualifierAttribute");

       xml_writer.WriteString(attribute.Name);
       
       xml_writer.WriteEndElement();
       
       xml_writer.WriteStartElement("QualifierValue");
     
       xml_writer.WriteString(attribute.Value);
       
       xml_writer.WriteEndElement();
       }
       
     xml_writer.WriteEndElement();
     }
     
     
     xml_writer.WriteEndElement();
     
   return true;
   }   
   
   public enum LoadEnum 
   { kLoadNone = 0, kLoadStep = 1, kLoadQualifierAttribute = 2, kLoadQualifierValue = 3 };
   
   
   /// <summary>
   /// Adds the stored steps to the end of the current lists without clearing them first. It returns
   /// false if FromRoot is missing, or if reading throws, in which case the error text replaces
   /// messages.
   /// </summary>
   public override bool Load(XmlTextReader xml_reader, ref string messages)
   {
       LoadEnum load_now;
       String attr;
     
       attr = xml_reader.GetAttribute("FromRoot");
   
       if (attr == null)
           return false;

       // The compare is case-sensitive, so only the exact "True" that Save writes gives a root
       // path.
       FromRoot = string.Compare(attr, "True") == 0;
       
       // A self-closing XRefPath has no end tag to wait for, so the path has no steps beyond what
       // the lists already held.
       if (xml_reader.IsEmptyElement)
           return true;
       
       load_now = LoadEnum.kLoadNone;
   
       try
       {
           while (xml_reader.Read())
           {
               switch (xml_reader.NodeType)
               {
                   // load_now says which element is open. Closing a qualifier element goes back to
                   // the step, closing PathStep goes back to none, and an end tag seen with
                   // nothing open is XRefPath's own, where reading stops.
                   case XmlNodeType.EndElement:
                       
                       switch (load_now)
                       {
                           case LoadEnum.kLoadNone:
                               return true;
                               
                           case LoadEnum.kLoadQualifierAttribute:
                           case LoadEnum.kLoadQualifierValue:
                               load_now = LoadEnum.kLoadStep;
                               break;
                           default:
                               load_now = LoadEnum.kLoadNone;
                               break;
                           
                           
                       }
                       break;
                    
                   case XmlNodeType.Element:
                       
                       if (string.Compare(xml_reader.Name, "PathStep") == 0)
                           load_now = LoadEnum.kLoadStep;
                       else if (string.Compare(xml_reader.Name, "QualifierAttribute") == 0)
                           load_now = LoadEnum.kLoadQualifierAttribute;
                       else if (string.Compare(xml_reader.Name, "QualifierValue") == 0)
                           load_now = LoadEnum.kLoadQualifierValue;
                       
                       break;
                   
                   // Step text adds a step with a null qualifier. Qualifier texts then fill in
                   // that last qualifier, name first, so a QualifierValue without an earlier
                   // QualifierAttribute would have no attribute to set.
                   case XmlNodeType.Text:
                       switch (load_now)
                       {
                           case LoadEnum.kLoadStep:
                               ElementPath.Add(xml_reader.Value);
                               PathQualifiers.Add(null);

                               break;
                               
                           case LoadEnum.kLoadQualifierAttribute:
                               PathQualifiers[PathQualifiers.Count - 1] = new XmlAttributeClass(xml_reader.Value, null);
                               break;
                               
                           case LoadEnum.kLoadQualifierValue:
                               ((XmlAttributeClass) PathQualifiers[PathQualifiers.Count - 1]).Value = xml_reader.Value;
                               break;
                       }
                       break;
               }
     
           }
       }
       catch (Exception ex)
       {
           // Any exception stops loading and replaces messages with its text.
           messages = ex.ToString() + "\r\n";
           return false;
       }
       
       return true;
       
   }
 };
 
 
 
 /// <summary>
 /// A value query. An optional path filters nodes, then either free-text search, element-name match
 /// or attribute/element value retrieval decides what Get_Value returns. Matches is true exactly
 /// when Get_Value returns a value.
 /// </summary>
 internal class XmlValueSpecClass
 {
     /****************************************************************************
     *                                                                           *
     * If the MatchAnyText is set then any attribute or attribute value          *
     * matching the string will be returned.                                     *
     * If MatchElementName is set the element name is matched.                   *
     * Otherwise if MatchAttribute is set it will use the MatchPath and          *
     * MatchAttributeName.  Otherwise it will try to match the whole path        *
     * return either an                                                          *
     *                                                                           *
     ****************************************************************************/
     
     string MatchAttributeName;
     string MatchElementName;
     string MatchAnyText;
     bool WholeWordOnly;
     
     /////////////////////////////////////////////////////////////////////////
     //  ReturnValueType
     
     public ValueSpecType ValueType
     {
     get { return ReturnValueType; }
     set { ReturnValueType = value; }
     }
     
     ValueSpecType ReturnValueType;
     
     
     /////////////////////////////////////////////////////////////////////////
     //  MatchPath
     
     public XmlBasePathClass Path
     {
     get { return MatchPath; }
     set { MatchPath = value; }
     }
     
     XmlBasePathClass MatchPath;

     
     public XmlValueSpecClass(XmlValueSpecClass val)
     {
       Copy(val);
     }
     
     public XmlValueSpecClass()
     {
       MatchPath = null;
       
       MatchAttributeName = null;
       MatchAnyText = null;
   
       // A value outside the enum, so until it is set, value retrieval and both display strings
       // give null.
       ReturnValueType = (ValueSpecType)(-1); // Invalid value.
       
     }
   
     
     public void Match_Path(XmlBasePathClass path)
     {
       MatchPath = path;
     }

     public void Match_Element_Name(string name)
     {
       MatchElementName = name;
     }
     
     public void Match_Attribute(string name)
     {
       MatchAttributeName = name;
     }

     /// <summary>
     /// The text is stored lowercase because the substring searches in Get_Value lowercase only the
     /// node's text before calling IndexOf.
     /// </summary>
     public void Match_Any_Text(string any_text, bool whole_word)
     {
       MatchAnyText = any_text.ToLower();
       
       WholeWordOnly = whole_word;
     }
     
     public bool Matches(XmlNodeClass node)
     {
       return Get_Value(node) != null;
     }
     
     
     /// <summary>
     /// Tests are applied in order, and the first that applies decides the result. The path filter
     /// comes first. If any-text is set, it alone decides the result. Otherwise an element-name
     /// match returns the name. Otherwise the value selected by ReturnValueType is returned,
     /// provided the required attribute exists. Values come back in their original case.
     /// </summary>
     public string Get_Value(XmlNodeClass node)
     {
     int i, k;
     string s, t, any_text;
     
       if (MatchPath != null)
         if (!MatchPath.Matches(node))   // Not the kind of node we're looking for.
           return null;
     
       any_text = MatchAnyText;
       if (any_text != null)
       {
         // In whole-word mode the element name must equal the text, ignoring case. Otherwise it
         // only has to contain it.
         if ((t = node.Name) != null)
         {
           /////////////////////////////////////
           // Element names.
           
           if (WholeWordOnly)
           {
             if (string.Compare(t, any_text, true) == 0)
               return node.Name;
           }
           else if (t.ToLower().IndexOf(MatchAnyText) != -1)
             return node.Name;
         }
           
         
         // For each attribute in order, the value is tested before the name, and the first hit is
         // returned.
         for (i = 0; i < node.Attribute_Count; i++)
         {
           if (WholeWordOnly)
           {
             if (string.Compare(node.get_Attribute(i).Value, MatchAnyText, true) == 0)
               return node.get_Attribute(i).Value;
   
             if (string.Compare(node.get_Attribute(i).Name, MatchAnyText, true) == 0)
               return node.get_Attribute(i).Name;
           }
           else
           {
             s = node.get_Attribute(i).Value.ToLower();
             if (s.IndexOf(MatchAnyText) != -1)
               return node.get_Attribute(i).Value;
             
             s = node.get_Attribute(i).Name.ToLower();
             if (s.IndexOf(MatchAnyText) != -1)
               return node.get_Attribute(i).Name;
           }
         }
         
         // Only text nodes and elements have content to search. Any other node type ends the
         // any-text search with null.
         switch (node.Node_Type)
         {
           case XmlNodeClassTypeEnum.kXmlText:
             s = node.Text;
             break;
             
           case XmlNodeClassTypeEnum.kXmlElement:
             s = node.Element_Text;
             break;
             
           default:
             s = null;
             break;
         }
         
         if (s != null)
         {
         String lower;
         
           t = s;
           
           lower = s.ToLower();
           
           // Only the first occurrence is checked. With "cat", "concat cat" fails in whole-word
           // mode because the first hit, at 3, follows 'n', even though the later "cat" stands
           // alone.
           if ((i = lower.IndexOf(MatchAnyText)) == -1) // The main case.
             return null;
             
           // A whole-word hit needs a non-word character, or the string edge, on both sides.
           // Example: "the cat." with "cat" finds i = 4, lower[3] is a space, k = 7, lower[7] is
           // '.', so the text is returned.
           if (WholeWordOnly)
           {
             if (i > 0 && Is_Alphanumeric(lower[i - 1]))
               return null;
               
             k = MatchAnyText.Length + i;
             if (k <= (lower.Length - 1) && Is_Alphanumeric(lower[k]))
               return null;
           }
           
           return t;
         }
         
         return null;
       }
       
       
       // Compared ignoring case, and on a match the node's own name is returned instead of a
       // value.
       if (MatchElementName != null && string.Compare(node.Name, MatchElementName, true) == 0)
         return node.Name;
       
         
       /////////////////////////////////////////////////////////////////////
       // Do the actual find.
       
       XmlAttributeClass  attribute = null;
       
       // A node without the requested attribute gives no value, whatever ReturnValueType is.
       if (MatchAttributeName != null)
         if ((attribute = node.get_Attribute(MatchAttributeName)) == null)
           return null;
       
       switch (ReturnValueType)
       {
         case ValueSpecType.kAttribute:
           return attribute.Value;
           
         case ValueSpecType.kElement:
           return node.Element_Text;
           
         default:
           return null;
       }
     }
     
     /// <summary>
     /// Attribute specs read like "&lt;path&gt; Attribute \"name\"", element specs show only the
     /// path. Both need MatchPath to be set.
     /// </summary>
     public string Get_Display_String()
     {
       string str;

       switch (ReturnValueType)
       {
         case ValueSpecType.kAttribute:
           str = string.Format("{0} Attribute \"{1}\"", MatchPath.Get_Path_Display_String(),
                              MatchAttributeName);
           break;
           
         case ValueSpecType.kElement:
           str = MatchPath.Get_Path_Display_String();
       break;
       
       default:
         return null;
       }
       
       return str;
       
       }
       
       /// <summary>
       /// Gives a short column label: the attribute name, or the last step of the path for element
       /// values.
       /// </summary>
       public string Get_Column_String()
       {
         switch (ReturnValueType)
         {
           case ValueSpecType.kAttribute:
             return MatchAttributeName;
             
           case ValueSpecType.kElement:
           XmlBasePathClass path = MatchPath;
           
             return path == null ? null : path.Get_Last_Step();
             
           default:
             return null;
         }
     }
     
     
     /// <summary>
     /// Writes the three match strings only when set. It always writes WholeWordOnly and
     /// ReturnValueType as its integer value, then nests the path's own element inside
     /// XmlValueSpec.
     /// </summary>
     public bool Save(XmlTextWriter xml_writer)
     {
     string str;
     
       xml_writer.WriteStartElement("XmlValueSpec");
   
       if ((str = MatchAttributeName) != null)
         xml_writer.WriteAttributeString("MatchAttributeName", MatchAttributeName);
         
       if ((str = MatchElementName) != null)
         xml_writer.WriteAttributeString("MatchElementName", MatchElementName);
         
       if ((str = MatchAnyText) != null)
         xml_writer.WriteAttributeString("MatchAnyText", MatchAnyText);
         
       xml_writer.WriteAttributeString("WholeWordOnly", Convert.ToString(WholeWordOnly));
     
       xml_writer.WriteAttributeString("ReturnValueType", Convert.ToString((int) ReturnValueType));
       
       
       {
       XmlBasePathClass path = MatchPath;
       
         if (path != null)
           path.Save(xml_writer);
       }
       
       xml_writer.WriteEndElement();
       
     return true;
     }   
     
     
     /// <summary>
     /// Reads the attributes written by Save. Match strings that are absent keep their current
     /// values.
     /// </summary>
     public bool Load(XmlTextReader xml_reader, ref string messages)
     {
     String attr;
     

       attr = xml_reader.GetAttribute("MatchAttributeName");
       if (attr != null)
         MatchAttributeName = attr;
     
       attr = xml_reader.GetAttribute("MatchElementName");
       if (attr != null)
         MatchElementName = attr;

       attr = xml_reader.GetAttribute("MatchAnyText");
       if (attr != null)
         MatchAnyText = attr;

       WholeWordOnly = string.Compare(xml_reader.GetAttribute("WholeWordOnly"), "True") == 0;
     
       attr = xml_reader.GetAttribute("ReturnValueType");
       // A missing attribute makes Convert.ToInt32 return 0, so the spec gets the enum member
       // numbered 0 instead of the invalid value.
       ReturnValueType = (ValueSpecType) Convert.ToInt32(attr);

       if (xml_reader.IsEmptyElement)
           return true;
       
       try
       {
           // Each child element is handed to the path loader. The next end tag is taken as
           // XmlValueSpec's own, which relies on the path loader reading past the path's own end
           // tag, as XRefPathClass.Load does.
           while (xml_reader.Read())
           {
               switch (xml_reader.NodeType)
               {
                   case XmlNodeType.EndElement:
                       return true;
                    
                   case XmlNodeType.Element:
                       if (!XmlBasePathClass.LoadPath(xml_reader, ref MatchPath, ref messages))
                           return false;
                       break;
               }
     
           }
       }
       catch (Exception ex)
       {
           messages = ex.ToString() + "\r\n";
           return false;
       }
       
       return true;
       
   }
   
     
   public XmlValueSpecClass op_Assign(XmlValueSpecClass a)
   {
     Copy(a);
     
     return this;
   }
   
   /// <summary>
   /// The path is copied through MakeCopy so edits to one spec's path don't change the other's.
   /// </summary>
   private void Copy(XmlValueSpecClass val)
   {
     ReturnValueType = val.ReturnValueType;
     
     MatchPath = val.MatchPath == null ? null : val.MatchPath.MakeCopy();
     MatchAttributeName = val.MatchAttributeName == null ? null : string.Copy(val.MatchAttributeName);
     MatchElementName = val.MatchElementName;
     MatchAnyText = val.MatchAnyText;
     WholeWordOnly = val.WholeWordOnly;
   }
   
   /// <summary>
   /// Only ASCII letters, digits and underscore count as word characters, so accented letters act
   /// as word boundaries in whole-word matching.
   /// </summary>
   private bool Is_Alphanumeric(char c)
   {
     if (c >= 'a' && c <= 'z')
       return true;

     if (c >= 'A' && c <= 'Z')
       return true;

     if (c >= '0' && c <= '9')
       return true;
   
   return c == '_';
   }
 };
 
 
 /////////////////////////////////////////////////////////////////////////////
 
 internal class DisplayMessageClass
 {
   /// <summary>
   /// Pairs display text with an arbitrary object, which callers can use to find what the message
   /// refers to.
   /// </summary>
   public DisplayMessageClass(string msg, object tag)
   {
     Message = msg;
     Tag = tag;
   }
   
   public DisplayMessageClass(string msg)
   {
     Message = msg;
     Tag = null;
   }
   
   public DisplayMessageClass()
   {}
   
 
   public string           Message;
   
   public object           Tag;
 };
 
 
 
 
 
 
 
 /////////////////////////////////////////////////////////////////////////////
