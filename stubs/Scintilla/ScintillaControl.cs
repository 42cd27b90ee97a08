// Stand-in for the Scintilla editor control (ScintillaNET's ScintillaControl), which is not served for
// Mono: the members LuaDebuggerNET calls, done over a WinForms TextBox with a painted margin for line
// numbers and markers. Positions are character indexes and lines are 0-based, as in Scintilla.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Scintilla.Enums;

namespace Scintilla
{
	public delegate void KeyHandler(ScintillaControl pSender, int ch, int modifiers);
	public delegate void CharAddedHandler(ScintillaControl pSender, int ch);
	public delegate void ModifiedHandler(ScintillaControl pSender, int position, int modification_type, string text,
		int length, int lines_added, int line, int fold_level_now, int fold_level_prev);

	public class ScintillaControl : Control
	{
		const int SC_MOD_INSERTTEXT = 0x1, SC_MOD_DELETETEXT = 0x2;
		const int SCFIND_WHOLEWORD = 0x2, SCFIND_MATCHCASE = 0x4, SCFIND_WORDSTART = 0x00100000, SCFIND_REGEXP = 0x00200000;

		class Edit { public int Pos; public string Removed, Inserted; }

		class Box : TextBox
		{
			public ScintillaControl Owner;

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				return Owner.IgnoredKeys.Contains(keyData) ? Owner.Pass_Key(ref msg, keyData) : base.ProcessCmdKey(ref msg, keyData);
			}

			protected override bool IsInputKey(Keys keyData)
			{
				return Owner.IgnoredKeys.Contains(keyData) || base.IsInputKey(keyData);
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				if (Owner.IgnoredKeys.Contains(e.KeyData)) { e.Handled = true; return; }
				if (Owner.Key != null)
					Owner.Key(Owner, (int)e.KeyCode, (e.Shift ? 1 : 0) | (e.Control ? 2 : 0) | (e.Alt ? 4 : 0));
				base.OnKeyDown(e);
			}

			protected override void OnKeyPress(KeyPressEventArgs e)
			{
				base.OnKeyPress(e);
				if (!e.Handled && (e.KeyChar >= ' ' || e.KeyChar == '\r' || e.KeyChar == '\t'))
					Owner.PendingChar = e.KeyChar;
			}
		}

		public event KeyHandler Key;
		public event CharAddedHandler CharAdded;
		public event ModifiedHandler Modified;

		private readonly Box TextArea = new Box();
		private readonly Panel Margin = new Panel();
		private readonly Label CallTip = new Label();
		private readonly HashSet<Keys> IgnoredKeys = new HashSet<Keys>();
		private readonly List<int> LineMarkers = new List<int> { 0 };
		private readonly int[] MarginWidths = new int[2], MarginTypes = new int[2];
		private readonly MarkerSymbol[] MarkerSymbols = new MarkerSymbol[32];
		private readonly Color[] MarkerFore = new Color[32], MarkerBack = new Color[32];
		private readonly Stack<Edit> UndoStack = new Stack<Edit>(), RedoStack = new Stack<Edit>();
		private string Doc = "";
		private bool Quiet, Replaying;
		private char PendingChar;
		private int Anchor;

		public ScintillaControl()
		{
			TextArea.Owner = this;
			TextArea.Multiline = true;
			TextArea.WordWrap = false;
			TextArea.AcceptsTab = true;
			TextArea.AcceptsReturn = true;
			TextArea.ScrollBars = ScrollBars.Both;
			TextArea.Font = new Font(FontFamily.GenericMonospace, 10);
			TextArea.TextChanged += Text_Changed;
			TextArea.KeyUp += delegate { Margin.Invalidate(); };
			TextArea.MouseUp += delegate { Margin.Invalidate(); };
			TextArea.MouseWheel += delegate { Margin.Invalidate(); };
			TextArea.Resize += delegate { Margin.Invalidate(); };
			Margin.Paint += Paint_Margin;
			CallTip.AutoSize = true;
			CallTip.BorderStyle = BorderStyle.FixedSingle;
			CallTip.Visible = false;
			Controls.Add(CallTip);
			Controls.Add(TextArea);
			Controls.Add(Margin);
		}

		public global::Scintilla.Configuration.Scintilla Configuration { get; set; }

		public string ConfigurationLanguage
		{
			set
			{
				foreach (global::Scintilla.Configuration.Language language in Configuration.Languages)
					if (language.Name == value)
						TextArea.Font = new Font(language.Font, language.Size);
			}
		}

