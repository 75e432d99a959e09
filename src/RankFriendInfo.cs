/*
 * Plain field bag for one ranking entry: ids, nickname, score, rank, avatar URLs and texture, push
 * and friend/request flags, and reward data.
 */
using UnityEngine;

public class RankFriendInfo
{
    public string ID;
    public string NickName;
    public long Score;
    public int Rank;
    public int cgn;
    public int Chid;
    public int CLV;
    public int pid;
    public int cpt;
    /// <summary>
    /// Only these flags and PNDT are set explicitly; the other fields take type defaults.
    /// </summary>
    public bool isShowPush = false;
    public bool Push;
    public string SmallImgurl;
    public string LargeImgurl;
    public UnityEngine.Texture2D texture;

    public int PNDT = 0;//프펜일때TG_ROUND_ALL_SCORE 라운드스코어일때TG_ROUND_RANK
    public bool ISFRI = false;
    public bool ISREQ = false;

    public int rewardType;
    public int rewardNum;
    public bool isOver;
}
