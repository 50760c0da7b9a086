/*
 * Holds up to three managers: an outline manager, a category manager, and a splash-board manager
 * that reuses the SDOutlineMan type. Each must be created through its Create method before its
 * Load, Save or Delete call, because those calls forward straight to the stored instance. The Get
 * methods return null until then.
 */
namespace CyvoFen
{
    public class SDOutlineModel
    {
        private SDOutlineMan m_OutlineMan;
        private SDCategoryMan m_CategoryMan;

        public SDOutlineModel()
        {
        }

        public void CreateOutlineMan()
        {
            m_OutlineMan = new SDOutlineMan();
        }

        public void DeleteOutlineMan()
        {
            // Deleting twice is harmless, because after the first call the field is null and the
            // check skips the manager's own cleanup.
            if (m_OutlineMan != null)
            {
                m_OutlineMan.DeleteOutlineMan();
                m_OutlineMan = null;
            }
        }

        public SDOutlineMan GetOutlineMan()
        {
            return m_OutlineMan;
        }

        public bool LoadOutlineFile(string FileName)
        {
            // Returns whatever the manager's loader reports, and needs CreateOutlineMan to have
            // run first.
            return m_OutlineMan.loadOutlineFile(FileName);
        }

        public void CreateCategoryMan()
        {
            m_CategoryMan = new SDCategoryMan();
        }
        public SDCategoryMan GetCategoryMan()
        {
            return m_CategoryMan;
        }

        public void LoadCategoryFile(string FileName)
        {
            m_CategoryMan.LoadCategoryFile(FileName);
        }
        public void SaveCategoryFile(string FileName)
        {
            m_CategoryMan.SaveCategoryFile(FileName);
        }

        public void CreateSplashBoardMan()
        {
            m_SplashBoardMan = new SDOutlineMan();
        }

        public void DeleteSplashBoardMan()
        {
            m_SplashBoardMan.DeleteOutlineMan();
            m_SplashBoardMan = null;
        }

        public SDOutlineMan GetSplashBoardMan()
        {
            return m_SplashBoardMan;
        }

        public void LoadSplashBoardFile(string FileName)
        {
            // Needs CreateSplashBoardMan to have run first, and the loader's result is dropped
            // here.
            m_SplashBoardMan.loadOutlineFile(FileName);
        }

        private SDOutlineMan m_SplashBoardMan;
        
    }
}
