/// <summary>
/// Single key, SPEEK_1; GetByKey matches tags by this exact spelling.
/// </summary>
public enum LE_XML_dialogs
{
	SPEEK_1 = 0,
}
