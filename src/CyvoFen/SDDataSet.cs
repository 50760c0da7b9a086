/*
 * A DataSet holding two SDOutlineDT tables, each built with this set passed in. The getters return
 * those same two instances.
 */
using System.Data;

namespace CyvoFen
{
	public class SDDataSet:DataSet
	{
		SDOutlineDT    m_ObjOutlineDT;
		SDOutlineDT	   m_ObjTemplateDT;

		public SDDataSet()
		{
			m_ObjOutlineDT = new SDOutlineDT(this);		
			m_ObjTemplateDT = new SDOutlineDT(this);		
		}

		public SDOutlineDT GetSDOutlineDT()
		{
			return (m_ObjOutlineDT);
		}

		// to access the template Datatable
		public SDOutlineDT GetSDTemplateDT()
		{
			return (m_ObjTemplateDT);
		}
	}
}
