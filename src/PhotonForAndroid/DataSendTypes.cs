/*
 * Numbers four kinds of sent data, 0 through 3.
 */
using LocalizationPC;
using UnityEngine;
using BundleVersionAndroid;


namespace PhotonForAndroid
{
	public enum DataSendTypes
	{
		PLAYER_ANIMATION = 0,
		TREE_CUTTED = 1,
		PLAYER_POS_AND_EULER = 2,
		CHAT_STRING = 3,
	}
}
