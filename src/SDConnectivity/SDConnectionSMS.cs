/*
 * Forwards an MMS composition request with an attachment to the controller's utility model and
 * returns that call's integer result.
 */
using System.IO.Ports;
using SDController;

namespace SDConnectivity
{
	public class SDConnectionSMS
	{
		SDMainController m_Controller;

		public SDConnectionSMS(SDMainController m_ObjController)
		{
			m_Controller=m_ObjController;
		}

		public int DisplayMMSForm(string Attachment)
		{
			return m_Controller.GetDataModel().GetUtilModel().MMSCompose(Attachment);
		}
	}

}
