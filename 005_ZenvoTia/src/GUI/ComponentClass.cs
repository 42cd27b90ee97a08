/*
 * Wraps one native GUI component pointer and reads and writes its fields at fixed byte offsets,
 * while tree, sibling and animation work goes through Module1 and NativeFunctions calls. The
 * wrapper holds one reference from construction until Dispose, so its members only make sense
 * while Component is non-null. Related components come back as managed wrappers through
 * Convert_To_Managed_Object. Identity is the native pointer, which both Equals and GetHashCode
 * use. Three behaviour flags share the byte at offset 160, one bit each, while other settings sit
 * in their own bytes and ints.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public partial class ComponentClass : IDisposable, ICloneable
    {
        /// <summary>
        /// The native object kept alive by this wrapper's reference; subclasses such as
        /// ScriptableClass cast it to their own native type and read further offsets from it.
        /// </summary>
        protected unsafe GUIGenericComponentClass* Component = null;

        public unsafe ComponentClass(GUIGenericComponentClass* component)
        {
            Component = component;

            // Takes a reference for this wrapper; Dispose or ReleaseComponent gives it back
            // through Release_Ref.
            Module1.Add_Ref((RefCountClass*)Component);
        }

        public unsafe string Name
        {
            get { return new string(Module1.Get_C_String((StdString*)((byte*)Component + 8))); }
            set
            {
                // The native setter takes a C string, so the value is copied into unmanaged ANSI
                // memory and freed right after the call; characters with no ANSI form may be
                // replaced.
                IntPtr ptr = Marshal.StringToHGlobalAnsi(value);
                PGManagedFunction.std_Set_Name((StdString*)((byte*)Component + 8), (sbyte*)ptr.ToPointer());
                Marshal.FreeHGlobal(ptr);
                // The name is written before Update_Full_Name runs, so that call sees the new
                // value.
                NativeFunctions.Update_Full_Name(Component);
            }
        }

        public unsafe string FullName
        {
            // A separate native string at offset 36, only read here; nothing in this class builds
            // it from Name.
            get { return new string(Module1.Get_C_String((StdString*)((byte*)Component + 36))); }
        }

        public virtual bool SupportsChildren
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return false; }
        }

        public virtual unsafe RectangleF Bounds
        {
            get
            {
                RectangleF rect = new RectangleF();
                // Bounds are four consecutive floats at offsets 80, 84, 88 and 92 (X, Y, Width,
                // Height); the setter goes through Set_Local_Bounds instead of writing them back.
                rect.X = *(float*)((byte*)Component + 80);
                rect.Y = *(float*)((byte*)Component + 84);
                rect.Width = *(float*)((byte*)Component + 88);
                rect.Height = *(float*)((byte*)Component + 92);
                return rect;
            }
            set { Set_Local_Bounds(value); }
        }

        public virtual bool IsVisual
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        public unsafe ComponentClass Parent
        {
            get
            {
                // The parent pointer is stored as a 32-bit value at offset 72; zero means no
                // parent and gives null.
                GUIGenericComponentClass* parent = (GUIGenericComponentClass*)*(uint*)((byte*)Component + 72);
                ComponentClass return_value;
                if (parent != null)
                {
                    return_value = Module1.Convert_To_Managed_Object(parent);
                }
                else
                {
                    return_value = null;
                }

                return return_value;
            }
            set
            {
                // A null parent takes the component out of its scene.
                if (value == null)
                    NativeFunctions.Remove_Child(Component);
                else
                    NativeFunctions.Add_Child(value.Component, Component);
            }
        }

        public unsafe ComponentClass PrecedingSibling
        {
            get
            {
                // A null native result, as for a component with no earlier sibling, maps to null
                // instead of a wrapper.
                GUIGenericComponentClass* prev_sibling = Module1.Get_Preceding_Sibling(Component);
                ComponentClass return_value;
                if (prev_sibling != null)
                {
                    return_value = Module1.Convert_To_Managed_Object(prev_sibling);
                }
                else
                {
                    return_value = null;
                }

                return return_value;
            }
        }

        public unsafe ComponentClass FollowingSibling
        {
            get
            {
                // Same as PrecedingSibling: no later sibling gives null.
                GUIGenericComponentClass* next_sibling = Module1.Get_Following_Sibling(Component);
                ComponentClass return_value;
                if (next_sibling != null)
                {
                    return_value = Module1.Convert_To_Managed_Object(next_sibling);
                }
                else
                {
                    return_value = null;
                }

                return return_value;
            }
        }

        public unsafe bool MouseCollision
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Bit 0 of the flag byte at offset 160 is this flag; bit 1 is Hidden and bit 2 is
                // MouseEventSource.
                return (*((byte*)Component + 160) & 1) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {

                int result;
                if (!value)
                {
                    result = 0;
                }
                else
                {
                    result = 1 << 0;
                }

                byte* flags = (byte*)Component + 160;
                // flags ^ ((flags ^ bit) & 1) copies only bit 0 from bit and keeps the rest: flags
                // 0b110 with value true gives (0b110 ^ 1) & 1 = 1, then 1 ^ 0b110 = 0b111.
                int bit = result;
                *flags = (byte)((*flags ^ bit) & 1 ^ *flags);
            }
        }

        public unsafe bool Hidden
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (*((byte*)Component + 160) >> 1 & 1) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                byte* flags = (byte*)Component + 160;
                *flags = (byte)(value ? *flags | 2 : *flags & ~2);
                // The bit is written first, so the animated-property handling runs with the new
                // value already in place.
                Handle_Animated_Property_Change(GUIAnimationApplicationType.HIDDEN);
            }
        }

        public unsafe bool MouseEventSource
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (*((byte*)Component + 160) >> 2 & 1) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {

                int result;
                if (!value)
                {
                    result = 0;
                }
                else
                {
                    result = 1 << 0;
                }

                byte* flags = (byte*)Component + 160;
                // The bit is moved to position 2 and merged with mask 4 in the same way: flags
                // 0b111 with value false gives (0 ^ 0b111) & 4 = 4, then 4 ^ 0b111 = 0b011.
                int bit = result << 2;
                *flags = (byte)((bit ^ *flags) & 4 ^ *flags);
            }
        }

        public unsafe bool EditorHidden
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // EditorHidden and Expanded are whole bytes at 188 and 189, outside the flag byte,
                // so setting them leaves the bits at 160 untouched.
                return *((byte*)Component + 188) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                *(bool*)((byte*)Component + 188) = value;
            }
        }

        public unsafe bool Expanded
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return *((byte*)Component + 189) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                *(bool*)((byte*)Component + 189) = value;
            }
        }

        public unsafe ScreenJustifyType ScreenJustification
        {
            get
            {
                // The raw int at 164 is cast as is, so a stored number with no enum member comes
                // back as that number.
                return (ScreenJustifyType)(*(int*)((byte*)Component + 164));
            }
            set
            {
                *(int*)((byte*)Component + 164) = (int)value;
            }
        }

        public enum ScreenJustifyType
        {
            /// <summary>
            /// Members are listed out of numeric order; the numbers are what is stored at offset
            /// 164, so renumbering changes the meaning of existing native values.
            /// </summary>
            Center = 1,
            Left_And_Right = 5,
            Use_Parent = 4,
            Absolute = 3,
            Right = 2,
            Left = 0
        }

        public unsafe HorizontalStretchType HorizontalStretch
        {
            get
            {
                // The raw int at 168, cast the same way as ScreenJustification.
                return (HorizontalStretchType)(*(int*)((byte*)Component + 168));
            }
            set
            {
                *(int*)((byte*)Component + 168) = (int)value;
            }
        }

        public enum HorizontalStretchType
        {
            Use_Parent = 2,
            Off = 0,
            On = 1
        }

        public unsafe SceneClass Get_Scene()
        {
            // The pointer at offset 76 is assumed to wrap as a SceneClass; the cast throws if Convert_To_Managed_Object
            // returns another type.
            return (SceneClass)Module1.Convert_To_Managed_Object((GUIGenericComponentClass*)*(uint*)((byte*)Component + 76));
        }

        public unsafe GUIGenericComponentClass* Get_Component()
        {
            // Returns the pointer without adding a reference, so holding it does not keep the
            // native object alive.
            return Component;
        }

        public virtual void Collect_All_Sub_Components(ArrayList output_list)
        {
            // Pre-order and depth-first: each component is added before its descendants, so root A
            // with children B (which has child D) and C gives A, B, D, C.
            output_list.Add(this);
            foreach (ComponentClass child in Get_Children())
            {
                child.Collect_All_Sub_Components(output_list);
            }
        }

        public virtual unsafe ArrayList Get_Children()
        {
            ArrayList children = new ArrayList();
            // The child count is asked from native code on every pass, and each child is wrapped
            // in index order.
            for (int index = 0; index < NativeFunctions.Get_Child_Count(Component); index++)
            {
                children.Add(Module1.Convert_To_Managed_Object(NativeFunctions.Get_Child(Component, index)));
            }
            return children;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Is_Sibling(ComponentClass possible_sibling)
        {
            // possible_sibling must not be null, since its field is read before the native check.
            GUIGenericComponentClass* sibling_component = possible_sibling.Component;
            return Module1.Is_Sibling(Component, sibling_component);
        }

        public unsafe void Move_Forward()
        {
            Module1.Move_Forward(Component);
        }

        public unsafe void Move_Back()
        {
            Module1.Move_Back(Component);
        }

        public override unsafe int GetHashCode()
        {
            // The hash depends only on the pointer, matching Equals, so two wrappers of the same
            // native component hash alike.
            return (int)Component ^-559038737;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other)
        {
            ComponentClass component = other as ComponentClass;
            if (component == null)
            {
                return false;
            }
            // Equal only when both wrap the same native pointer; null or a non-ComponentClass
            // argument gives false.
            return Component == component.Component;
        }

        public unsafe void Add_Animation(AnimationClass anim)
        {
            // anim must not be null; its native animation pointer is what gets attached.
            Module1.Add_Animation(Component, anim.Get_Animation());
        }

        public String Get_New_Animation_Name()
        {
            String current_name;
            // Tries Animation_1, Animation_2 and so on, returning the first name
            // Is_Valid_Animation_Name accepts: if 1 and 2 are rejected it returns Animation_3. The
            // loop runs until some name is accepted.
            int n = 1;
            int num = 1;
            current_name = "Animation_" + num.ToString();
            if (!Is_Valid_Animation_Name(current_name))
            {
                do
                {
                    n++;
                    int num2 = n;
                    current_name = "Animation_" + num2.ToString();
                }
                while (!Is_Valid_Animation_Name(current_name));
            }
            return current_name;
        }

        /// <summary>
        /// Backing delegate for the event; the Synchronized add and remove lock the instance while
        /// combining, so concurrent subscriptions do not overwrite each other.
        /// </summary>
        ComponentClass.AnimatedPropertyEventHandler animatedPropertyChanged;
        public event AnimatedPropertyEventHandler AnimatedPropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.animatedPropertyChanged = (AnimatedPropertyEventHandler)System.Delegate.Combine(this.animatedPropertyChanged, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.animatedPropertyChanged = (AnimatedPropertyEventHandler)System.Delegate.Remove(this.animatedPropertyChanged, value);
            }
        }

        protected void raise_AnimatedPropertyChanged(Object value0, ComponentClass.AnimationEventArgs value1)
        {
            // Copied to a local so that a remove between the null check and the call cannot leave
            // a null delegate to invoke.
            AnimatedPropertyEventHandler handler = animatedPropertyChanged;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        private unsafe void ReleaseComponent()
        {
            GUIGenericComponentClass* gUIGenericComponentClass = Component;
            if (gUIGenericComponentClass != null)
            {
                // Used by Dispose(false); clearing Component after the release makes a second call
                // do nothing.
                Module1.Release_Ref((RefCountClass*)gUIGenericComponentClass);
                Component = null;
            }
        }

        public class AnimationEventArgs : EventArgs
        {
            public String AnimatedProperty;
            public bool SetBasePose;

            public AnimationEventArgs(String anim_property)
            {
                AnimatedProperty = anim_property;
                // Every new args object starts with SetBasePose true.
                SetBasePose = true;
            }
        };
        public delegate void AnimatedPropertyEventHandler(Object Sender, AnimationEventArgs Args);

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool t)
        {
            // Both branches release the single reference once and clear the pointer, so a repeated
            // Dispose does nothing.
            if (t)
            {
                GUIGenericComponentClass* gUIGenericComponentClass = Component;
                if (gUIGenericComponentClass != null)
                {
                    Module1.Release_Ref((RefCountClass*)gUIGenericComponentClass);
                    Component = null;
                }
            }
            else
            {
                ReleaseComponent();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
