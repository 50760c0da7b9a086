namespace CyvoFen{
	using SDController ;
	public class SDDataModel
	{
		SDOutlineModel m_ObjOutlineModel;
		SDUtilityModel m_UtilModel;
		SDMainController m_Controller;
		/// <summary>
		/// Builds both stores eagerly, so the getters return non-null only after construction
		/// completes; the controller argument is stored as given, even if null.
		/// </summary>
		public SDDataModel(SDMainController m_ObjController)
		{
			this.m_Controller=m_ObjController;
			this.CreateOutlineModel();
			this.CreateUtilModel();
		}
		/// <summary>
		/// Always returns true; callers ignore the result.
		/// </summary>
		private bool CreateUtilModel()
		{
			this.m_UtilModel=new SDUtilityModel();
			return true;
		}
		private bool CreateOutlineModel()
		{
			this.m_ObjOutlineModel=new SDOutlineModel();
			return true;
		}
		public SDOutlineModel GetOutlineModel()
		{
			return this.m_ObjOutlineModel;
		}
		public SDUtilityModel GetUtilModel()
		{
			return this.m_UtilModel;
		}
	}
}
