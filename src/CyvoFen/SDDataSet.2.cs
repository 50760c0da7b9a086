using System.Data;

namespace CyvoFen
{
    /// <summary>
    /// Holds two tables of the same SDOutlineDT type, one for outlines and one for templates, both
    /// tied to this data set.
    /// </summary>
    public class SDDataSet : DataSet
    {
        private SDOutlineDT m_ObjOutlineDT;
        private SDOutlineDT m_ObjTemplateDT;

        public SDDataSet ()
        {
            m_ObjOutlineDT = new SDOutlineDT(this);
            m_ObjTemplateDT = new SDOutlineDT(this);
        }

        public SDOutlineDT GetSDOutlineDT ()
        {
            return m_ObjOutlineDT;
        }

        public SDOutlineDT GetSDTemplateDT ()
        {
            return m_ObjTemplateDT;
            
        }
    }
}
