/// <summary>
/// Two SPEAK entries; GetByKey looks enum values up by member name.
/// </summary>
public enum LE_Audio_Dilogs_CHAPTER_1_1
{
	SPEAK_1 = 0,
	SPEAK_2 = 1,
}