		public int TabWidth { get; set; } = 8;
		public bool IsTabIndents { get; set; }
		public bool IsBackSpaceUnIndents { get; set; }
		public bool IsIndentationGuides { get; set; }

		public override string Text
		{
			get { return Doc; }
			// Scintilla's SetText reports its delete and insert through the modified notification.
			// Here Quiet keeps Modified silent for text set this way.
			set { Quiet = true; TextArea.Text = value; Quiet = false; }
		}

		public int Length { get { return Doc.Length; } }
		public int CurrentPos { get { return TextArea.SelectionStart; } }
		public string SelText { get { return TextArea.SelectedText; } }
		public int SelTextSize { get { return TextArea.SelectionLength; } }
		public bool IsFocus { get { return TextArea.Focused; } }

		public void AddIgnoredKey(Keys key, Keys modifiers) { IgnoredKeys.Add(key | modifiers); }

		private bool Pass_Key(ref Message msg, Keys keyData) { return base.ProcessCmdKey(ref msg, keyData); }

		// Works out the one edit between the last seen text and the box's text (the caret marks its end
		// where the texts allow), moves the markers with the lines and reports it as Scintilla does.
		private void Text_Changed(object sender, EventArgs e)
		{
			string now = TextArea.Text;
			int pre = 0, suf = 0, max = Math.Min(now.Length, Doc.Length);
			while (pre < max && now[pre] == Doc[pre]) pre++;
			while (suf < max - pre && now[now.Length - 1 - suf] == Doc[Doc.Length - 1 - suf]) suf++;
			int removed = Doc.Length - pre - suf, inserted = now.Length - pre - suf, start = TextArea.SelectionStart - inserted;
			if (start < 0 || start > pre || string.CompareOrdinal(Doc, start + removed, now, start + inserted, pre + suf - start) != 0)
				start = pre;
			Edit edit = new Edit { Pos = start, Removed = Doc.Substring(start, removed), Inserted = now.Substring(start, inserted) };
			if (!Replaying)
			{
				UndoStack.Push(edit);
				RedoStack.Clear();
			}
			if (removed > 0)
			{
				int line = LineFromPosition(start), lines = Count_Lines(edit.Removed);
				for (int i = 1; i <= lines; i++)
					LineMarkers[line] |= LineMarkers[line + i];
				LineMarkers.RemoveRange(line + 1, lines);
				Doc = Doc.Remove(start, removed);
				Fire_Modified(start, SC_MOD_DELETETEXT, edit.Removed, -lines);
			}
			if (inserted > 0)
			{
				int lines = Count_Lines(edit.Inserted);
				LineMarkers.InsertRange(LineFromPosition(start) + 1, new int[lines]);
				Doc = Doc.Insert(start, edit.Inserted);
				Fire_Modified(start, SC_MOD_INSERTTEXT, edit.Inserted, lines);
			}
			Margin.Invalidate();
			char ch = PendingChar;
			PendingChar = '\0';
			if (ch != '\0' && !Quiet && CharAdded != null)
				CharAdded(this, ch);
		}

		/// <summary>
		/// Scintilla also ORs a performed flag (SC_PERFORMED_USER, _UNDO or _REDO) into the
		/// modification type. This stub sends only SC_MOD_INSERTTEXT or SC_MOD_DELETETEXT.
		/// </summary>
		private void Fire_Modified(int position, int type, string text, int lines_added)
		{
			if (!Quiet && Modified != null)
				Modified(this, position, type, text, text.Length, lines_added, LineFromPosition(position), 0, 0);
		}

		/// <summary>
		/// Scintilla also ends a line at a lone carriage return. Here only '\n' counts, so such
		/// text gives fewer lines than in Scintilla.
		/// </summary>
		private static int Count_Lines(string text)
		{
			int count = 0;
			foreach (char c in text)
				if (c == '\n') count++;
			return count;
		}

		public int LineFromPosition(int pos)
		{
			return Count_Lines(Doc.Substring(0, Math.Max(0, Math.Min(pos, Doc.Length))));
		}

		/// <summary>
		/// Scintilla returns -1 for a line more than one past the last, and the selection's line
		/// start for a negative line. Here these give Doc.Length and 0.
		/// </summary>
		public int PositionFromLine(int line)
		{
			int pos = 0;
			for (int i = 0; i < line; i++)
			{
				pos = Doc.IndexOf('\n', pos) + 1;
				if (pos == 0) return Doc.Length;
			}
			return pos;
		}

