/*
 * Enumerates None plus eight positions around a rectangle, clockwise from top-left.
 */
using System.Windows.Forms;
using PGMathLayer;
using ZenvoTia.GUI;

namespace GUIEditor
{
    enum SizeMode { None, TopLeft, TopMiddle, TopRight, MiddleRight, BottomRight, BottomMiddle, BottomLeft, MiddleLeft }
}
