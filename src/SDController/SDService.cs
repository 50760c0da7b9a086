namespace SDController
{
    /// <summary>
    /// Manages Notes Service
    /// </summary>
    public abstract class SDService
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDService(SDMainController m_ObjController)
        {
        }

        /// <summary>
        /// Virtual Initialize function for services
        /// </summary>
        public virtual void Initialize()
        { 
            
        }
       
    }
}
