using System.Windows.Forms;

namespace TelvaRo
{
	/// <summary>
	/// The settings tab control. It fills its form; its SDTabPage tabs are addressed by position.
	/// </summary>
	public class SDTabCtrl : TabControl
	{
		public SDTabCtrl()
		{
			this.Dock = DockStyle.Fill;
		}
	}
}
