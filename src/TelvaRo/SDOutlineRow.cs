/*
 * Holds two display flags for an outline row: whether its check box is shown and whether its tree
 * box is shown. Both flags start as true when the row is constructed and change only through the
 * two setter methods.
 */
using System.Windows.Forms;

namespace TelvaRo
{
    public class SDOutlineRow
    {
        bool m_ShowCheckBox;
        bool m_ShowTreeBox;
        public SDOutlineRow()
        {
            m_ShowCheckBox = true;
            m_ShowTreeBox = true;
        }
        public void SetShowCheckBox(bool bShow)
        {
            m_ShowCheckBox = bShow;
        }
        public bool GetShowCheckBox()
        {
            return m_ShowCheckBox;
        }
        public void SetShowTreeBox(bool bShow)
        {
            m_ShowTreeBox = bShow;
        }
        public bool GetShowTreeBox()
        {
            return m_ShowTreeBox;
        }
    }
}
