/*
 * Defines a connection base type whose send and receive hooks are empty, and an ActiveSync subtype
 * that only forwards to them, so calling either moves no data. The constructors take the main
 * controller but keep no reference to it.
 */
using System.Net.Sockets;

using SDController;
using CyvoFen;

namespace SDConnectivity
{
    //base class of connection
    public class SDConnectivity
    {

        public SDConnectivity(SDMainController m_ObjController)
        {
        }

        //sending
        public virtual void SendData()
        {
        }

        //receiving
        public virtual void RecieveData()
        {
        }
    }

    public class SDConnectionActiveSync : SDConnectivity
    {
        public SDConnectionActiveSync(SDMainController m_ObjController)
            : base(m_ObjController)
        {
        }

        public override void RecieveData()
        {
            base.RecieveData();
        }

        public override void SendData()
        {
            base.SendData();
        }
    }
}
