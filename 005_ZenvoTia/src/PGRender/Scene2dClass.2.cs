using System;

namespace ZenvoTia.PGRender
{
	public unsafe partial class Scene2dClass
	{
		public Scene2dClass()
		{
			Scene = Renderer.Create_Scene();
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
