using System;

namespace ZenvoTia.PGRender
{
	/// <summary>
	/// This class contains a 2d scene. Add primitives to it to draw them.
	/// </summary>
	public unsafe partial class Scene2dClass: IDisposable
	{
		#region Variables
		private  global::Scene2dClass*	Scene;
		#endregion

		#region Public Functions
		/// <summary>
		/// Adds a 2d shape to the scene.
		/// NOTE: This function is automatically called by the DrawPrimitiveClass
		/// when the shape's Scene property is set however it can also be called
		/// by you if so desired.
		/// </summary>
		/// <param name="shape">The shape to add to the scene.</param>
		public void Add(DrawPrimitiveClass shape)
		{
			// Only a shape whose Scene is already this scene is added, so calling Add directly
			// with a shape from another scene, or from none, does nothing. The Scene setter
			// assigns the scene before calling Add, so the check passes on that path.
			if(shape.Scene == this)
				PGManagedFunction.WW3d2_Scene_Add(Scene,shape.Get_Raw_Primitive_Ptr());
		}

		/// <summary>
		/// Removes a 2d shape from the scene.
		/// NOTE: This function is automatically called by the DrawPrimitiveClass
		/// when the shape's Scene property is set to a different scene or set to null.
		/// </summary>
		/// <param name="shape">The shape to remove from the scene.</param>
		public void Remove(DrawPrimitiveClass shape)
		{
			PGManagedFunction.WW3d2_Scene_Remove(Scene,shape.Get_Raw_Primitive_Ptr());
		}

		/// <summary>
		/// Renders the scene.
		/// </summary>
		public void Render()
		{
			PGManagedFunction.WW3d2_Scene_Render(Scene);
		}
		#endregion
		#region IDisposable Members

		/// <summary>
		/// Finalization is suppressed because Dispose(true) has already done the cleanup.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
