using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CyvoFen
{
	/// <summary>
	/// The category file (Categories.dat), UTF-8 text: a header line "SDCATEGORIES 1", then one
	/// name per line, at most 16 (the edit form has 16 category menu items). Open modes: 1 read,
	/// 2 create, 3 write an existing file (which can also be read). The names live in memory;
	/// ReadRows and WriteRows move them from and to the open file, Close writes it in modes 2 and 3.
	/// </summary>
	public class SDCategoryDB
	{
		private const string FILE_ID = "SDCATEGORIES 1";
		private const int MAX_CATEGORIES = 16;

		private List<string> m_names = new List<string>();
		private List<string> m_fileRows = new List<string>();
		private bool m_fileHeader;
		private string m_path;                   /// Open file, or null.
		private bool m_writable;

		public SDCategoryDB()
		{
		}

		/// Returns false, without throwing, on a missing file (modes 1, 3) or a bad header.
		public bool OpenCategoryFile(string path, int mode)
		{
			try
			{
				m_path = null;
				m_fileRows = new List<string>();
				m_fileHeader = false;
				if (mode == 2)
				{
					File.WriteAllText(path, "");
				}
				else
				{
					string[] lines = File.ReadAllText(path, Encoding.UTF8).Split('\n');
					if (lines[0] != FILE_ID)
					{
						return false;
					}
					m_fileHeader = true;
					for (int i = 1; i < lines.Length; i++)
					{
						if (lines[i].Length != 0)
						{
							m_fileRows.Add(lines[i]);
						}
					}
				}
				m_writable = mode != 1;
				m_path = path;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void InitNewDatabase()
		{
			m_names.Clear();
		}

		public void WriteAllCategoryHeaders()
		{
			m_fileHeader = true;
		}

		public void WriteRows()
		{
			m_fileRows = new List<string>(m_names);
		}

		public void ReadRows()
		{
			m_names = new List<string>(m_fileRows);
		}

		public void Close()
		{
			if (m_path != null && m_writable)
			{
				StringBuilder sb = new StringBuilder();
				if (m_fileHeader)
				{
					sb.Append(FILE_ID).Append('\n');
				}
				foreach (string name in m_fileRows)
				{
					sb.Append(name).Append('\n');
				}
				File.WriteAllText(m_path, sb.ToString(), new UTF8Encoding(false));
			}
			m_path = null;
		}

		public void DeleteCategoryDB()
		{
			m_path = null;
			m_names.Clear();
			m_fileRows.Clear();
		}

		public int GetSize()
		{
			return m_names.Count;
		}

		public void GetIterCategoryName(out string name, int i)
		{
			name = (i >= 0 && i < m_names.Count) ? m_names[i] : "";
		}

		public bool isFull()
		{
			return m_names.Count >= MAX_CATEGORIES;
		}

		/// Non-zero (position + 1) on success; IntPtr.Zero if the list is full or the name is empty
		/// or holds a line break. The second argument is unused.
		public IntPtr AddNewCategory(string name, IntPtr hwnd)
		{
			if (isFull() || string.IsNullOrEmpty(name) || name.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
			{
				return IntPtr.Zero;
			}
			m_names.Add(name);
			return new IntPtr(m_names.Count);
		}

		/// Position + 1 of the name, or IntPtr.Zero if it is not in the list.
		public IntPtr FindCategorybyName(string name)
		{
			return new IntPtr(m_names.IndexOf(name) + 1);
		}

		public void DeleteCategorybyName(string name)
		{
			m_names.Remove(name);
		}

		public void RenameCategory(string oldName, string newName, int flags)
		{
			int i = m_names.IndexOf(oldName);
			if (i >= 0)
			{
				m_names[i] = newName;
			}
		}
	}
}
