/*
 * Bundles one appearance, one preference and one security value, set once by the constructor and
 * exposed through read-only properties, so a receiver gets all three in a single object. Null
 * arguments are stored as given.
 */
namespace TelvaRo
{
	/// <summary>
	/// Values passed with SDSettingsForm.SettingsDoneEvent, one part for each tab.
	/// </summary>
	public class SettingsParameters
	{
		private Appcustom appearance;
		private Preferencecustom preference;
		private SecurityCustom security;

		public SettingsParameters(Appcustom app, Preferencecustom pref, SecurityCustom secu)
		{
			appearance = app;
			preference = pref;
			security = secu;
		}

		public Appcustom Appearance
		{
			get { return appearance; }
		}

		public Preferencecustom Preference
		{
			get { return preference; }
		}

		public SecurityCustom Security
		{
			get { return security; }
		}
	}
}
