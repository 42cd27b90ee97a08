using System;

namespace ZenvoTia.PGRender
{
	public unsafe partial class Scene2dClass
	{
		public Scene2dClass()
		{
			Scene = Renderer.Create_Scene();
		}

		/// <summary>
		/// Shows only the given part of the window, stretched over all of it.
		/// </summary>
		public void Zoom(System.Drawing.RectangleF bounds)
		{
			Scene->Zoom = bounds;
		}

		public void Clear_Zoom()
		{
			Scene->Zoom = new System.Drawing.RectangleF(0, 0, 1, 1);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (Scene != null)
			{
				PGManagedFunction.WW3D2_Release((RefCountClass*)Scene);
				Scene = null;
			}
		}
	}

	public unsafe partial class DrawPrimitiveClass
	{
		/// <summary>
		/// A new outline primitive, white, at the origin and of no size, in no scene.
		/// </summary>
		public DrawPrimitiveClass() : this(Renderer.Create_Primitive())
		{
		}

		public System.Drawing.RectangleF Bounds
		{
			get { return Primitive->Bounds; }
		}

		public void Set_Position(float x, float y)
		{
			Primitive->Bounds.Location = new System.Drawing.PointF(x, y);
		}

		public void Set_Size(float width, float height)
		{
			Primitive->Bounds.Size = new System.Drawing.SizeF(width, height);
		}

		private void Internal_Dispose()
		{
			if (Primitive != null)
			{
				Scene = null;
				PGManagedFunction.WW3D2_Release((RefCountClass*)Primitive);
				Primitive = null;
			}
		}
	}
}
