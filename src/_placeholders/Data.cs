// Compile placeholder (owner: Data). Deleted when the real classes land.
using System;
namespace CyvoFen
{
    public class SDOUTLINEDB_MODE { public const uint SDOUTLINEDB_MODIFY = 2; }
    public class SDOutlineDB
    {
        public void AddDeletedId(uint id) { }
        public void AddtoRS(IntPtr rec) { }
        public IntPtr AppendRecordSet() { return IntPtr.Zero; }
        public void Close() { }
        public bool comparePrivateHeader(SDOutlineDB o) { return true; }
        public bool compareSharedHeader(SDOutlineDB o) { return true; }
        public void copyPrivateHeader(SDOutlineDB o) { }
        public IntPtr CopyRecord(IntPtr d, IntPtr s) { return IntPtr.Zero; }
        public void copySharedHeader(SDOutlineDB o) { }
        public IntPtr CreateDBRecord() { return IntPtr.Zero; }
        public void Delete(IntPtr r) { }
        public void DeleteDBRecord(IntPtr r) { }
        public void DeleteOutlineDB() { }
        public IntPtr DuplicateRecord(IntPtr r) { return IntPtr.Zero; }
        public void EmptyRS() { }
        public void GetCategoryName(out string s) { s = "Unfiled"; }
        public void getNumbering(byte[] nm) { }
        public uint getNumberingDivider() { return '.'; }
        public bool GetOutlineChanged() { return false; }
        public IntPtr GetOutlineFont() { return IntPtr.Zero; }
        public void GetOutlineTitle(out string s) { s = ""; }
        public bool GetPrivate() { return false; }
        public IntPtr GetRecord(int i) { return IntPtr.Zero; }
        public IntPtr GetRecordSet() { return IntPtr.Zero; }
        public uint GetShowCheckedItems() { return 0; }
        public int GetSize() { return 0; }
        public bool GetSynchronized() { return false; }
        public void InitNewDatabase() { }
        public bool IsDeletedRec(IntPtr r) { return false; }
        public bool Open(string path, uint mode) { return false; }
        public void ReadPrivateHeader() { }
        public void ReadRow(uint pos, IntPtr rec) { }
        public void ReadRows() { }
        public void ReadSharedHeader() { }
        public void SetCategoryName(string s) { }
        public void setNumbering(byte[] nm) { }
        public void setNumberingDivider(uint d) { }
        public void SetOutlineChanged(bool b) { }
        public void SetOutlineFont(string face, int size, int weight, byte so, byte ul, byte it) { }
        public void SetOutlineTitle(string s) { }
        public void SetPrivate(bool b) { }
        public void SetShowCheckedItems(uint v) { }
        public void SetSynchronized(bool b) { }
        public void WriteAllHeaders() { }
        public void WritePrivateHeader() { }
        public void WriteRows() { }
        public void WriteSharedHeader() { }
    }
    public class SDOutlineRecord
    {
        public IntPtr BaseObj;
        public void DeleteBitmap() { }
        public void DeleteNote() { }
        public void DeleteText() { }
        public bool GetChecked() { return false; }
        public IntPtr GetDrawing() { return IntPtr.Zero; }
        public void GetDrawingSize(out int cx, out int cy) { cx = cy = 0; }
        public bool GetExpanded() { return false; }
        public uint GetId() { return 0; }
        public uint GetIndent() { return 0; }
        public uint GetIndex() { return 0; }
        public void GetNote(out string s) { s = ""; }
        public uint GetPos() { return 0; }
        public void GetText(out string s) { s = ""; }
        public bool HasNote() { return false; }
        public bool IsChanged() { return false; }
        public bool IsFileRecord() { return false; }
        public void SetChecked(bool b) { }
        public void SetDrawing(IntPtr dib) { }
        public void SetExpanded(bool b) { }
        public void SetId(uint id) { }
        public void SetIndent(uint i) { }
        public void SetNew(bool b) { }
        public void SetNote(string s) { }
        public void SetSortChanged(bool b) { }
        public void SetText(string s) { }
        public void UpdateChangedFields(IntPtr o) { }
        public void updateRecordChanged() { }
    }
    public class SDCategoryDB
    {
        public IntPtr AddNewCategory(string name, IntPtr hwnd) { return IntPtr.Zero; }
        public void Close() { }
        public void DeleteCategorybyName(string name) { }
        public void DeleteCategoryDB() { }
        public IntPtr FindCategorybyName(string name) { return IntPtr.Zero; }
        public void GetIterCategoryName(out string name, int i) { name = ""; }
        public int GetSize() { return 0; }
        public void InitNewDatabase() { }
        public bool isFull() { return false; }
        public bool OpenCategoryFile(string path, int mode) { return false; }
        public void ReadRows() { }
        public void RenameCategory(string o, string n, int x) { }
        public void WriteAllCategoryHeaders() { }
        public void WriteRows() { }
    }
}
