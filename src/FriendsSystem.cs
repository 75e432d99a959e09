/*
 * Keeps a single FriendsSystem object alive across scenes and fills the shared invite-friend list
 * on Data_NetWork.Instance from a server JSON reply. Instance returns the component already in the
 * scene, or creates one on a new GameObject. SetFriendsFromJSON clears the list before refilling
 * it, so each call replaces the list rather than adding to it.
 */
using UnityEngine;

/// <summary>
/// 自定义魔塔好友系统
/// </summary>
public class FriendsSystem : MonoBehaviour
{
    private static FriendsSystem _instance;
	public static FriendsSystem Instance
	{
		get
		{
			// The scene search runs only while _instance is null, so later reads return the cached
			// component.
			if (_instance == null) {
				_instance =  FindObjectOfType(typeof(FriendsSystem)) as FriendsSystem;
				if (_instance == null) {					
					_instance = new GameObject("KakaoFriends").AddComponent<FriendsSystem>();
				}
			}
			return _instance;
		}
	}

    void Awake()
    {
        DontDestroyOnLoad(this);
    }



    public void clearFriends()
    {
        if (Data_NetWork.Instance.InviteFriends != null)
        {
            Data_NetWork.Instance.InviteFriends.Clear();
        }
    }

    public void SetFriendsFromJSON(SimpleJSON.JSONNode root)
    {
        clearFriends();
        SimpleJSON.JSONNode helpJson = root["friends_info"];
        int count = helpJson.Count;
        // The count is stored before null entries are skipped, so InviteFriendsNum can be larger
        // than the number of entries added.
        Data_NetWork.Instance.InviteFriendsNum = count;
        for (int i = 0; i < count; i++)
        {
            SimpleJSON.JSONNode json = helpJson[i];
            if (json == null)
            {
                continue;
            }
            RankFriendInfo mInfo = new RankFriendInfo();
            mInfo.NickName = json["nickname"].Value;
            mInfo.ID = json["userid"].Value;
            // Only the part before the first comma is kept; a value with no comma is kept whole as
            // element 0.
            string[] imgurlArr = json["profile_image_url"].Value.Split(',');

                mInfo.SmallImgurl = imgurlArr[0];
            mInfo.Push = json["message_blocked"].AsBool;   
            Data_NetWork.Instance.InviteFriends.Add(mInfo);   
        }
    }   
}
