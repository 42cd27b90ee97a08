namespace GUIEditor
{
	using System;
	using System.Reflection;
	using ZenvoTia;

	/// <summary>
	/// The command object representing a component property change in a SceneEditWindow.
	/// It changes the specified property on the specified object to the specified value.
	/// </summary>
	internal class SetGUIPropertyCommand : IEditorCommand
	{
		/// <summary>
		/// Undoable property change found by name through reflection. A name that does not exist
		/// leaves PropertyInfo null and makes Execute and Undo do nothing.
		/// </summary>
		private ZenvoTia.GUI.ComponentClass Target;
		private Object Value;
		private Object OldValue;
		private PropertyInfo PropertyInfo;

		public SetGUIPropertyCommand (ZenvoTia.GUI.ComponentClass target, Object value, String property_name)
		{
			this.Target = target;
			this.Value = value;
			this.PropertyInfo = this.Target.GetType ().GetProperty(property_name);
		}

		public void Execute (SceneEditWindow document)
		{
			if (this.PropertyInfo != null)
			{
				// The old value is captured at execute time, not construction, so undo restores
				// what was there when the change applied.
				this.OldValue = this.PropertyInfo.GetValue (this.Target, null);
				this.PropertyInfo.SetValue (this.Target, this.Value, null);
			}
		}

		public void Undo (SceneEditWindow document)
		{
			if (this.PropertyInfo != null)
			{
				this.PropertyInfo.SetValue (this.Target, this.OldValue, null);
			}
		}

		/// <summary>
		/// Only real changes go into history. A comparison that throws, such as mismatched types,
		/// counts as a change.
		/// </summary>
		public bool Add_To_Command_History ()
		{
			IComparable cmp_val = this.Value as IComparable;
			if (cmp_val != null)
			{
				try
				{
					return cmp_val.CompareTo (this.OldValue) != 0;
				}
				catch (System.Exception)
				{
					return true;
				}
			}
			
			// Value may be null here.
			return !Object.Equals (this.Value, this.OldValue);
		}

		public bool Affects_Structure ()
		{
			return false;
		}
	}
}
