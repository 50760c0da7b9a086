using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelvaRo
{
	/// <summary>
	/// The text box of one outline row: multi-line with word wrap. It works out its own wrapped
	/// lines from the per-character widths of its font, grows or shrinks its row (SDUCItem) to
	/// the line count, and raises ScrollText when that count changes.
	/// </summary>
	public class SDUCTextBox : TextBox
	{
		public delegate void TextBoxEventHandler();
		public static event TextBoxEventHandler ScrollText;

		/// <summary>
		/// Set when a new row is made or Enter is pressed: the next input starts a new row.
		/// </summary>
		public static bool bFirst;

		public bool ResizeControls;
		public int PreviousLineCount = 1;
		public float PreviousWidth;
		public float CurrentWidth;
		public int[] CharacterWidth;

		private float[] m_widths;
		private static Dictionary<string, float[]> m_fontWidths = new Dictionary<string, float[]>();

		public SDUCTextBox()
		{
			Multiline = true;
			WordWrap = true;
			AcceptsTab = false;
			ScrollBars = ScrollBars.None;
			BorderStyle = BorderStyle.None;
			MeasureFont();
		}

		#region lines

		/// <summary>
		/// Pixel height of one text line in the current font.
		/// </summary>
		public float TextHeight
		{
			get { return Font.Height; }
		}

		/// <summary>
		/// Height of all lines, with the 3 pixels a row adds to each line.
		/// </summary>
		public float TotalLineSpacing
		{
			get { return LineCount * (TextHeight + 3); }
		}

		/// <summary>
		/// Usable width of a line; a little is kept back for the text box's own margins.
		/// </summary>
		public float MaxWidth
		{
			get { return Math.Max(ClientSize.Width - 6, 1); }
		}

		public int LineCount
		{
			get { return LineStarts().Count; }
		}

		/// <summary>
		/// The wrapped line that holds the caret.
		/// </summary>
		public int CaretLine
		{
			get { return LineOf(LineStarts(), SelectionStart); }
		}

		/// <summary>
		/// Where each wrapped line starts. A line breaks after the last space that fits, or inside
		/// a word longer than the line.
		/// </summary>
		private List<int> LineStarts()
		{
			List<int> starts = new List<int>();
			string text = Text;
			float max = MaxWidth, w = 0;
			int lineStart = 0, lastBreak = -1;
			starts.Add(0);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\n')
				{
					starts.Add(i + 1);
					lineStart = i + 1;
					lastBreak = -1;
					w = 0;
					continue;
				}
				float cw = Width(c);
				if (w + cw > max && i > lineStart && c != ' ')
				{
					lineStart = (lastBreak > lineStart) ? lastBreak : i;
					starts.Add(lineStart);
					lastBreak = -1;
					w = 0;
					for (int j = lineStart; j < i; j++)
						w += Width(text[j]);
				}
				w += cw;
				if (c == ' ')
					lastBreak = i + 1;
			}
			CurrentWidth = w;
			return starts;
		}

		private float Width(char c)
		{
			return m_widths[c < 256 ? c : 'W'];
		}

		private static int LineOf(List<int> starts, int pos)
		{
			int line = 0;
			while (line + 1 < starts.Count && starts[line + 1] <= pos)
				line++;
			return line;
		}

		/// <summary>
		/// Measures the characters 0-255 once per font.
		/// </summary>
		private void MeasureFont()
		{
			string key = Font.Name + "/" + Font.Size + "/" + Font.Style;
			if (!m_fontWidths.TryGetValue(key, out m_widths))
			{
				m_widths = new float[256];
				using (Bitmap bmp = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(bmp))
				using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
				{
					sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
					for (int i = 32; i < 256; i++)
						m_widths[i] = g.MeasureString(((char)i).ToString(), Font, PointF.Empty, sf).Width;
				}
				m_fontWidths[key] = m_widths;
			}
			CharacterWidth = new int[256];
			for (int i = 0; i < 256; i++)
				CharacterWidth[i] = (int)Math.Round(m_widths[i]);
		}

		/// <summary>
		/// When the line count changes, the box and its row take the new height, and the rows
		/// below are restacked (SDUCItem.OnResize reads ResizeControls).
		/// </summary>
		private void CheckLines()
		{
			int lines = LineCount;
			if (bFirst)
			{
				bFirst = false;
				PreviousLineCount = 1;
			}
			if (lines == PreviousLineCount)
				return;
			PreviousLineCount = lines;
			PreviousWidth = MaxWidth * lines;
			int height = (int)(TextHeight + 3) * lines;
			ResizeControls = true;
			Height = height;
			if (Parent != null)
			{
				ResizeControls = true;
				Parent.Height = height;
			}
			ResizeControls = false;
			if (ScrollText != null)
				ScrollText();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (m_widths != null)
				CheckLines();
		}

		/// <summary>
		/// Enter splits or adds rows (SDUCItem's KeyPress handler); it never goes into the text.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.KeyChar == '\r' || e.KeyChar == '\n')
				e.Handled = true;
		}

		/// <summary>
		/// The caret stays where the code put it. Mono's TextBox selects all its text when it
		/// first takes the focus after its text was set, so a typed key would replace the row.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			int start = SelectionStart, length = SelectionLength;
			base.OnGotFocus(e);
			Select(start, length);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			MeasureFont();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (m_widths != null && Parent != null)
				CheckLines();
		}

		#endregion

		#region caret

		/// <summary>
		/// Down into this row: the caret goes to the start of the first line.
		/// </summary>
		public void SetFirstSelection()
		{
			Select(0, 0);
		}

		/// <summary>
		/// Up into this row: the caret goes to the start of the last line.
		/// </summary>
		public void SetLastSelectionForKeyup()
		{
			List<int> starts = LineStarts();
			Select(starts[starts.Count - 1], 0);
		}

		/// <summary>
		/// Down inside this row: the caret moves one line down, keeping its column.
		/// </summary>
		public void SetSelection()
		{
			MoveLines(1);
		}

		/// <summary>
		/// Up inside this row: the caret moves one line up, keeping its column.
		/// </summary>
		public void SetSelectionForKeyup()
		{
			MoveLines(-1);
		}

		private void MoveLines(int by)
		{
			List<int> starts = LineStarts();
			int line = LineOf(starts, SelectionStart);
			int target = Math.Max(0, Math.Min(starts.Count - 1, line + by));
			int end = (target + 1 < starts.Count) ? starts[target + 1] - 1 : TextLength;
			Select(Math.Min(starts[target] + SelectionStart - starts[line], Math.Max(end, starts[target])), 0);
		}

		#endregion
	}
}
