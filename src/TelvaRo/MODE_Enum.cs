namespace TelvaRo
{
	/// <summary>
	/// The modes the list service opens the editor in (SDOutlineListService.DisplayEditForm).
	/// </summary>
	public enum MODE_Enum : int
	{
		MODE_MYOUTLINES = 0,
		MODE_NEWOUTLINE = 1,
		MODE_TEMPLATES = 2
	}
}
