// Compile placeholder (owner: Editor). Deleted when the real classes land.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace SDUtilities { public class utilities { public enum Undo { DELETE = 0, ADD = 1, ENTER = -1 } } }
namespace TelvaRo
{
    public enum MODE_Enum { MODE_MYOUTLINES = 0, MODE_NEWOUTLINE = 1, MODE_TEMPLATES = 2 }
    public class SDUCTextBox : TextBox
    {
        public delegate void TextBoxEventHandler();
        public static event TextBoxEventHandler ScrollText;
        public static bool bFirst;
        public int CaretLine, LineCount, PreviousLineCount;
        public int[] CharacterWidth = new int[256];
        public float CurrentWidth, MaxWidth, PreviousWidth, TextHeight = 14, TotalLineSpacing;
        public bool ResizeControls;
        public void SetFirstSelection() { }
        public void SetLastSelectionForKeyup() { }
        public void SetSelection() { }
        public void SetSelectionForKeyup() { }
        static void Touch() { ScrollText?.Invoke(); }
    }
    public class SDLineNrScheme
    {
        public SDLineNrScheme(NumberingSelectionType t) { }
        public char getDivider() { return '.'; }
        public byte getLevelSelection(int level) { return 0; }
        public string getLineNr(int level, int[] lineNrs, int count) { return ""; }
        public void loadScheme(NumberingSelectionType t, byte[] numbering) { }
        public void setDivider(char c) { }
        public void setScheme(byte[] numbering) { }
    }
    public class SDOutlineOptionForm : SDBaseForm
    {
        public delegate void CancelFrmDelegate(string junk);
        public delegate void EditCategoryDelegate(string text, byte nrScheme, bool isPrivate);
        public delegate void NumberingDelegate(string text, byte nrScheme, bool isPrivate, char div);
        public static event CancelFrmDelegate CancelFormEvent;
        public static event EditCategoryDelegate EditCategoryEvent;
        public static event NumberingDelegate OptionsDoneMenuEvent;
        public static bool bRoman;
        public char m_div = '.';
        public byte[] m_nm = new byte[10];
        public SDOutlineOptionForm(List<string> categories, string category, bool isPrivate) { }
        public void SetNumbering() { }
        public void UpdateCategoryCombo(List<string> categories) { }
        void Touch() { CancelFormEvent?.Invoke(""); EditCategoryEvent?.Invoke("", 0, false); OptionsDoneMenuEvent?.Invoke("", 0, false, '.'); }
    }
}