		public int CharAt(int pos) { return (pos >= 0 && pos < Doc.Length) ? Doc[pos] : 0; }

		public int GetLineIndentation(int line)
		{
			int column = 0;
			for (int pos = PositionFromLine(line); pos < Doc.Length && (Doc[pos] == ' ' || Doc[pos] == '\t'); pos++)
				column = Doc[pos] == ' ' ? column + 1 : (column / TabWidth + 1) * TabWidth;
			return column;
		}

		private static bool Is_Word_Char(char c) { return char.IsLetterOrDigit(c) || c == '_'; }

		/// <summary>
		/// With onlyWordCharacters false, Scintilla also crosses runs of spaces or punctuation.
		/// This stub ignores the flag, here and in WordEndPosition, and crosses only letters,
		/// digits and '_'.
		/// </summary>
		public int WordStartPosition(int pos, bool onlyWordCharacters)
		{
			while (pos > 0 && Is_Word_Char(Doc[pos - 1])) pos--;
			return pos;
		}

		public int WordEndPosition(int pos, bool onlyWordCharacters)
		{
			while (pos < Doc.Length && Is_Word_Char(Doc[pos])) pos++;
			return pos;
		}

		public int PositionFromPoint(int x, int y)
		{
			return TextArea.GetCharIndexFromPosition(new Point(x - Margin.Width, y));
		}

