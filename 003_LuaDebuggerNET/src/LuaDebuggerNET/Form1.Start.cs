using System;
using System.Drawing;
using System.Windows.Forms;

namespace LuaDebuggerNET
{
	/// <summary>
	/// Form1's start and its blank art (the image lists, logo and icon are not here), and the
	/// service timer and the requests for a variable's value.
	/// </summary>
	public partial class Form1
	{
		private const float HEARTBEAT_TIMEOUT_SECONDS = 10.0f;
		private const float CONNECT_TIMEOUT_SECONDS = 60.0f;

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

		// Pumps the game's messages and times the status icon, the connecting window, the game's
		// heartbeat and the hover tip.
		private unsafe void DebuggerServiceTimer_Tick(object sender, System.EventArgs e)
		{
			float seconds = DebuggerServiceTimer.Interval / 1000.0f;
			if (Module1.DebuggerHandle != null)
			{
				if (Module1.Check_For_Network_Messages(Module1.DebuggerHandle))
				{
					SecondsSinceHeartbeat = 0.0f;
				}
				else if (ConnectionID != uint.MaxValue && TimeoutPollingToolBarButton.Pushed && (SecondsSinceHeartbeat += seconds) > HEARTBEAT_TIMEOUT_SECONDS)
				{
					Do_Disconnect();
				}
			}
			if (CurrentStatusWindow != null && (StatusWindowSeconds += seconds) > CONNECT_TIMEOUT_SECONDS)
			{
				CurrentStatusWindow.Close();
				CurrentStatusWindow = null;
				if (ConnectionID == uint.MaxValue)
				{
					Do_Disconnect();
				}
			}
			if (SecondsToDrawIcon > 0.0f && (SecondsToDrawIcon -= seconds) <= 0.0f)
			{
				Render_Status_Icon(0);
			}

			Point mouse = Control.MousePosition;
			if (mouse != MouseHoverLocation)
			{
				MouseHoverLocation = mouse;
				MouseHoverSeconds = 0.0f;
				MouseHoverState = 0;
			}
			else if (MouseHoverState == 0 && State == DEBUGGER_STATE_BREAK && Current_Source_View != null && (MouseHoverSeconds += seconds) >= 0.5f
					&& Current_Source_View.ClientRectangle.Contains(Current_Source_View.PointToClient(mouse)))
			{
				string word = null;
				MouseHoverControlPos = Word_At_Mouse_Location(ref word);
				if (word.Length > 0)
				{
					MouseHoverVarName = word;
					MouseHoverState = MOUSE_HOVERING_READY_FOR_TOOLTIP;
					Request_Variable(word);
				}
			}
		}

		private void Update_Variable_List_View_Item(int index)
		{
			Request_Variable(((WatchVariable)VariablesList[index]).Name);
		}

		// Asks the game for a variable's value in the current context at the chosen stack level.
		private unsafe void Request_Variable(string name)
		{
			if (CurrentContext != null)
			{
				Display_Status_Icon(STATUS_ICON_TX);
				Module1.Dump_Var(Module1.DebuggerHandle, (int)ConnectionID, CurrentContext.ScriptID, CallStack.Count - 1 - CallStackViewItemIndex, name);
			}
		}
	}
}
