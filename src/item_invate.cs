/*
 * Fills one row of the invite list from a RankFriendInfo and forwards its send button to the
 * menu_invate singleton. Start sets the button caption and the texture depth. Set_MessageItem
 * enables the button unless Push is set. It then loads the avatar from the SmallImgurl disk cache
 * or from the network, saving a PNG after a successful download.
 */
using System.Collections;
using UnityEngine;

public class item_invate : MonoBehaviour
{
	public UITexture		m_uitexture;
	public UILabel			m_nickname;	
	public UILabel			m_subtext;
	public UIButton			m_sendbtn;
	public RankFriendInfo	m_data;
	
	private void Start()
	{
		m_sendbtn.GetComponentInChildren<UILabel>().text = Text_Game.Get_text(TestType.Common, "TEXT_INVATE", 0); 
		
		m_uitexture.depth = 40;
	}
	
	public void Send_ItemBtn()
	{
		// Taps are passed on only while menu_invate is in INIT, so a tap during a send already in
		// progress is ignored.
		if (menu_invate.Instance.Get_State() == INVATE_STATE.INIT)
		{
			menu_invate.Instance.Send_Message(this);
		}
	}
	
	public void Set_SendBtn(bool _isEnable)
	{
		m_sendbtn.isEnabled = _isEnable;
	}
	
	public void Set_MessageItem(RankFriendInfo _data)
	{
		m_data = _data;
		if (_data.Push)
		{
			Set_SendBtn(false);
		}
		else
		{
			Set_SendBtn(true);
		}
		m_nickname.text = Util_Game.Get_NickName(_data.NickName);
		
		m_subtext.text = Text_Game.Get_text(TestType.Common, "TEXT_002", 0);

		// The cache file name is the hash of SmallImgurl, so a URL fetched once is read from disk
		// on later calls.
		if (!System.IO.File.Exists(Globle.WriteablePath + "/ImageCache_" + _data.SmallImgurl.GetHashCode()))
		{
			StartCoroutine(load_Image(m_uitexture, string.Format("{0}", _data.SmallImgurl)));
		}
		else
		{
			StartCoroutine(load_local_Image(m_uitexture, string.Format("{0}", _data.SmallImgurl)));
		}
	}
	
	private IEnumerator load_Image(UITexture _obj, string _img_url)
	{
		WWW www = new WWW(_img_url);
		float elapsedTime = 0.0f;
		
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			// On timeout or error, the fallback image from Util_Game.Get_NormalImg replaces the
			// avatar.
			if( elapsedTime >= 5.0f )
				break;
			
			yield return null;
		}
		
		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			_obj.mainTexture = Util_Game.Get_NormalImg();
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
