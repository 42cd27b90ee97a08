/*
 * Covers the model side of a GUI component: creating the native object, local and world bounds,
 * tint, cloning, tree and name checks, and quad texture slots. Bounds and tint are written
 * straight into the native object's memory and then passed to Handle_Animated_Property_Change.
 * That raises AnimatedPropertyChanged and, under an active animation, takes the new value as the
 * base pose. String arguments for native calls are copied to ANSI memory and freed right after the
 * call.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public partial class ComponentClass
    {
        /// <summary>
        /// Creates a new native component of the given type; this wrapper holds its only reference.
        /// </summary>
        public unsafe ComponentClass(GUIComponentFactory.GUIComponentCreationType component_type)
            : this(Create(component_type))
        {
        }

        /// <summary>
        /// A new native component whose only reference is left for the wrapper to take.
        /// </summary>
        protected static unsafe GUIGenericComponentClass* Create(GUIComponentFactory.GUIComponentCreationType component_type)
        {
            GUIGenericComponentClass* component = GUIComponentFactory.Create_Component(component_type);
            ((RefCountClass*)component)->Refs--;
            return component;
        }

        /// <summary>
        /// Bounds relative to the scene: the local bounds moved by every ancestor's position.
        /// </summary>
        public virtual unsafe RectangleF WorldBounds
        {
            get { return NativeFunctions.Get_World_Bounds(Component); }
            set
            {
                ComponentClass parent = Parent;
                RectangleF local = value;
                if (parent != null)
                {
                    // Only the parent's world origin is taken off; width and height stay. With the
                    // parent at (0.2, 0.1), a world position of (0.5, 0.5) becomes local (0.3,
                    // 0.4). Without a parent, world and local are the same.
                    local.Offset(-parent.WorldBounds.X, -parent.WorldBounds.Y);
                }
                Set_Local_Bounds(local);
            }
        }

        private unsafe void Set_Local_Bounds(RectangleF local)
        {
            // Local bounds are four floats starting at byte 80, in the order X, Y, width, height.
            float* bounds = (float*)((byte*)Component + 80);
            bounds[0] = local.X;
            bounds[1] = local.Y;
            bounds[2] = local.Width;
            bounds[3] = local.Height;
            Handle_Animated_Property_Change(GUIAnimationApplicationType.BOUNDS);
        }

        protected static unsafe void Set_Color(RGBAClass* color, Color value)
        {
            // Bytes 0..255 become floats 0..1: 255 gives 1.0 and 128 about 0.502.
            color->R = value.R / 255.0f;
            color->G = value.G / 255.0f;
            color->B = value.B / 255.0f;
            color->A = value.A / 255.0f;
        }

        public unsafe Color Tint
        {
            // Reading goes back through a packed ARGB value, so the float channels come back as
            // bytes.
            get { return Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Component + 144))); }
            set
            {
                Set_Color((RGBAClass*)((byte*)Component + 144), value);
                Handle_Animated_Property_Change(GUIAnimationApplicationType.COLOR);
            }
        }

        /// <summary>
        /// A deep copy, children included, outside any parent.
        /// </summary>
        public virtual unsafe object Clone()
        {
            GUIGenericComponentClass* copy = NativeFunctions.Clone_Component(Component);
            ComponentClass clone = Module1.Convert_To_Managed_Object(copy);
            // The reference returned by Clone_Component is released once the managed wrapper has
            // been built from it.
            Module1.Release_Ref((RefCountClass*)copy);
            return clone;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Is_Descended_From(ComponentClass ancestor)
        {
            // The search starts at the parent, so a component is never descended from itself.
            for (ComponentClass parent = Parent; parent != null; parent = parent.Parent)
            {
                if (parent.Equals(ancestor))
                {
                    return true;
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Is_Valid_Animation_Name(string name)
        {
            foreach (AnimationClass animation in Get_Animations())
            {
                // Names clash regardless of case, so "Idle" is refused when "idle" exists. An
                // empty name is refused too.
                if (string.Compare(animation.Name, name, true) == 0)
                {
                    return false;
                }
            }
            return name.Length > 0;
        }

        protected unsafe ArrayList Get_Animations()
        {
            ArrayList animations = new ArrayList();
            foreach (IntPtr animation in Native.List(Component, Native.Animations))
            {
                animations.Add(new AnimationClass((GUIAnimationClass*)animation));
            }
            return animations;
        }

        /// <summary>
        /// Reports a change; unless a handler clears SetBasePose, it is also the base pose under the active animation.
        /// </summary>
        protected unsafe void Handle_Animated_Property_Change(GUIAnimationApplicationType property)
        {
            // Values written while a frame or base pose is being applied are not edits, so they
            // must be neither reported nor captured.
            if (ApplyingFrame) return;
            // The enum value indexes EngineClass.AnimationApplications, so the two must stay in
            // the same order.
            AnimationEventArgs args = new AnimationEventArgs(EngineClass.AnimationApplications[(int)property]);
            raise_AnimatedPropertyChanged(this, args);
            // The base pose slot is chosen by the enum value, while the value is read through the
            // name in the arguments, so both must name the same application.
            if (args.SetBasePose && ActiveAnimation != null) Get_Animated_Value(args.AnimatedProperty, PGManagedFunction.WW3D2_GUIGenericComponentClass_Base_Pose(Component, (int)property));
        }

        /// <summary>
        /// Sizes the component to an image's pixels on its scene.
        /// </summary>
        protected void Autosize_To(string path)
        {
            Size pixels = NativeFunctions.Get_Texture_Size(path);
            SceneClass scene = Get_Scene();
            if (!pixels.IsEmpty && scene != null)
            {
                RectangleF bounds = WorldBounds;
                // Size is a fraction of the scene's native resolution: 256 by 128 pixels on a 1024
                // by 512 scene gives 0.25 by 0.25. The position is kept.
                bounds.Width = pixels.Width / (float)scene.NativeWidth;
                bounds.Height = pixels.Height / (float)scene.NativeHeight;
                // Going through WorldBounds keeps the world position and reports a bounds change.
                WorldBounds = bounds;
            }
        }

        // Texture slots of the components drawn from several quads: their IQuadCollection.
        public unsafe string Get_Texture_Full_Path(string sub_component)
        {
            IntPtr sub = Marshal.StringToHGlobalAnsi(sub_component);
            string path = new string(NativeFunctions.Get_Quad_Texture(Component, (sbyte*)sub.ToPointer()));
            Marshal.FreeHGlobal(sub);
            return path;
        }

        public string Get_Texture(string sub_component)
        {
            string path = Get_Texture_Full_Path(sub_component);
            // Backslashes become slashes before the name is taken, so Art\UI\button.tga gives
            // button. An empty path is returned as it is.
            return path.Length == 0 ? path : System.IO.Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
        }

        public unsafe void Set_Texture(string sub_component, string path_name)
        {
            IntPtr sub = Marshal.StringToHGlobalAnsi(sub_component);
            IntPtr path = Marshal.StringToHGlobalAnsi(path_name);
            // Both ANSI copies must stay alive until the native call returns, and are freed after
            // it.
            NativeFunctions.Set_Quad_Texture(Component, (sbyte*)sub.ToPointer(), (sbyte*)path.ToPointer());
            Marshal.FreeHGlobal(path);
            Marshal.FreeHGlobal(sub);
        }

        public unsafe void Apply_Texture_Set(string texture_set_name)
        {
            IntPtr name = Marshal.StringToHGlobalAnsi(texture_set_name);
            NativeFunctions.Apply_Quad_Texture_Set(Component, (sbyte*)name.ToPointer());
            Marshal.FreeHGlobal(name);
        }
    }
}
