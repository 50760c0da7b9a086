namespace SDUtilities
{
	public class utilities
	{
		/// <summary>
		/// Undo actions as SDEditForm.UndoMenuItem_Click reads them: 0 puts the deleted character
		/// back, 1 removes the added one, -1 does nothing.
		/// </summary>
		public enum Undo : int
		{
			DELETE = 0,
			ADD = 1,
			ENTER = -1
		}
	}
}
