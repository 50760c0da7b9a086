/*
 * Holds the controller it is given and creates one outline model and one utility model in its
 * constructor. The two getters return those same instances on every call.
 */
using SDController;

namespace CyvoFen 
{
	/// <summary>
	/// SDDataModel - implementation of main data model
	/// </summary>
	public class SDDataModel
	{
		private SDOutlineModel	m_ObjOutlineModel;
		private SDUtilityModel	m_UtilModel;
		private SDMainController m_Controller;
		
		/// <summary>
		/// constructor
		/// </summary>
		public SDDataModel(SDMainController m_ObjController)
		{
			m_Controller = m_ObjController;
			CreateOutlineModel();
			CreateUtilModel();
		}

		/// <summary>
		/// Always returns true, and the constructor ignores the result of both create methods.
		/// </summary>
		private bool CreateUtilModel()
		{
			m_UtilModel = new SDUtilityModel();
			return true;
		}
		
		private bool CreateOutlineModel()
		{
			m_ObjOutlineModel = new SDOutlineModel();
			return true;
		}

		public SDOutlineModel GetOutlineModel()
		{
			return (m_ObjOutlineModel);
		}

		// Return the Utility Model
		public SDUtilityModel GetUtilModel()
		{
			return (m_UtilModel);
		}
	}
}
