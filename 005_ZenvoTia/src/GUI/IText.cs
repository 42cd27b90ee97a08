/*
 * Declares the text members shared by text components such as the edit box. Its justification enum
 * is cast by number to and from the native font justification.
 */
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public interface IText
    {
        string Text
        {
            get;
            set;
        }

        string TextID
        {
            get;
        }

        JustifyType Justification
        {
            get;
            set;
        }

        string Font
        {
            get;
            set;
        }
        bool HasText
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
        }
        enum JustifyType
        {
            Right = 2,
            Left = 0,
            Center = 1
        };
    }
}
