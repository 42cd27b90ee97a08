/*
 * Wraps a native play-animation GUI action and exposes its fields: animation name, target child,
 * loop, backwards, speed, animate-children and restart flags. Each property reads or writes
 * Action->mPlayAnimation directly, with no further native call. The parameterless constructor has
 * the native side create an action of this type; the pointer constructor wraps an existing one.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public class PlayAnimation : ActionClass
    {
        #region Construction / Destruction

        public unsafe PlayAnimation(GUIActionClass* action)
            : base(action)
        {
        }

        public unsafe PlayAnimation()
            : base(PGManagedFunction.WW3D2_GUIActionClass_Create(PGManagedFunction.ActionType.PLAY_ANIMATION))
        {
        }

        #endregion

        #region Type-Specific Variables

        public unsafe bool Loop
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Flags are stored as bytes: true writes 1, false writes 0, and any non-zero byte
                // reads as true. The other flags below work the same way.
                return (Action->mPlayAnimation.mLoop != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Action->mPlayAnimation.mLoop = (byte)(value ? 1 : 0);
            }
        }

        public unsafe ComponentClass ChildTarget
        {
            get
            {
                // Returns null when no native target child is set; otherwise it returns the
                // managed wrapper for that component. There is no setter, and only the child's
                // name can be written.
                if (Action->mPlayAnimation.mTargetChild != null)
                {
                    return GUIComponentClass.Convert_To_Managed_Object(Action->mPlayAnimation.mTargetChild);
                }
                return null;
            }
        }

        public unsafe string AnimationName
        {
            get
            {
                // The name is stored as a wide string and read back through an ANSI conversion.
                return new string(PGMarshaler.UnicodeToAnsi(&Action->mPlayAnimation.mAnimName));
            }
            set
            {
                // fixed pins the managed string while Set_Wide_C_String reads its characters.
                fixed (char* text = value) NativeFunctions.Set_Wide_C_String(&Action->mPlayAnimation.mAnimName, text);
            }
        }

        public unsafe string ChildTargetName
        {
            get
            {
                return new string(PGMarshaler.UnicodeToAnsi(&Action->mPlayAnimation.mTargetChildName));
            }
            set
            {
                fixed (char* text = value) NativeFunctions.Set_Wide_C_String(&Action->mPlayAnimation.mTargetChildName, text);
            }
        }

        public unsafe bool AnimateChildren
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Action->mPlayAnimation.mAnimateChildren != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Action->mPlayAnimation.mAnimateChildren = (byte)(value ? 1 : 0);
            }
        }

        public unsafe bool Backwards
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Action->mPlayAnimation.mIsBackwards != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Action->mPlayAnimation.mIsBackwards = (byte)(value ? 1 : 0);
            }
        }

        public unsafe float Speed
        {
            get
            {
                return Action->mPlayAnimation.mSpeed;
            }
            set
            {
                // Stored as given, with no range check.
                Action->mPlayAnimation.mSpeed = value;
            }
        }

        public unsafe bool RestartExisting
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Action->mPlayAnimation.mRestartExisting != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Action->mPlayAnimation.mRestartExisting = (byte)(value ? 1 : 0);
            }
        }

        #endregion

        #region Utility Functions

        protected unsafe PlayAnimationAction* Get_Play_Animation_Ptr()
        {
            // Reinterprets Action as the play-animation layout.
            return ((PlayAnimationAction*)Action);
        }

        #endregion
    }
}
