/*
 * Shows one person's nickname and avatar, keeping the loaded texture on the RankFriendInfo itself,
 * so a later call with the same record skips all I/O. When no texture is stored, the avatar is
 * read from a file under persistentDataPath/ImageCache/ named by the URL hash. Failing that, it is
 * downloaded, saved there as PNG and stored back on m_data.
 */
using System.Collections;
using UnityEngine;

public class item_person : MonoBehaviour
{
	public UITexture m_uitexture;
	public UILabel m_nickname;
	public RankFriendInfo m_data;
	
	/// <summary>
	/// File.WriteAllBytes does not create folders, so this ImageCache directory must already exist
	/// for the save to succeed.
	/// </summary>
	string path = Application.persistentDataPath + "/ImageCache/"; 
	
	public void Set_RankItem(RankFriendInfo _data)
	{
		m_data = _data;

		m_nickname.text = Util_Game.Get_NickName(_data.NickName);
		
		if (_data.texture == null)
		{
			if (!System.IO.File.Exists(path + _data.SmallImgurl.GetHashCode()))
			{
				StartCoroutine(load_Image(m_uitexture, _data.texture, _data.SmallImgurl));
			}
			else
			{
				StartCoroutine(load_local_Image(m_uitexture, _data.texture, _data.SmallImgurl));
			}
		}
		else
		{
			m_uitexture.mainTexture = _data.texture;
		}
	}
	
	private IEnumerator load_Image(UITexture _obj, Texture _texture, string _img_url)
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
		
		// After the five-second limit or an error, the default image is shown and m_data.texture
		// is not set, so the next call tries the download again.
		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			_obj.mainTexture = Util_Game.Get_NormalImg();
			_texture = null;
			www.Dispose();
			yield break;
		}
		else
		{
			_obj.mainTexture = www.texture;
			m_data.texture = www.texture;
			
			byte[] pngData = www.texture.EncodeToPNG();
			System.IO.File.WriteAllBytes(path + _img_url.GetHashCode(), pngData);
			
			www.Dispose();
			www = null;
			yield return null;
		}
	}
	
	private IEnumerator load_local_Image(UITexture _obj, Texture _texture, string _img_url)
	{
		string filePath = "file:///" + path + _img_url.GetHashCode();
		WWW www = new WWW(filePath);
		yield return www;
		_obj.mainTexture = www.texture;
		m_data.texture = www.texture;
		
		www.Dispose();
		www = null;
		yield return null;
	}
}
