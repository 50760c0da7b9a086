using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace CyvoFen
{
	/// Open modes of SDOutlineDB (CFile flags): read 32, create 4097, read and rewrite 2.
	public static class SDOUTLINEDB_MODE
	{
		public const uint SDOUTLINEDB_MODIFY = 2;
	}

	/// <summary>
	/// One outline or template file (.tmo, .tmt) and its record set. The file is UTF-8 text:
	/// a first line "SDOUTLINE 1", the shared header line (title, category, private, numbering,
	/// divider), the private header line (show-checked mode, font, synchronized, changed, deleted
	/// ids), then one line per item row (see SDOutlineRecord.ToRow). Fields are tab separated;
	/// backslash, tab and line breaks in texts are escaped. Open keeps the file's lines, the
	/// Read/Write methods move one part between them and memory, and Close writes them back when
	/// the file was opened for writing, so a part that is not written stays as it was.
	/// </summary>
	public class SDOutlineDB
	{
		private const string FILE_ID = "SDOUTLINE 1";
		private const uint MODE_CREATE = 0x1000;

		// Shared header.
		private string m_title;
		private string m_category;
		private bool m_private;
		private byte[] m_numbering = new byte[SDOutlineItem.LEVEL_COUNT];
		private uint m_divider;
		// Private header.
		private uint m_showChecked;
		private string m_fontFace;
		private int m_fontHeight;
		private int m_fontWeight;
		private byte m_italic, m_underline, m_strikeOut;
		private bool m_synchronized;
		private bool m_changed;
		private List<uint> m_deletedIds = new List<uint>();

		private List<SDOutlineRecord> m_set = new List<SDOutlineRecord>();   /// Record set, in tree order.
		private List<SDOutlineRecord> m_all = new List<SDOutlineRecord>();   /// Every record handed out.
		private GCHandle m_setHandle;
		private IntPtr m_font = IntPtr.Zero;

		private string m_path;                   /// Open file, or null.
		private bool m_writable;
		private string m_fileShared, m_filePrivate;
		private List<string> m_fileRows = new List<string>();

		public SDOutlineDB()
		{
			InitNewDatabase();
		}

		public void InitNewDatabase()
		{
			m_title = m_category = "";
			m_private = false;
			m_numbering = new byte[SDOutlineItem.LEVEL_COUNT];
			m_divider = 0;
			m_showChecked = 0;
			m_fontFace = "Times";
			m_fontHeight = 13;
			m_fontWeight = 700;
			m_italic = m_underline = m_strikeOut = 0;
			m_synchronized = m_changed = false;
			m_deletedIds = new List<uint>();
			m_set.Clear();
		}

		#region File

		/// Returns false, without throwing, if the file cannot be opened or is damaged.
		public bool Open(string path, uint mode)
		{
			try
			{
				m_path = null;
				if ((mode & MODE_CREATE) != 0)
				{
					File.WriteAllText(path, "");
					m_fileShared = FormatShared();
					m_filePrivate = FormatPrivate();
					m_fileRows = new List<string>();
				}
				else
				{
					List<string> lines = File.ReadAllText(path, Encoding.UTF8).Split('\n').ToList();
					if (lines[lines.Count - 1].Length == 0)
					{
						lines.RemoveAt(lines.Count - 1);
					}
					if (lines.Count < 3 || lines[0] != FILE_ID)
					{
						return false;
					}
					// Every part is parsed once here, so a damaged file fails now and not later.
					SDOutlineDB probe = new SDOutlineDB();
					probe.ParseShared(lines[1]);
					probe.ParsePrivate(lines[2]);
					SDOutlineRecord row = new SDOutlineRecord();
					for (int i = 3; i < lines.Count; i++)
					{
						row.FromRow(lines[i]);
						row.FreeDib();
					}
					m_fileShared = lines[1];
					m_filePrivate = lines[2];
					m_fileRows = lines.GetRange(3, lines.Count - 3);
				}
				m_writable = (mode & 3) != 0;
				m_path = path;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// Writes the file if it was opened for writing. Headers and records stay in memory.
		public void Close()
		{
			if (m_path != null && m_writable)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(FILE_ID).Append('\n').Append(m_fileShared).Append('\n').Append(m_filePrivate).Append('\n');
				foreach (string row in m_fileRows)
				{
					sb.Append(row).Append('\n');
				}
				File.WriteAllText(m_path, sb.ToString(), new UTF8Encoding(false));
			}
			m_path = null;
		}

		/// Releases the records, their drawings and the font block. Safe to call more than once.
		public void DeleteOutlineDB()
		{
			m_path = null;
			foreach (SDOutlineRecord r in m_all)
			{
				r.FreeDib();
				GCHandle.FromIntPtr(r.BaseObj).Free();
			}
			m_all.Clear();
			m_set.Clear();
			m_fileRows = new List<string>();
			if (m_setHandle.IsAllocated)
			{
				m_setHandle.Free();
			}
			if (m_font != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_font);
				m_font = IntPtr.Zero;
			}
		}

		#endregion

		#region Headers

		public void ReadSharedHeader()
		{
			if (m_path != null)
			{
				ParseShared(m_fileShared);
			}
		}

		public void ReadPrivateHeader()
		{
			if (m_path != null)
			{
				ParsePrivate(m_filePrivate);
			}
		}

		public void WriteSharedHeader()
		{
			if (m_path != null)
			{
				m_fileShared = FormatShared();
			}
		}

		public void WritePrivateHeader()
		{
			if (m_path != null)
			{
				m_filePrivate = FormatPrivate();
			}
		}

		public void WriteAllHeaders()
		{
			WriteSharedHeader();
			WritePrivateHeader();
		}

		public void copySharedHeader(SDOutlineDB other)
		{
			ParseShared(other.FormatShared());
		}

		public void copyPrivateHeader(SDOutlineDB other)
		{
			ParsePrivate(other.FormatPrivate());
		}

		public bool compareSharedHeader(SDOutlineDB other)
		{
			return FormatShared() == other.FormatShared();
		}

		public bool comparePrivateHeader(SDOutlineDB other)
		{
			return FormatPrivate() == other.FormatPrivate();
		}

		private string FormatShared()
		{
			return Escape(m_title) + "\t" + Escape(m_category) + "\t" + (m_private ? "1" : "0") + "\t"
				+ string.Join(",", m_numbering) + "\t" + m_divider;
		}

		private void ParseShared(string line)
		{
			string[] f = Fields(line, 5);
			byte[] numbering = f[3].Split(',').Select(s => byte.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			if (numbering.Length != SDOutlineItem.LEVEL_COUNT)
			{
				throw new FormatException("numbering");
			}
			m_title = Unescape(f[0]);
			m_category = Unescape(f[1]);
			m_private = ParseFlag(f[2]);
			m_numbering = numbering;
			m_divider = uint.Parse(f[4], CultureInfo.InvariantCulture);
		}

		private string FormatPrivate()
		{
			return m_showChecked + "\t" + Escape(m_fontFace) + "\t" + m_fontHeight + "\t" + m_fontWeight + "\t"
				+ m_italic + "\t" + m_underline + "\t" + m_strikeOut + "\t" + (m_synchronized ? "1" : "0") + "\t"
				+ (m_changed ? "1" : "0") + "\t" + string.Join(",", m_deletedIds);
		}

		private void ParsePrivate(string line)
		{
			string[] f = Fields(line, 10);
			CultureInfo ci = CultureInfo.InvariantCulture;
			m_showChecked = uint.Parse(f[0], ci);
			m_fontFace = Unescape(f[1]);
			m_fontHeight = int.Parse(f[2], ci);
			m_fontWeight = int.Parse(f[3], ci);
			m_italic = byte.Parse(f[4], ci);
			m_underline = byte.Parse(f[5], ci);
			m_strikeOut = byte.Parse(f[6], ci);
			m_synchronized = ParseFlag(f[7]);
			m_changed = ParseFlag(f[8]);
			m_deletedIds = f[9].Length == 0 ? new List<uint>() : f[9].Split(',').Select(s => uint.Parse(s, ci)).ToList();
		}

		#endregion

		#region Header fields

		public void GetOutlineTitle(out string s) { s = m_title; }
		public void SetOutlineTitle(string s) { m_title = s ?? ""; }
		public void GetCategoryName(out string s) { s = m_category; }
		public void SetCategoryName(string s) { m_category = s ?? ""; }
		public bool GetPrivate() { return m_private; }
		public void SetPrivate(bool b) { m_private = b; }
		public bool GetSynchronized() { return m_synchronized; }
		public void SetSynchronized(bool b) { m_synchronized = b; }
		public bool GetOutlineChanged() { return m_changed; }
		public void SetOutlineChanged(bool b) { m_changed = b; }
		public uint GetShowCheckedItems() { return m_showChecked; }
		public void SetShowCheckedItems(uint v) { m_showChecked = v; }
		public uint getNumberingDivider() { return m_divider; }
		public void setNumberingDivider(uint div) { m_divider = div; }
		public void AddDeletedId(uint id) { m_deletedIds.Add(id); }

		public void getNumbering(byte[] nm)
		{
			Array.Copy(m_numbering, nm, Math.Min(nm.Length, m_numbering.Length));
		}

		public void setNumbering(byte[] nm)
		{
			Array.Copy(nm, m_numbering, Math.Min(nm.Length, m_numbering.Length));
		}

		/// Height in pixels, weight 400 or 700; the three flags are 0 or 1.
		public void SetOutlineFont(string face, int size, int weight, byte strikeout, byte underline, byte italic)
		{
			// The editor offers the generic families only and reads back the handheld's face
			// names, so those names are stored.
			if (face == FontFamily.GenericSansSerif.Name)
				face = "Tahoma";
			else if (face == FontFamily.GenericMonospace.Name)
				face = "Courier New";
			else if (face == FontFamily.GenericSerif.Name)
				face = "Times";
			m_fontFace = face;
			m_fontHeight = size;
			m_fontWeight = weight;
			m_strikeOut = strikeout;
			m_underline = underline;
			m_italic = italic;
		}

		/// The font as a LOGFONT (SDEditForm.OLOGFONT) block, owned by this DB until DeleteOutlineDB.
		public IntPtr GetOutlineFont()
		{
			TelvaRo.SDEditForm.OLOGFONT lf = new TelvaRo.SDEditForm.OLOGFONT();
			lf.lfHeight = m_fontHeight;
			lf.lfWeight = m_fontWeight;
			lf.lfItalic = m_italic;
			lf.lfUnderline = m_underline;
			lf.lfStrikeOut = m_strikeOut;
			lf.lfFaceName = m_fontFace;
			if (m_font == IntPtr.Zero)
			{
				m_font = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TelvaRo.SDEditForm.OLOGFONT)));
			}
			Marshal.StructureToPtr(lf, m_font, false);
			return m_font;
		}

		#endregion

		#region Records

		private SDOutlineRecord NewRecord()
		{
			SDOutlineRecord r = new SDOutlineRecord();
			r.BaseObj = GCHandle.ToIntPtr(GCHandle.Alloc(r));
			m_all.Add(r);
			return r;
		}

		public int GetSize()
		{
			return m_set.Count;
		}

		public IntPtr GetRecord(int index)
		{
			return m_set[index].BaseObj;
		}

		public IntPtr GetRecordSet()
		{
			if (!m_setHandle.IsAllocated)
			{
				m_setHandle = GCHandle.Alloc(m_set);
			}
			return GCHandle.ToIntPtr(m_setHandle);
		}

		/// Empties the set; the records stay valid, the tree items still hold them.
		public void EmptyRS()
		{
			m_set.Clear();
		}

		public void AddtoRS(IntPtr rec)
		{
			m_set.Add(SDOutlineRecord.FromHandle(rec));
		}

		public IntPtr AppendRecordSet()
		{
			SDOutlineRecord r = NewRecord();
			m_set.Add(r);
			return r.BaseObj;
		}

		/// A copy of rec's content, drawing included, appended to the set; id 0 as it is not stored yet.
		public IntPtr DuplicateRecord(IntPtr rec)
		{
			SDOutlineRecord r = NewRecord();
			r.CopyContent(SDOutlineRecord.FromHandle(rec));
			r.m_id = 0;
			m_set.Add(r);
			return r.BaseObj;
		}

		public IntPtr CopyRecord(IntPtr dst, IntPtr src)
		{
			SDOutlineRecord.FromHandle(dst).CopyContent(SDOutlineRecord.FromHandle(src));
			return dst;
		}

		/// Removes the record from the set; its handle stays valid until DeleteOutlineDB.
		public void Delete(IntPtr rec)
		{
			SDOutlineRecord r = SDOutlineRecord.FromHandle(rec);
			m_set.Remove(r);
			r.m_deleted = true;
		}

		public bool IsDeletedRec(IntPtr rec)
		{
			return SDOutlineRecord.FromHandle(rec).m_deleted;
		}

		/// A scratch record outside the set, for ReadRow.
		public IntPtr CreateDBRecord()
		{
			return NewRecord().BaseObj;
		}

		public void DeleteDBRecord(IntPtr rec)
		{
			SDOutlineRecord r = SDOutlineRecord.FromHandle(rec);
			r.FreeDib();
			m_all.Remove(r);
			GCHandle.FromIntPtr(rec).Free();
		}

		/// Replaces the set with the rows of the open file, in file order.
		public void ReadRows()
		{
			m_set.Clear();
			for (int i = 0; i < m_fileRows.Count; i++)
			{
				SDOutlineRecord r = NewRecord();
				r.FromRow(m_fileRows[i]);
				r.m_fileRecord = true;
				r.m_pos = r.m_index = (uint)i;
				m_set.Add(r);
			}
		}

		/// Loads stored row pos of the open file into rec.
		public void ReadRow(uint pos, IntPtr rec)
		{
			SDOutlineRecord.FromHandle(rec).FromRow(m_fileRows[(int)pos]);
		}

		/// Stores the set as the file's rows. Id 0 and repeated ids get a new id.
		public void WriteRows()
		{
			uint next = m_deletedIds.Concat(m_set.Select(r => r.m_id)).DefaultIfEmpty(0u).Max();
			HashSet<uint> used = new HashSet<uint>();
			m_fileRows = new List<string>();
			for (int i = 0; i < m_set.Count; i++)
			{
				SDOutlineRecord r = m_set[i];
				if (r.m_id == 0 || !used.Add(r.m_id))
				{
					r.m_id = ++next;
					used.Add(r.m_id);
				}
				r.m_fileRecord = true;
				r.m_pos = r.m_index = (uint)i;
				r.m_new = r.m_sortChanged = r.m_changed = false;
				r.m_changedFields = 0;
				m_fileRows.Add(r.ToRow());
			}
		}

		#endregion

		#region Text fields

		internal static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		internal static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\')
				{
					switch (s[++i])
					{
						case 't': c = '\t'; break;
						case 'r': c = '\r'; break;
						case 'n': c = '\n'; break;
						case '\\': c = '\\'; break;
						default: throw new FormatException("escape");
					}
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// The tab-separated fields of a line; FormatException unless there are exactly count.
		internal static string[] Fields(string line, int count)
		{
			string[] f = line.Split('\t');
			if (f.Length != count)
			{
				throw new FormatException("fields");
			}
			return f;
		}

		internal static bool ParseFlag(string s)
		{
			if (s != "0" && s != "1")
			{
				throw new FormatException("flag");
			}
			return s == "1";
		}

		#endregion
	}
}
