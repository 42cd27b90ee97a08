using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ZenvoTia.PGRender
{
	/// <summary>
	/// This class represents a basic 2d drawing primitive. 
	/// </summary>
	public unsafe partial class DrawPrimitiveClass: IDisposable
	{
		#region Protected Variables
		protected Scene2dClass SceneInternal;
		protected global::DrawPrimitiveClass* Primitive;
		#endregion

		#region Private Functions
		private void	Release_Primitive()
		{
			Internal_Dispose();
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// Returns a pointer to the intrinsic type.
		/// </summary>
		/// <returns>Returns a pointer to the intrinsic type.</returns>
		public global::DrawPrimitiveClass* Get_Raw_Primitive_Ptr()
		{
			return Primitive;
		}

		/// <summary>
		/// Gets the primitive's color. 
		/// </summary>
		public Color Color
		{
			get
			{
				// Convert_Color must yield a packed ARGB value, because Color.FromArgb reads the
				// int that way.
				return Color.FromArgb((int) PGManagedFunction.Convert_Color(PGManagedFunction.WW3d2_DrawPrimitive_Get_Color(Primitive)));
			}
			set
			{
				Primitive->Color = new RGBAClass { R = value.R / 255.0f, G = value.G / 255.0f, B = value.B / 255.0f, A = value.A / 255.0f };
			}
		}

		/// <summary>
		/// Gets/sets the primitive's scene. If set then the primitive will be
		/// added to that scene. If set to null the primitive will be removed from all scenes.
		/// </summary>
		public Scene2dClass		Scene
		{
			get
			{
				return SceneInternal;
			}
			set
			{
				// The old scene is left first. SceneInternal must be set before Add, because Add
				// ignores a shape whose Scene is not that scene. Setting the same scene again
				// removes the shape and then adds it back.
				if(SceneInternal != null)
					SceneInternal.Remove(this);

				SceneInternal= value;
				if(value != null)
					value.Add(this);
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// The wrapper starts outside any scene and takes the native pointer without adding a
		/// reference.
		/// </summary>
		protected DrawPrimitiveClass(global::DrawPrimitiveClass* primitive)
		{
			SceneInternal=null;
			Primitive=primitive;
		}
		#endregion

		#region Implplemented Base Functions
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if(disposing)
			{
				Internal_Dispose();
			}
			else
				Internal_Dispose();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion


	}
}
