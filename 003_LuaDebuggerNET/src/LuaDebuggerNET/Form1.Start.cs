using System;
using System.Drawing;
using System.Windows.Forms;

namespace LuaDebuggerNET
{
	/// <summary>
	/// Form1's start and its blank art (the image lists, logo and icon are not here), and the
	/// service timer and watch update, which talk to the game (issue 9) and are plain for now.
	/// </summary>
	public partial class Form1
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		private static void Add_Blank_Images(ImageList list, int count)
		{
			for (int i = 0; i < count; ++i)
			{
				list.Images.Add(new Bitmap(list.ImageSize.Width, list.ImageSize.Height));
			}
		}

		private void DebuggerServiceTimer_Tick(object sender, System.EventArgs e)
		{
		}

		private void Update_Variable_List_View_Item(int index)
		{
		}
	}
}
