using System.Windows.Forms;
using SDUserSetting;
using CyvoFen;

namespace CyvoFen
{
	#region Enums

	/// <summary>
	/// Pointer position relative to a region, with eUnknown as the fallback.
	/// </summary>
	enum EMousePosition
	{
		eUp = 0,
		eIn = 1,
		eDown = 2,
		eUnknown = 3
	};

	#endregion

	#region Delegates

	public delegate void MessageEventHandler(object sender, MessageEventArgs e);

	#endregion  
}
