using UnityEngine;
using System.Collections.Generic;

namespace LocalizationPC
{
    /// <summary>
    /// Содержит список всех языков в проекте. Без этого класса нельзя будет получить пути для локализаций в остальных классах
    /// </summary>
	public static class LocalizationCount 
	{		
		private static List<string> localizationsGUINames = new List<string>();
		public static List<string> LocalizationsGUINames
		{
			get
			{
				if(localizationsGUINames.Count == 0)
				{				
					localizationsGUINames = AndroidFolderStructure.LocalizationsGUINamesFILLD_BY_HANDS;
				}
				
				return localizationsGUINames;
			}
		}
		
		private static List<string> localizationsNames = new List<string>();
		public static List<string> LocalizationsNames
		{
			get
			{
				if(localizationsNames.Count == 0)
				{										
					localizationsNames = AndroidFolderStructure.LocalizationsNamesFILLD_BY_HANDS;
				}
				
				return localizationsNames;
			}
		}
	}
}
