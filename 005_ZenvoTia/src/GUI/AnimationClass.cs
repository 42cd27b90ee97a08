/*
 * Wraps a native GUI animation and holds one reference to it from construction to Dispose. The
 * name lives in a native string 48 bytes into the animation. Setting the name also recomputes the
 * animation's ID from that string, so the ID follows every rename. The frame methods turn an
 * animated-property name into its index in EngineClass.AnimationApplications and pass that index
 * to the native key functions. CompareTo orders animations by their name strings.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
	public unsafe class AnimationClass : IComparable, IDisposable
	{
		protected GUIAnimationClass*	Animation;

		public AnimationClass(GUIAnimationClass *anim)
		{
			Animation=anim;
			PGManagedFunction.WW3D2_AddRef2((RefCountClass*)Animation);
		}

		private void	Release_Animation()
		{
			if(Animation!=null)
			{
				PGManagedFunction.WW3D2_Release((RefCountClass*)Animation);
				Animation=null;
			}
		}
		#region Properties

		public string Name
		{
			set
			{
				// The value is copied into unmanaged ANSI memory for the native call, and that
				// memory is freed right after.
				IntPtr	ptr=System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
				PGManagedFunction.std_Set_Name((StdString*)((Byte*)Animation + 48),(sbyte*)ptr.ToPointer());
				System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

				// Length and buffer are read back from the stored native string, and the ID is
				// hashed from them.
				int Len=(int)PGManagedFunction.std_Length((StdString*)((Byte*)Animation + 48));
				Animation->ID=(int)PGManagedFunction.StringHashLowerCase(PGManagedFunction.std_String_Get_Buffer((StdString*)((Byte*)Animation + 48)),Len,0);
			}
			get
			{
				// new string(sbyte*) reads the native buffer up to its first zero byte.
				return new string(PGManagedFunction.std_String_Get_Buffer((StdString*)((Byte*)Animation + 48)));
			}
		}

		public float Length
		{
			set
			{
				Animation->Length=value;
			}
			get
			{
				// The getter calls a native Length function instead of reading the field the
				// setter writes.
				return PGManagedFunction.WW3D2_GUIAnimationClass_Length(Animation);
			}
		}

		public bool		IsEmpty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// An animation counts as empty when its Textures field is zero.
				return Animation->Textures==0;
			}
		}

		public int ID
		{
			get
			{
				return Animation->ID;
			}
		}
		#endregion

		public GUIAnimationClass* Get_Animation()
		{
			return Animation;
		}

		/// <summary>
		/// The keys of one animated property ("All" for every one) in time order, or null when it
		/// has none.
		/// </summary>
		public KeyFrameClass[] Get_Frames(string animation_application)
		{
			// A property name that is not in AnimationApplications gives IndexOf -1, which is
			// passed on unchanged. Each returned pointer is wrapped in a new KeyFrameClass,
			// keeping the native order.
			System.Collections.Generic.List<IntPtr> keys=PGManagedFunction.WW3D2_GUIAnimationClass_Keys(Animation,Array.IndexOf(EngineClass.AnimationApplications,animation_application));
			// Callers get null, not an empty array, when the property has no keys.
			if(keys.Count==0)
				return null;
			return keys.ConvertAll(key => new KeyFrameClass((GUIKeyFrameClass*)key)).ToArray();
		}

		public void Move_Frame(string animation_application,float old_time,float new_time)
		{
			// If no key exists at old_time, nothing changes.
			GUIKeyFrameClass* key=PGManagedFunction.Find_Key(Animation,Array.IndexOf(EngineClass.AnimationApplications,animation_application),old_time);
			if(key!=null)
			{
				// A key already at the new time gives way to the moved one.
				PGManagedFunction.WW3D2_GUIAnimationClass_Remove_Key(Animation,PGManagedFunction.Find_Key(Animation,key->Application,new_time));
				key->Time=new_time;
			}
		}

		public void Remove_Frame(string animation_application,float time)
		{
			PGManagedFunction.WW3D2_GUIAnimationClass_Remove_Key(Animation,PGManagedFunction.Find_Key(Animation,Array.IndexOf(EngineClass.AnimationApplications,animation_application),time));
		}

		#region IComparable Members

		/// <summary>
		/// Compares with string.CompareTo on both names, so sorting a list of animations orders it
		/// by name.
		/// </summary>
		public virtual int CompareTo(object other)
		{
			AnimationClass	OtherClass=(AnimationClass)other;

			if(OtherClass==null)
				throw new ArgumentException("object is not a PGManagerLayer.GUI.AnimationClass");

			string	OtherString=new string(PGManagedFunction.std_String_Get_Buffer((StdString*)((Byte*)OtherClass.Animation+48)));

			return new string(PGManagedFunction.std_String_Get_Buffer((StdString*)((Byte*)Animation+48))).CompareTo(OtherString);
		}

		#endregion

		#region IDisposable Members

		private void	Internal_Dispose()
		{
			if(Animation!=null)
			{
				PGManagedFunction.WW3D2_Release((RefCountClass*)Animation);
				Animation=null;
			}
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if(disposing)
				Internal_Dispose();
			else
				Internal_Dispose();
		}

		/// <summary>
		/// Releases the native reference; the pointer is nulled, so later calls do nothing.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion


	}
}
