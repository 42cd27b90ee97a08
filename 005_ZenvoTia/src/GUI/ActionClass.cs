/*
 * Wraps a native GUI action pointer in a disposable object that holds one native reference. The
 * constructor adds the reference, and Dispose releases it and nulls the pointer, so a second
 * Dispose does nothing. Equals and GetHashCode both follow the pointer, so two wrappers around one
 * native action compare equal.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
	/// <summary>
	/// An default impliementation of a GUIActionClass.
	/// </summary>
	public unsafe class ActionClass: IDisposable
	{
		protected GUIActionClass	*Action;

		public ActionClass(GUIActionClass* action)
		{
			Action=action;
			// Takes a reference so the native action stays alive while this wrapper holds it.
			PGManagedFunction.WW3D2_AddRef2((RefCountClass*)Action);
		}

		private void Internal_Dispose()
		{
			if(Action!=null)
			{
				PGManagedFunction.WW3D2_Release((RefCountClass *)Action);
				Action=null;
			}
		}
		#region Properties

		public string Name
		{
			get
			{
				// Reports the managed class name, such as a subclass's name, not anything stored
				// on the native action.
				return GetType().Name;
			}
		}
		#endregion

		#region Public Functions
		public GUIActionClass* Get_Action()
		{
			return Action;
		}

		/// <summary>
		/// Two wrappers are equal when they hold the same native action.
		/// </summary>
		public override bool Equals(object other)
		{
			ActionClass action=other as ActionClass;
			return action!=null && action.Action==Action;
		}

		public override int GetHashCode()
		{
			// The hash comes from the pointer value, so it agrees with Equals.
			return (int)Action;
		}
		#endregion

		#region IDisposable Members
		private void Internal_DIspose()
		{
			if(Action!=null)
			{
				PGManagedFunction.WW3D2_Release((RefCountClass*)Action);
				Action=null;
			}
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if(disposing)
				Internal_DIspose();
			else
				Internal_DIspose();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
