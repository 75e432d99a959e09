/*
 * Fills one mailbox row from a MailData and forwards its get and send buttons to the menu_message
 * singleton. Both buttons first store the mail's FID as the selected user and set Globle.Mail_Is,
 * true for get and false for send. They then act only while menu_message is in INIT.
 * Set_MessageItem sets the caption, the sender name and the item icon and count.
 */
using System;
using System.Collections;
using UnityEngine;

public class item_message : MonoBehaviour
{
	public UITexture	m_uitexture;
	public UILabel		m_nickname;	
	public UILabel		m_subtext;
	public UILabel		m_itemvalue;
	public UISprite		m_itemimg;
	public UIButton		m_sendbtn;
	public UIButton		m_getbtn;
	public MailData		m_data;
	
	private void Set_ActiveBtn(bool _isActive)
	{
		m_sendbtn.gameObject.SetActive(_isActive);
	}
	
	public void Get_ItemBtn()
	{
		Data_NetWork.Instance.selectedUserId = m_data.FID;
		Globle.Mail_Is = true;
		if (menu_message.Instance.Get_State() == MESSAGE_STATE.INIT)
		{
			menu_message.Instance.Get_Message(this);
			// Once a get has been handed over, this row's send button is disabled.
			Set_SendBtn(false);
		}
	}
	
	private void Send_ItemBtn()
	{
		Data_NetWork.Instance.selectedUserId = m_data.FID;
		Globle.Mail_Is = false;
		
		if (menu_message.Instance.Get_State() == MESSAGE_STATE.INIT)
		{
			menu_message.Instance.Send_Message(this);
		}
	}
	
	public void Set_SendBtn(bool _isEnable)
	{
		m_sendbtn.isEnabled = _isEnable;
	}

	public void Set_GetBtn(bool _isEnable)
	{
		m_getbtn.isEnabled = _isEnable;
	}
	
	public void Set_MessageItem(MailData _data)
	{
		m_data = _data;
		
		bool isFriend = false;
		RankFriendInfo friend = null;
		
		// When the login data's PNABLE is false, the send button is hidden entirely, not just
		// disabled.
		if (!Data_NetWork.Instance.logindata.PNABLE)
		{
			Set_ActiveBtn(false);
		}
		
		// An empty TXT marks a plain item mail: the caption is built from TEXT_011 with the item
		// name and the count.
		if (_data.TXT == string.Empty)
		{
			m_subtext.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_011", 0), Util_Game.Get_ItemName(_data.ITID), _data.CNT);
		}
		else
		{
			m_subtext.text = _data.TXT;
		}
		
		
		if (isFriend)
		{
			m_nickname.text = Util_Game.Get_NickName(friend.NickName);
						
			StartCoroutine(load_Image(m_uitexture, friend.SmallImgurl));
			
			if (!Data_NetWork.Instance.logindata.PNABLE && friend.Push)
			{
				Set_SendBtn(false);
			}
		}
		else
		{
			if (_data.FID == "0")
			{
				m_nickname.text = Text_Game.Get_text(TestType.Common, "TEXT_012");
			}
			else
			{
				// TXT is read as name#text after trimming quotes. "name#note" gives nickname name
				// and caption note. An empty TXT gives an empty nickname and keeps the TEXT_011
				// caption.
				string[] _txt = _data.TXT.Trim(new char[]{'\"'}).Split('#');			
				m_nickname.text = _txt[0];
				if (_txt.Length > 1)
				{
					m_subtext.text = _txt[1];
				}
			}
			
			Set_SendBtn(false);
			m_uitexture.mainTexture = Util_Game.Get_NormalImg();
		}

		m_itemimg.spriteName = Util_Game.Get_ItemSpriteName(_data.ITID);
		m_itemvalue.text = string.Format("{0}", _data.CNT);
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
			_obj.mainTexture = www.texture;
			
			www.Dispose();
			www = null;
			yield return null;
		}
	}
	
}
