/*
 * Builds relative folder paths for extra data and its localization subfolder. Each path is
 * computed on the first read of its property and then cached in a static field. Reading
 * LocalizationFolderPath also fills the parent path's cache, because it is built from
 * AdditionalDataFolderPath.
 */
using UnityEngine;
namespace LocalizationPC
{
  public static  class AdditionalDataFolder
    {

        static string additionalDataFolderPath = null;
        const string ADDITIONAL_DATA_FOLDER_NAME = "Additional data";
        const string LOCALIZATION_FOLDER_NAME = "Localization";
       public static string AdditionalDataFolderPath
        {
            get
            {
                if (additionalDataFolderPath == null)
                {
                    additionalDataFolderPath = ADDITIONAL_DATA_FOLDER_NAME + "/" ;
                }
                return additionalDataFolderPath;
            }
        }
        static string localizationFolderPath;
        public static string LocalizationFolderPath
        {
            get
            {
                if (localizationFolderPath == null)
                {
                    // Gives "Additional data/Localization/"; the trailing slash lets callers
                    // append a file name directly.
                    localizationFolderPath = AdditionalDataFolderPath + LOCALIZATION_FOLDER_NAME + "/";

                }
                return localizationFolderPath;
            }
        }

        public static string GAME_NAME = "You find him, I will fix him";
    }
}
