/*
 * Drives a GUI component's animations by reading and writing raw fields of its native object: the
 * active animation pointer, the current frame time and the animation mode flag. Switching
 * animations goes through Set_Active, which saves or restores each property's base pose. A frame
 * is applied by evaluating each animation application and writing the result, through reflection,
 * onto the matching property. The child flags recurse over the component tree, so a whole subtree
 * can be switched or moved to one time.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public partial class ComponentClass
    {
        /// <summary>
        /// True only while Set_Active or Set_Animation_Frame is writing values, so
        /// Handle_Animated_Property_Change neither reports those writes nor overwrites the base
        /// pose with them.
        /// </summary>
        private bool ApplyingFrame;

        public unsafe void Add_Animation(string name)
        {
            AnimationClass animation = new AnimationClass(PGManagedFunction.WW3D2_GUIAnimationClass_Create());
            animation.Name = name;
            Add_Animation(animation);
        }

        public unsafe void Remove_Animation(AnimationClass animation)
        {
            // The active animation is deactivated before removal, which puts the base pose back on
            // the component. The reference is released only when the list actually held the
            // animation, so removing one twice releases it once.
            if (*(uint*)((byte*)Component + 1240) == (uint)animation.Get_Animation())
            {
                Set_Active(null);
            }
            if (Native.List(Component, Native.Animations).Remove((IntPtr)animation.Get_Animation()))
            {
                Module1.Release_Ref((RefCountClass*)animation.Get_Animation());
            }
        }

        /// <summary>
        /// The component's animations, sorted by name.
        /// </summary>
        public ArrayList Animations
        {
            get
            {
                ArrayList animations = Get_Animations();
                animations.Sort();
                return animations;
            }
        }

        public unsafe AnimationClass ActiveAnimation
        {
            get
            {
                // The pointer is stored as a 32-bit word at byte offset 1240; zero means none is
                // active and gives null.
                uint animation = *(uint*)((byte*)Component + 1240);
                return animation == 0 ? null : new AnimationClass((GUIAnimationClass*)animation);
            }
        }

        public string ActiveAnimationName
        {
            get
            {
                AnimationClass animation = ActiveAnimation;
                return animation == null ? null : animation.Name;
            }
        }

        public unsafe float ActiveAnimationFrame
        {
            get { return *(float*)((byte*)Component + 1244); }
        }

        public unsafe bool AnimationMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return *((byte*)Component + 1248) != 0; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { *(bool*)((byte*)Component + 1248) = value; }
        }

        /// <summary>
        /// Makes the animation (null for none) active from its first frame, in animation mode while one is;
        /// with children, each descendant's animation of the same name becomes active too.
        /// </summary>
        public unsafe void Set_Active_Animation(AnimationClass animation, [MarshalAs(UnmanagedType.U1)] bool children)
        {
            // Order matters: Set_Active first saves or restores the base pose, then frame 0 lays
            // the new animation's values over it.
            Set_Active(animation == null ? null : animation.Get_Animation());
            Set_Animation_Frame(0, false);
            AnimationMode = animation != null;
            if (children)
            {
                foreach (ComponentClass child in Get_Children())
                {
                    // The inner loop does not stop at the first hit, so if several names differ
                    // only in case, the last one wins. With a null animation, match stays null and
                    // every descendant is cleared too.
                    AnimationClass match = null;
                    foreach (AnimationClass child_animation in child.Get_Animations())
                    {
                        if (animation != null && string.Compare(child_animation.Name, animation.Name, true) == 0)
                        {
                            match = child_animation;
                        }
                    }
                    child.Set_Active_Animation(match, true);
                }
            }
        }

        /// <summary>
        /// Makes the animation (null for none) the active one. The values shown with none active are kept as the
        /// base pose when one becomes active, and shown again when none is.
        /// </summary>
        private unsafe void Set_Active(GUIAnimationClass* animation)
        {
            // Base poses move only when the state changes between none and some. Switching from
            // one animation to another leaves them as they are, because the loop condition is
            // false from the start.
            bool was_active = ActiveAnimation != null;
            *(uint*)((byte*)Component + 1240) = (uint)animation;
            ApplyingFrame = true;
            for (int application = 0; was_active != (animation != null) && application < EngineClass.AnimationApplications.Length; application++)
            {
                string name = EngineClass.AnimationApplications[application];
                float* base_pose = PGManagedFunction.WW3D2_GUIGenericComponentClass_Base_Pose(Component, application);
                // Going to none writes each saved pose back. Becoming active captures the current
                // value as the pose, but only for properties the component can set.
                if (animation == null) Set_Animated_Value(name, base_pose);
                else if (Supports_Animation_Application(name)) Get_Animated_Value(name, base_pose);
            }
            ApplyingFrame = false;
        }

        /// <summary>
        /// Moves the active animation to the time, setting each keyed property to its value there and every
        /// other one to its base pose.
        /// </summary>
        public unsafe void Set_Animation_Frame(float time, [MarshalAs(UnmanagedType.U1)] bool children)
        {
            *(float*)((byte*)Component + 1244) = time;
            GUIAnimationClass* animation = (GUIAnimationClass*)*(uint*)((byte*)Component + 1240);
            float* values = stackalloc float[4];
            ApplyingFrame = true;
            for (int application = 0; animation != null && application < EngineClass.AnimationApplications.Length; application++)
            {
                // Evaluate reports whether the animation keys this application. An unkeyed one
                // falls back to the base pose, so values left by another animation do not linger.
                bool keyed = PGManagedFunction.WW3D2_GUIAnimationClass_Evaluate(animation, application, time, values);
                Set_Animated_Value(EngineClass.AnimationApplications[application], keyed ? values : PGManagedFunction.WW3D2_GUIGenericComponentClass_Base_Pose(Component, application));
            }
            ApplyingFrame = false;
            // Children are moved to the same time even when this component has no active
            // animation.
            if (children)
            {
                foreach (ComponentClass child in Get_Children())
                {
                    child.Set_Animation_Frame(time, true);
                }
            }
        }

        /// <summary>
        /// Puts the component back at its active animation's current frame.
        /// </summary>
        public void Sync_To_Animation_State()
        {
            // Reapplies the stored frame, which overwrites any property edits made since then with
            // the animated or base values.
            if (ActiveAnimation != null)
            {
                Set_Animation_Frame(ActiveAnimationFrame, false);
            }
        }

        /// <summary>
        /// Keys the property's current value at the active animation's current frame.
        /// </summary>
        public unsafe void Set_Current_As_Key(string animation_application)
        {
            GUIAnimationClass* animation = (GUIAnimationClass*)*(uint*)((byte*)Component + 1240);
            // Unknown application names, or no active animation, make this do nothing.
            int application = Array.IndexOf(EngineClass.AnimationApplications, animation_application);
            if (animation == null || application < 0)
            {
                return;
            }
            float* values = stackalloc float[4];
            Get_Animated_Value(animation_application, values);
            // The key lands at ActiveAnimationFrame, so the frame must be set first.
            // Set_Animation_Frame(2.5f, false) followed by this call keys the value at 2.5.
            PGManagedFunction.WW3D2_GUIAnimationClass_Set_Key(animation, application, ActiveAnimationFrame, values);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Supports_Animation_Application(string animation_application)
        {
            PropertyInfo property = Animated_Property(animation_application);
            return property != null && property.CanWrite;
        }

        private PropertyInfo Animated_Property(string animation_application)
        {
            switch (animation_application)
            {
                // Three names map onto ComponentClass properties, with Color going to Tint. Any
                // other name is looked up on the runtime type, so a subclass supports an
                // application by exposing a public property of that name.
                case "Bounds": return typeof(ComponentClass).GetProperty("Bounds");
                case "Color": return typeof(ComponentClass).GetProperty("Tint");
                case "Hidden": return typeof(ComponentClass).GetProperty("Hidden");
                default: return animation_application == null ? null : GetType().GetProperty(animation_application);
            }
        }

        private unsafe void Get_Animated_Value(string animation_application, float* values)
        {
            object value = Animated_Property(animation_application).GetValue(this, null);
            // Layouts: bounds as X, Y, width and height; colour as A, R, G and B in 0..255, the
            // order Set_Animated_Value reads back; anything else as one float in values[0], with a
            // bool as 1 or 0.
            if (value is RectangleF)
            {
                RectangleF bounds = (RectangleF)value;
                values[0] = bounds.X; values[1] = bounds.Y; values[2] = bounds.Width; values[3] = bounds.Height;
            }
            else if (value is Color)
            {
                Color color = (Color)value;
                values[0] = color.A; values[1] = color.R; values[2] = color.G; values[3] = color.B;
            }
            else
            {
                values[0] = value is bool ? ((bool)value ? 1 : 0) : Convert.ToSingle(value);
            }
        }

        private unsafe void Set_Animated_Value(string animation_application, float* values)
        {
            PropertyInfo property = Animated_Property(animation_application);
            if (property == null || !property.CanWrite)
            {
                return;
            }
            Type type = property.PropertyType;
            // Colour channels are clamped to 0..255 and rounded, so an interpolated 255.7 becomes
            // 255 and -3 becomes 0.
            Func<int, int> channel = i => (int)Math.Round(Math.Max(0, Math.Min(255, values[i])));
            // A bool is true from 0.5 up, so a key blending from 0 to 1 flips halfway. Enums round
            // to the nearest member value, and any other type receives the float as it is.
            object value = type == typeof(RectangleF) ? new RectangleF(values[0], values[1], values[2], values[3])
                : type == typeof(Color) ? Color.FromArgb(channel(0), channel(1), channel(2), channel(3))
                : type == typeof(bool) ? values[0] >= 0.5f
                : type.IsEnum ? Enum.ToObject(type, (int)Math.Round(values[0]))
                : (object)values[0];
            property.SetValue(this, value, null);
        }
    }
}
