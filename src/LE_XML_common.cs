/// <summary>
/// Seven keys, 0 to 6; GetByKey finds text by member name.
/// </summary>
public enum LE_XML_common
{
	PRESS_E_TO_ACTIVATE_CAR = 0,
	GET_ITEM = 1,
	BACK_TO_LANG_SELECT = 2,
	BACK = 3,
	FOUND_ERROR = 4,
	GET_MORE = 5,
	PLAY = 6,
}
