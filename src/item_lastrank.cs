/*
 * Fills one row of the previous ranking from a RankFriendInfo: rank, score, level, name, character
 * and pet sprites. A background colour marks the player's own row. The avatar is downloaded on
 * every call, with a five-second limit and no disk cache.
 */
using System.Collections;
using UnityEngine;

public class item_lastrank : MonoBehaviour
{
	public UISprite			m_backimg;
	public UITexture		m_uitexture;
	public UILabel			m_nickname;	
	public UILabel			m_ranktext;
	public UILabel			m_leveltext;
	public UILabel			m_scorevalue;
	public UISprite			m_chrimg;
	public UISprite			m_petimg;		
	public RankFriendInfo	m_data;
	
	public void Set_RankItem(RankFriendInfo _data)
	{
		m_data = _data;
		// A score of 0 or less hides the rank. Score 0 shows rank "-" and score "0", while Score
		// 120 with Rank 3 shows "3" and "120".
		if (_data.Score > 0)
		{
			m_ranktext.text = string.Format("{0}", _data.Rank);
			m_scorevalue.text = string.Format("{0}", _data.Score);
		}
		else
		{
			m_ranktext.text = string.Format("-");
			m_scorevalue.text = string.Format("{0}", _data.Score);
		}
		m_leveltext.text = string.Format("{0}", _data.CLV);
		m_nickname.text = Util_Game.Get_NickName(_data.NickName);
		m_chrimg.spriteName = Util_Game.Get_ItemSpriteName(_data.Chid);
		m_petimg.spriteName = Util_Game.Get_ItemSpriteName(_data.pid);
		if (_data.ID == Util_Setting.Get_UserId())
		{
			m_backimg.color = Util.Get_Color(184f, 49f, 186f);
		}
		else
		{
			m_backimg.color = Util.Get_Color(166f, 231f, 220f);
		}
		
		StartCoroutine(load_Image(m_uitexture, _data.SmallImgurl));
	}

	private IEnumerator load_Image(UITexture _obj, string _img_url)
	{
		WWW www = new WWW(_img_url);
		float elapsedTime = 0.0f;
		
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			if( elapsedTime >= 5.0f )
				break;
			
			yield return null;
		}
		
		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			// Failure or timeout falls back to the default image.
			_obj.mainTexture = Util_Game.Get_NormalImg();
			yield break;
		}
		else
		{
			_obj.mainTexture = www.texture;
			
			www.Dispose();
			www = null;
			yield return null;
		}
	}

}
