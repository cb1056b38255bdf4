using System.Collections.Generic;

namespace LocalizationPC
{
	/// <summary>
	/// Language folders under "Additional data/Localization/" and the names shown on their buttons,
	/// filled by hand in the same order.
	/// </summary>
	public static class AndroidFolderStructure
	{
		public static List<string> LocalizationsNamesFILLD_BY_HANDS = new List<string>() { "English", "Русский" };
		public static List<string> LocalizationsGUINamesFILLD_BY_HANDS = new List<string>() { "English", "Русский" };
	}
}
