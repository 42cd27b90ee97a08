/*
 * Wraps a native GUI state and holds one reference to it. It either adopts an existing pointer or
 * creates a new state. The name lives in a native string 8 bytes into the state. Actions are keyed
 * by an event name and a source component, where a null source means the state's own events.
 * Add_Action, Get_Actions and the Has_Action overloads pass the event name as ANSI along with the
 * source's native component pointer. Clone copies the native state and wraps the copy.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
	/// <summary>
	/// An default impliementation of a GUIState.
	/// </summary>
	public unsafe class StateClass: IDisposable,ICloneable
	{
		protected GUIStateClass*	State;

		public StateClass(GUIStateClass* state)
		{
			State=state;
			PGManagedFunction.WW3D2_AddRef2((RefCountClass*)State);
		}

		/// <summary>
		/// C# default constructor
		/// </summary>
		public StateClass()
		{
			// The created state gets the same AddRef as an adopted one, so the single Release in
			// Dispose balances either constructor.
			State=PGManagedFunction.WW3D2_GUIStateClass_Create();
			PGManagedFunction.WW3D2_AddRef2((RefCountClass*)State);
		}

		private void Internal_Dispose()
		{
			if(State!=null)
			{
				PGManagedFunction.WW3D2_Release((RefCountClass*)State);
				State=null;
			}
		}

		#region Properties
		public string Name
		{
			get
			{
				return new string(PGManagedFunction.std_String_Get_Buffer((StdString*)((Byte*)State +8)));
			}
			set
			{
				// Uses the same ANSI copy-and-free pattern as AnimationClass.Name, but no ID is
				// recomputed here.
				IntPtr	ptr=System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
				PGManagedFunction.std_Set_Name((StdString*)((Byte*)State +8),(sbyte*)ptr.ToPointer());
				System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
			}
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// Removes an action from the state.
		/// </summary>
		/// <param name="action">The action to remove.</param>
		public void	Remove_Action(ActionClass action)
		{
			// A null action is ignored without error.
			if(action!=null)
				PGManagedFunction.WW3D2_GUIStateClass_Remove_Action(State,action.Get_Action());
		}

		/// <summary>
		/// Replaces an action in the state with a new action.
		/// </summary>
		/// <param name="old_action">Old action.</param>
		/// <param name="new_action">New action.</param>
		public void Replace_Action(ActionClass old_action,ActionClass new_action)
		{
			// Both actions must be non-null; otherwise the state is left unchanged.
			if(old_action!=null && new_action!=null)
				PGManagedFunction.WW3D2_GUIStateClass_Replace_Action(State,old_action.Get_Action(),new_action.Get_Action());
		}

		/// <summary>
		/// Adds an action run on the event; source is the component raising it, null for the
		/// state's own events.
		/// </summary>
		public void Add_Action(string event_name,ComponentClass source,ActionClass action)
		{
			// The action must not be null, because action.Get_Action() is called unguarded and
			// would throw a NullReferenceException.
			PGManagedFunction.WW3D2_GUIStateClass_Add_Action(State,Native.Ansi(event_name),source==null ? null : source.Get_Component(),action.Get_Action());
		}

		public System.Collections.ArrayList Get_Actions(string event_name,ComponentClass source)
		{
			System.Collections.ArrayList actions=new System.Collections.ArrayList();
			// Passes false here, while Has_Action(event_name) passes true with a null source. Each
			// native pointer is turned back into a managed action by
			// GUIComponentClass.Convert_To_Managed_Action.
			foreach(IntPtr action in PGManagedFunction.WW3D2_GUIStateClass_Get_Actions(State,Native.Ansi(event_name),source==null ? null : source.Get_Component(),false))
				actions.Add(GUIComponentClass.Convert_To_Managed_Action((GUIActionClass*)action));
			return actions;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Has_Action(string event_name)
		{
			// Counts the native results directly without wrapping any of them. This differs from
			// Has_Action(event_name, null), which goes through Get_Actions with the flag set to
			// false.
			return PGManagedFunction.WW3D2_GUIStateClass_Get_Actions(State,Native.Ansi(event_name),null,true).Count>0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Has_Action(string event_name,ComponentClass source)
		{
			// Builds the full managed list only to test whether it has any entries.
			return Get_Actions(event_name,source).Count>0;
		}

		public GUIStateClass*	Get_State()
		{
			return State;
		}
		#endregion

		#region ICloneable Members
		public virtual object Clone()
		{
			// The new wrapper adds its own reference to the cloned state, so each copy has to be
			// disposed separately.
			return new StateClass(PGManagedFunction.WW3D2_GUIStateClass_Clone(State));
		}
		#endregion

		#region IDisposable Members

		private void Release_State()
		{
			if(State!=null)
			{
				PGManagedFunction.WW3D2_Release((RefCountClass*)State);
				State=null;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			// Both branches release the native reference and null the pointer.
			if(disposing)
				Internal_Dispose();
			else
				Release_State();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
