using System;

/// <summary>
/// The user data an XmlNodeClass carries; each kind of tag copies itself when its node is copied.
/// </summary>
public abstract class TagClass
{
	public abstract TagClass Copy();
}

public class XmlAttributeClass
{
	public string Name;
	public string Value;

	public XmlAttributeClass()
	{
	}

	public XmlAttributeClass(string name, string value)
	{
		Name = name;
		Value = value;
	}
}

/// <summary>
/// The reader builds Element, Text, Comment and SignificantWhitespace nodes; the other names are
/// the same kinds under the names the rest of the code uses.
/// </summary>
public enum XmlNodeClassTypeEnum
{
	Unknown = 0,
	Element = 1, Tag = Element, NormalNode = Element, TAG_WITH_CHILDREN_NODE = Element, ELEMENT = Element, kXmlElement = Element,
	Text = 2, TEXT_NODE = Text, TEXT = Text, kXmlText = Text,
	Comment = 3, COMMENT_NODE = Comment, COMMENT = Comment,
	SignificantWhitespace = 4, WHITESPACE_NODE = SignificantWhitespace, WHITESPACE = SignificantWhitespace,
}

/// <summary>
/// What a value spec returns; the number is saved in query files.
/// </summary>
public enum ValueSpecType
{
	kElement = 0, VALUE_TYPE_TEXT = kElement, UNBOUND = kElement,
	kAttribute = 1, VALUE_TYPE_ATTRIBUTE = kAttribute, ATTRIBUTE = kAttribute,
}

public enum DataMinerParseEnum
{
	PARSE_TYPE_NO_PARSE_NEEDED,
	PARSE_TYPE_COMMA_LIST,
	PARSE_TYPE_COMMA_LIST_COUNT,
}

/// <summary>
/// Indices into Form1's NodeIconImageList; 4 is the writable (checked out) file, as Form1's check-out sets it.
/// </summary>
public enum NodeImageEnum
{
	NODE_IMAGE_TOP_LEVEL_READONLY,
	NODE_IMAGE_ELEMENT,
	NODE_IMAGE_TEXT,
	NODE_IMAGE_COMMENT,
	NODE_IMAGE_TOP_LEVEL,
}

/// <summary>
/// The numeric Type= of a parameter in DatabaseMapExport.xml.
/// </summary>
public enum GameObjectParameterTypeEnum
{
	OBJECT_TYPE, OBJECT_TYPE_LIST, OBJECT_TYPE_LIST_2, OBJECT_TYPE_LIST_3, OBJECT_TYPE_LIST_4, OBJECT_TYPE_LIST_5,
	OBJECT_TYPE_LIST_6, OBJECT_TYPE_LIST_7, OBJECT_TYPE_LIST_8, OBJECT_TYPE_LIST_9, OBJECT_TYPE_LIST_10,
	OBJECT_TYPE_LIST_11, OBJECT_TYPE_LIST_12, OBJECT_TYPE_LIST_13, OBJECT_TYPE_LIST_14, OBJECT_TYPE_LIST_15,
	OBJECT_TYPE_LIST_16, OBJECT_TYPES_USING_BEHAVIOR, OBJECT_TYPE_AND_PLAYER, OBJECT_TYPE_AND_FLOAT_LIST,
	OBJECT_TYPE_AND_FLOAT_LIST_2, OBJECT_TYPE_AND_FLOAT_LIST_3, OBJECT_TYPE_AND_FLOAT_LIST_4,
	OBJECT_TYPE_AND_FLOAT_LIST_5, OBJECT_TYPE_AND_FLOAT_LIST_6, OBJECT_TYPE_AND_FLOAT_LIST_7,
	OBJECT_TYPE_AND_FLOAT_LIST_8, OBJECT_TYPE_AND_FLOAT_LIST_9, OBJECT_TYPE_AND_FLOAT_LIST_10,
	OBJECT_TYPE_AND_FLOAT_LIST_11, OBJECT_TYPE_AND_FLOAT_LIST_12, OBJECT_TYPE_AND_FLOAT_LIST_13,
	OBJECT_TYPE_AND_FLOAT_LIST_14, OBJECT_TYPE_AND_FLOAT_LIST_15, OBJECT_TYPE_AND_FLOAT_LIST_16,
	OBJECT_TYPE_LIST_PAIR_LIST, TYPE_LIST_PAIR_LIST, OBJECT_ASSIGN_VALUE_LIST, OBJECT_TYPE_WITHOUT_BP,
	OBJECT_AND_MUL_WITHOUT_BP, TYPE_AND_OP_TYPE_LIST_PAIR_LIST, MODE_TYPE, VEHICLE_TYPE, EQUIPMENT_TYPE,
	WEAPON_TYPE, OTHER_TYPE,
}
