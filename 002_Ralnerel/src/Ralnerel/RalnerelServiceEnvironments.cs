using UnityEngine;

namespace Ralnerel
{
	/// <summary>
	/// Settings of the service the app runs in. language is the two-letter code of the device language
	/// the app is localized for ("ko" or "en"); it picks the promotion images and the localized strings.
	/// </summary>
	public class RalnerelServiceEnvironments
	{
		public string language;

		public RalnerelServiceEnvironments()
		{
			language = Application.systemLanguage == SystemLanguage.Korean ? "ko" : "en";
		}
	}
}
