namespace TelvaRo
{
	/// <summary>
	/// Privacy choice passed on by the security dialogs: the combo text, "Show Records", "Hide
	/// Records" or "Mask Records".
	/// </summary>
	public class SecurityCustom
	{
		private string privacy;

		public SecurityCustom(string secprivacy)
		{
			privacy = secprivacy;
		}

		public string SecPrivacy
		{
			get { return privacy; }
		}
	}
}
