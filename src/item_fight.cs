/*
 * Fills one row of a fight list from a FIGHT_DATA record and loads its avatar, using the same disk
 * cache keyed by the hash of the image URL text. Labels get the nickname, the points and a
 * finished or unfinished marker taken from ISOVER. The reward icon and count come from rewardType
 * and rewardnum. load_Image downloads with a time limit and saves a PNG copy, and load_local_Image
 * reads that copy back through a file URL.
 */
using System.Collections;
using UnityEngine;

public class item_fight : MonoBehaviour
{
	public UITexture	m_uitexture;
	public UILabel		m_nickname;
	public UILabel		m_point;
	public UILabel		m_result;
	public UILabel		m_rewardnum;
	public UISprite		m_rewardType;
	public FIGHT_DATA	m_data;
	
	public void Set_MessageItem(FIGHT_DATA _data)
	{
		m_data = _data;
		m_nickname.text = _data.NICKNAME;
		m_point.text = _data.POINT.ToString();
		if (_data.ISOVER)
		{
			m_result.text = "已结束";
		}
		else
		{
			m_result.text = "未结束";
		}
		// Only a rewardType of exactly 100 selects the ball sprite; every other value, including
		// 0, shows the coin sprite.
		if(_data.rewardType == 100)
		{
			m_rewardType.spriteName = "fight_reward_ball";
		}
		else
		{
			m_rewardType.spriteName = "fight_reward_coin";
		}
		m_rewardnum.text = _data.rewardnum.ToString();
				
		if (_data.IMG != null)
		{
			if (!System.IO.File.Exists(Globle.WriteablePath + "/ImageCache_" + _data.IMG.GetHashCode()))
			{
				StartCoroutine(load_Image(m_uitexture, string.Format("{0}", _data.IMG)));
			}
			else
			{
				StartCoroutine(load_local_Image(m_uitexture, string.Format("{0}", _data.IMG)));
			}
		}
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
			_obj.mainTexture = Util_Game.Get_NormalImg();
			www.Dispose();
			yield break;
		}
		else
		{
			Texture2D _Texture = www.texture;
			_Texture.Compress (true);
			_obj.mainTexture = _Texture;
			
			byte[] pngData = www.texture.EncodeToPNG();
			System.IO.File.WriteAllBytes(Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode(), pngData);
			
			www.Dispose();
			www = null;
			yield return null;
		}
	}
	
	private IEnumerator load_local_Image(UITexture _obj, string _img_url)
	{
		string filePath = "file:///" + Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode();
		WWW www = new WWW(filePath);
		yield return www;
		_obj.mainTexture = www.texture;
		
		www.Dispose();
		www = null;
		yield return null;
	}
}
