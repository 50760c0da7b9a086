using System;
using System.Text;

namespace TelvaRo
{
	/// <summary>
	/// The numbering of an outline: one NumberingLevelType byte for each of the 10 levels, and the
	/// divider that legal numbers are joined with.
	/// </summary>
	public class SDLineNrScheme
	{
		private const int LEVELS = 10;

		private byte[] m_levels = new byte[LEVELS];
		private char m_divider = '.';

		public SDLineNrScheme(NumberingSelectionType sel)
		{
			loadScheme(sel, m_levels);
		}

		/// <summary>
		/// Fills numbering with the levels of a preset. Custom gives the current levels.
		/// </summary>
		public void loadScheme(NumberingSelectionType sel, byte[] numbering)
		{
			for (int i = 0; i < LEVELS && i < numbering.Length; i++)
			{
				NumberingLevelType t;
				switch (sel)
				{
					case NumberingSelectionType.numberSelectionNumeric:
						t = NumberingLevelType.numberLevelNumeric;
						break;
					case NumberingSelectionType.numberSelectionAlpha:
						t = (i % 2 == 0) ? NumberingLevelType.numberLevelAlphaUpper : NumberingLevelType.numberLevelAlphaLower;
						break;
					case NumberingSelectionType.numberSelectionLegal:
						t = NumberingLevelType.numberLevelLegal;
						break;
					case NumberingSelectionType.numberSelectionRoman:
						t = (i % 2 == 0) ? NumberingLevelType.numberLevelRomanUpper : NumberingLevelType.numberLevelRomanLower;
						break;
					case NumberingSelectionType.numberSelectionMixed:
						t = m_mixed[i % m_mixed.Length];
						break;
					case NumberingSelectionType.numberSelectionCustom:
						t = (NumberingLevelType)m_levels[i];
						break;
					default:
						t = NumberingLevelType.numberLevelNone;
						break;
				}
				numbering[i] = (byte)t;
			}
		}

		private static readonly NumberingLevelType[] m_mixed = {
			NumberingLevelType.numberLevelRomanUpper, NumberingLevelType.numberLevelAlphaUpper,
			NumberingLevelType.numberLevelNumeric, NumberingLevelType.numberLevelAlphaLower,
			NumberingLevelType.numberLevelRomanLower };

		/// <summary>
		/// Takes the 10 level bytes; values above 6 become none.
		/// </summary>
		public void setScheme(byte[] numbering)
		{
			for (int i = 0; i < LEVELS; i++)
				m_levels[i] = (i < numbering.Length && numbering[i] <= 6) ? numbering[i] : (byte)0;
		}

		public byte getLevelSelection(int level)
		{
			if (level < 0 || level >= LEVELS)
				return 0;
			return m_levels[level];
		}

		/// <summary>
		/// The outline stores (char)0 for no divider; numbers then use '.'.
		/// </summary>
		public void setDivider(char divider)
		{
			m_divider = divider;
		}

		public char getDivider()
		{
			return m_divider;
		}

		/// <summary>
		/// The number text of an item at level. lineNrs holds 0-based numbers, the item's own
		/// first and then its parents' (SDOutlineMan.getLineNrs). Legal joins all count of them,
		/// outermost first, with the divider ("2.1.3"); the other types show the item's own number
		/// followed by the divider ("3.", "c.", "C.", "iii.", "III.").
		/// </summary>
		public string getLineNr(int level, int[] lineNrs, int count)
		{
			char div = (m_divider == (char)0) ? '.' : m_divider;
			NumberingLevelType t = (NumberingLevelType)getLevelSelection(level);
			if (t == NumberingLevelType.numberLevelNone || count < 1)
				return "";
			if (t == NumberingLevelType.numberLevelLegal)
			{
				StringBuilder sb = new StringBuilder();
				for (int i = count - 1; i >= 0; i--)
				{
					sb.Append(lineNrs[i] + 1);
					if (i > 0)
						sb.Append(div);
				}
				return sb.ToString();
			}
			int n = lineNrs[0] + 1;
			string s;
			switch (t)
			{
				case NumberingLevelType.numberLevelAlphaLower:
					s = Alpha(n).ToLower();
					break;
				case NumberingLevelType.numberLevelAlphaUpper:
					s = Alpha(n);
					break;
				case NumberingLevelType.numberLevelRomanLower:
					s = Roman(n).ToLower();
					break;
				case NumberingLevelType.numberLevelRomanUpper:
					s = Roman(n);
					break;
				default:
					s = n.ToString();
					break;
			}
			return s + div;
		}

		// 1 = A, 26 = Z, 27 = AA, 28 = AB.
		private static string Alpha(int n)
		{
			string s = "";
			for (; n > 0; n = (n - 1) / 26)
				s = (char)('A' + (n - 1) % 26) + s;
			return s;
		}

		private static readonly int[] m_romanValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
		private static readonly string[] m_romanDigits = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

		private static string Roman(int n)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < m_romanValues.Length; i++)
				for (; n >= m_romanValues[i]; n -= m_romanValues[i])
					sb.Append(m_romanDigits[i]);
			return sb.ToString();
		}
	}
}
