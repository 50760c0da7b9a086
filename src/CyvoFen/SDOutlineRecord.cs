using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace CyvoFen
{
	/// <summary>
	/// One item row of an outline file. The rows an SDOutlineDB owns are reached through IntPtr
	/// handles (GCHandle); a record made with new SDOutlineRecord() and given such a handle in
	/// BaseObj reads and writes the row behind it.
	/// </summary>
	public class SDOutlineRecord
	{
		public IntPtr BaseObj;                  /// Handle of the row in its SDOutlineDB.

		internal uint m_id;
		internal uint m_indent;
		internal bool m_checked;
		internal bool m_expanded;
		internal string m_text = "";
		internal string m_note = "";
		internal IntPtr m_dib = IntPtr.Zero;    /// Packed DIB (malloc'ed), owned by the row.

		internal bool m_fileRecord;             /// Read from or written to the file.
		internal uint m_pos;                    /// Row number in the file.
		internal uint m_index;                  /// Place in the order at load or last write.
		internal bool m_deleted;
		internal bool m_new;
		internal bool m_sortChanged;
		internal bool m_changed;
		internal uint m_changedFields;          /// Bit mask set by UpdateChangedFields.

		public SDOutlineRecord()
		{
			BaseObj = IntPtr.Zero;
		}

		private SDOutlineRecord R
		{
			get { return FromHandle(BaseObj); }
		}

		internal static SDOutlineRecord FromHandle(IntPtr h)
		{
			return (SDOutlineRecord)GCHandle.FromIntPtr(h).Target;
		}

		public uint GetId() { return R.m_id; }
		public void SetId(uint id) { R.m_id = id; }
		public uint GetIndent() { return R.m_indent; }
		public void SetIndent(uint indent) { R.m_indent = indent; }
		public bool GetChecked() { return R.m_checked; }
		public void SetChecked(bool b) { R.m_checked = b; }
		public bool GetExpanded() { return R.m_expanded; }
		public void SetExpanded(bool b) { R.m_expanded = b; }

		public void GetText(out string s) { s = R.m_text; }
		public void SetText(string s) { R.m_text = s ?? ""; }
		public void DeleteText() { R.m_text = ""; }
		public bool HasNote() { return R.m_note.Length != 0; }
		public void GetNote(out string s) { s = R.m_note; }
		public void SetNote(string s) { R.m_note = s ?? ""; }
		public void DeleteNote() { R.m_note = ""; }

		public bool IsFileRecord() { return R.m_fileRecord; }
		public uint GetPos() { return R.m_pos; }
		public uint GetIndex() { return R.m_index; }
		public void SetNew(bool b) { R.m_new = b; }
		public void SetSortChanged(bool b) { R.m_sortChanged = b; }
		public bool IsChanged() { return R.m_changed; }

		#region Drawing

		/// The drawing as a packed DIB owned by the record, or IntPtr.Zero.
		public IntPtr GetDrawing()
		{
			return R.m_dib;
		}

		/// Takes over a packed DIB allocated with malloc (SDFileIO's BitmapToDIB); the record frees it.
		public void SetDrawing(IntPtr dib)
		{
			SDOutlineRecord r = R;
			if (dib == r.m_dib)
			{
				return;
			}
			r.FreeDib();
			r.m_dib = dib;
		}

		public void DeleteBitmap()
		{
			R.FreeDib();
		}

		internal void FreeDib()
		{
			if (m_dib != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_dib);
				m_dib = IntPtr.Zero;
			}
		}

		public void GetDrawingSize(out int cx, out int cy)
		{
			IntPtr dib = R.m_dib;
			cx = cy = 0;
			if (dib != IntPtr.Zero)
			{
				cx = Marshal.ReadInt32(dib, 4);
				cy = Math.Abs(Marshal.ReadInt32(dib, 8));
			}
		}

		/// The bytes of the packed DIB: BITMAPINFOHEADER, colour masks and table, then the rows.
		internal byte[] GetDrawingBytes()
		{
			if (m_dib == IntPtr.Zero)
			{
				return new byte[0];
			}
			int hdr = Marshal.ReadInt32(m_dib, 0);
			int width = Marshal.ReadInt32(m_dib, 4);
			int height = Math.Abs(Marshal.ReadInt32(m_dib, 8));
			int bits = Marshal.ReadInt16(m_dib, 14);
			int compression = Marshal.ReadInt32(m_dib, 16);
			int image = Marshal.ReadInt32(m_dib, 20);
			int colors = Marshal.ReadInt32(m_dib, 32);
			if (colors == 0 && bits <= 8)
			{
				colors = 1 << bits;
			}
			int masks = (compression == 3 && hdr == 40) ? 12 : 0;
			if (image == 0)
			{
				image = (width * bits + 31) / 32 * 4 * height;
			}
			byte[] bytes = new byte[hdr + masks + colors * 4 + image];
			Marshal.Copy(m_dib, bytes, 0, bytes.Length);
			return bytes;
		}

		internal void SetDrawingBytes(byte[] bytes)
		{
			FreeDib();
			if (bytes.Length != 0)
			{
				m_dib = Marshal.AllocHGlobal(bytes.Length);
				Marshal.Copy(bytes, 0, m_dib, bytes.Length);
			}
		}

		#endregion

		#region Change tracking

		private const uint CHANGED_TEXT = 1, CHANGED_NOTE = 2, CHANGED_INDENT = 4, CHANGED_CHECKED = 8,
			CHANGED_EXPANDED = 16, CHANGED_DRAWING = 32;

		/// Compares this record with its stored row and keeps the mask of the fields that differ.
		public void UpdateChangedFields(IntPtr oldRecord)
		{
			SDOutlineRecord r = R, o = FromHandle(oldRecord);
			uint mask = 0;
			if (r.m_text != o.m_text) mask |= CHANGED_TEXT;
			if (r.m_note != o.m_note) mask |= CHANGED_NOTE;
			if (r.m_indent != o.m_indent) mask |= CHANGED_INDENT;
			if (r.m_checked != o.m_checked) mask |= CHANGED_CHECKED;
			if (r.m_expanded != o.m_expanded) mask |= CHANGED_EXPANDED;
			if (!r.GetDrawingBytes().SequenceEqual(o.GetDrawingBytes())) mask |= CHANGED_DRAWING;
			r.m_changedFields = mask;
		}

		public void updateRecordChanged()
		{
			R.m_changed = R.m_changedFields != 0;
		}

		#endregion

		#region Row format

		/// Copies the content (not the file bookkeeping) of src, the drawing as a copy of its own.
		internal void CopyContent(SDOutlineRecord src)
		{
			m_id = src.m_id;
			m_indent = src.m_indent;
			m_checked = src.m_checked;
			m_expanded = src.m_expanded;
			m_text = src.m_text;
			m_note = src.m_note;
			if (src != this)
			{
				SetDrawingBytes(src.GetDrawingBytes());
			}
		}

		/// id, indent, checked, expanded, text, note, drawing (base64), tab separated.
		internal string ToRow()
		{
			return m_id + "\t" + m_indent + "\t" + (m_checked ? "1" : "0") + "\t" + (m_expanded ? "1" : "0") + "\t"
				+ SDOutlineDB.Escape(m_text) + "\t" + SDOutlineDB.Escape(m_note) + "\t" + Convert.ToBase64String(GetDrawingBytes());
		}

		/// Throws FormatException if the row is damaged.
		internal void FromRow(string row)
		{
			string[] f = SDOutlineDB.Fields(row, 7);
			byte[] dib = Convert.FromBase64String(f[6]);
			if (dib.Length != 0 && dib.Length < 40)
			{
				throw new FormatException("drawing");
			}
			m_id = uint.Parse(f[0], CultureInfo.InvariantCulture);
			m_indent = uint.Parse(f[1], CultureInfo.InvariantCulture);
			m_checked = SDOutlineDB.ParseFlag(f[2]);
			m_expanded = SDOutlineDB.ParseFlag(f[3]);
			m_text = SDOutlineDB.Unescape(f[4]);
			m_note = SDOutlineDB.Unescape(f[5]);
			SetDrawingBytes(dib);
		}

		#endregion
	}
}
