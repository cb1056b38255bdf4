/// <summary>
/// Fifteen keys, 0 to 14; GetByKey matches each member name against XML tag names.
/// </summary>
public enum LE_XML_info
{
	FOUND_ERROR = 0,
	GET_MORE = 1,
	PLAY = 2,
	WANT_PHOTO = 3,
	SOCIAL_NETWORKS = 4,
	FACEBOOK = 5,
	VKONTAKTE = 6,
	BLOG = 7,
	BLOG_LINK = 8,
	YOUTUBE_CHANNEL = 9,
	YOUTUBE_CHANNEL_LINK = 10,
	SITE = 11,
	HELP_MAKE_BETTER = 12,
	HAVE_IDEA = 13,
	THANK_YOU = 14,
}
