using System.Windows.Forms;

namespace CyvoFen
{
	/// <summary>
	/// These values match TelvaRo.NumberingLevelType, which is numbered implicitly in the same
	/// order.
	/// </summary>
	internal enum NumberingLevelType : int
	{
		numberLevelNone = 0,
		numberLevelLegal = 1,
		numberLevelAlphaLower = 2,
		numberLevelAlphaUpper = 3,
		numberLevelNumeric = 4,
		numberLevelRomanLower = 5,
		numberLevelRomanUpper = 6
	}

	#region Enums

	internal enum EMousePosition : int
	{
		eUp = 0,
		eIn = 1,
		eDown = 2,
		eUnknown = 3
	}

	#endregion

    #region Delegates

    public delegate void MessageEventHandler(object sender, MessageEventArgs e);
    #endregion
}