		/// <summary>
		/// Scintilla measures with the font of the given style. This stub ignores style and uses
		/// the text box font.
		/// </summary>
		public int TextWidth(int style, string text)
		{
			return TextRenderer.MeasureText(text, TextArea.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
		}

		public void GotoPos(int pos)
		{
			TextArea.Select(Math.Max(0, Math.Min(pos, Doc.Length)), 0);
			TextArea.ScrollToCaret();
			Margin.Invalidate();
		}

		public void GotoLine(int line) { GotoPos(PositionFromLine(line)); }
		public void ScrollCaret() { TextArea.ScrollToCaret(); Margin.Invalidate(); }
		public void GrabFocus()
		{
			int start = TextArea.SelectionStart, length = TextArea.SelectionLength;
			TextArea.Focus();
			TextArea.Select(start, length);
		}

		public void ReplaceSel(string text) { TextArea.SelectedText = text; }
		public void Tab() { ReplaceSel("\t"); }
		public void Cut() { TextArea.Cut(); }
		public void Copy() { TextArea.Copy(); }
		public void Paste() { TextArea.Paste(); }

		public void EmptyUndoBuffer()
		{
			UndoStack.Clear();
			RedoStack.Clear();
		}

		/// <summary>
		/// Scintilla merges consecutive typing into one undo step. Here each text change is its own
		/// step.
		/// </summary>
		public void Undo() { Replay(UndoStack, RedoStack, false); }
		public void Redo() { Replay(RedoStack, UndoStack, true); }

		private void Replay(Stack<Edit> from, Stack<Edit> to, bool forward)
		{
			if (from.Count == 0) return;
			Edit edit = from.Pop();
			Replaying = true;
			TextArea.Select(edit.Pos, (forward ? edit.Removed : edit.Inserted).Length);
			TextArea.SelectedText = forward ? edit.Inserted : edit.Removed;
			Replaying = false;
			to.Push(edit);
		}

		// Searches start at the anchor; SearchNext takes the first match from it on, SearchPrev the last
		// one starting before it. A match is selected with the caret at its start.
		public void SearchAnchor() { Anchor = TextArea.SelectionStart; }

		public int SearchNext(int flags, string text)
		{
			Match match = Search_Regex(flags, text).Match(Doc, Math.Min(Anchor, Doc.Length));
			return Select_Match(match.Success ? match : null);
		}

		public int SearchPrev(int flags, string text)
		{
			Match found = null;
			for (Match match = Search_Regex(flags, text).Match(Doc); match.Success && match.Index < Anchor; match = match.NextMatch())
				found = match;
			return Select_Match(found);
		}

		private int Select_Match(Match match)
		{
			if (match == null) return -1;
			TextArea.Select(match.Index, match.Length);
			return match.Index;
		}

		private static Regex Search_Regex(int flags, string text)
		{
			// With SCFIND_REGEXP, Scintilla uses its own basic syntax, such as \( \) groups and \<
			// \> word bounds. Here the text is read as a .NET pattern.
			string pattern = (flags & SCFIND_REGEXP) != 0 ? text : Regex.Escape(text);
			if ((flags & (SCFIND_WHOLEWORD | SCFIND_WORDSTART)) != 0) pattern = @"(?<![\w])(?:" + pattern + ")";
			if ((flags & SCFIND_WHOLEWORD) != 0) pattern += @"(?![\w])";
			return new Regex(pattern, RegexOptions.Multiline | ((flags & SCFIND_MATCHCASE) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase));
		}

		public void CallTipShow(int pos, string definition)
		{
			Point at = TextArea.GetPositionFromCharIndex(pos);
			CallTip.Text = definition;
			CallTip.Location = new Point(at.X + Margin.Width, at.Y + TextArea.Font.Height + 2);
			CallTip.Visible = true;
			CallTip.BringToFront();
		}

		public void CallTipSetBack(int color) { CallTip.BackColor = From_BGR(color); }

		/// <summary>
		/// Scintilla has five margins by default, numbered 0 to 4. This stub keeps two, so margin 2
		/// or higher throws IndexOutOfRangeException.
		/// </summary>
		public void SetMarginTypeN(int margin, int type) { MarginTypes[margin] = type; }

		public void SetMarginWidthN(int margin, int width)
		{
			MarginWidths[margin] = width;
			OnResize(EventArgs.Empty);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Margin.SetBounds(0, 0, MarginWidths[0] + MarginWidths[1], Height);
			TextArea.SetBounds(Margin.Width, 0, Math.Max(0, Width - Margin.Width), Height);
		}

		public void MarkerDefine(int marker, MarkerSymbol symbol) { MarkerSymbols[marker] = symbol; }
		public void MarkerSetFore(int marker, int color) { MarkerFore[marker] = From_BGR(color); }
		public void MarkerSetBack(int marker, int color) { MarkerBack[marker] = From_BGR(color); }

		private static Color From_BGR(int color) { return Color.FromArgb(color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF); }

		/// <summary>
		/// Scintilla's MarkerAdd returns a handle for the added marker. This stub returns the line
		/// number.
		/// </summary>
		public int MarkerAdd(int line, int marker)
		{
			if (line < 0 || line >= LineMarkers.Count) return -1;
			LineMarkers[line] |= 1 << marker;
			Margin.Invalidate();
			return line;
		}

		public void MarkerDelete(int line, int marker)
		{
			if (line < 0 || line >= LineMarkers.Count) return;
			LineMarkers[line] &= ~(1 << marker);
			Margin.Invalidate();
		}

		public void MarkerDeleteAll(int marker)
		{
			for (int line = 0; line < LineMarkers.Count; line++)
				LineMarkers[line] &= ~(1 << marker);
			Margin.Invalidate();
		}

		private void Paint_Margin(object sender, PaintEventArgs e)
		{
			int height = TextArea.Font.Height;
			int first = LineFromPosition(TextArea.GetCharIndexFromPosition(new Point(1, 1)));
			int y = TextArea.GetPositionFromCharIndex(PositionFromLine(first)).Y;
			for (int line = first; line < LineMarkers.Count && y < Margin.Height; line++, y += height)
			{
				for (int margin = 0, x = 0; margin < 2; x += MarginWidths[margin++])
				{
					Rectangle box = new Rectangle(x, y, MarginWidths[margin], height);
					if (MarginTypes[margin] == (int)MarginType.Number)
						TextRenderer.DrawText(e.Graphics, (line + 1).ToString(), TextArea.Font, box, ForeColor, TextFormatFlags.Right);
					else
						for (int marker = 0; marker < 32; marker++)
							if ((LineMarkers[line] & (1 << marker)) != 0)
								Draw_Marker(e.Graphics, marker, box);
				}
			}
		}

		private void Draw_Marker(Graphics g, int marker, Rectangle box)
		{
			int size = Math.Min(box.Width, box.Height) - 1, top = box.Y + (box.Height - size) / 2;
			using (Brush fill = new SolidBrush(MarkerBack[marker]))
			using (Pen edge = new Pen(MarkerFore[marker]))
			{
				if (MarkerSymbols[marker] == MarkerSymbol.Circle)
				{
					g.FillEllipse(fill, box.X, top, size, size);
					g.DrawEllipse(edge, box.X, top, size, size);
				}
				else
				{
					Point[] arrow = { new Point(box.X, top), new Point(box.X + size, top + size / 2), new Point(box.X, top + size) };
					g.FillPolygon(fill, arrow);
					g.DrawPolygon(edge, arrow);
				}
			}
		}
	}
}
