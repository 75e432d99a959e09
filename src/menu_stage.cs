/*
 * Drives one world-map stage button: its number, stars, clear mark, enabled state and gate sprite,
 * plus a friend picture. The picture is downloaded and saved to a local cache file, then read from
 * that file on later loads. A click plays a sound and forwards the stored index to the
 * 30_world_map object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class menu_stage : MonoBehaviour {
	int m_index;
	public UIButton m_stage_btn;
	public UISprite m_stage_btn_img;
	public UILabel m_stage_btn_text;
	public UITexture m_stage_pic;
	public UISprite	m_stage_sprite;
	public UISprite m_stage_clear;
	public UISprite[] m_stage_star;

	public void Set_StageName(int _index) {
		m_index = _index;
		// m_index is zero-based, so index 0 shows as 1.
		m_stage_btn_text.text = string.Format("{0}",m_index+1);
	}
	
	public void Set_StageStar(int star_count) {
		// Three star slots are assumed; for star_count 2, stars 0 and 1 show and star 2 is hidden,
		// and any nonzero count marks the stage cleared.
		for(int i=0; i<3; i++) {
			if(i < star_count) m_stage_star[i].alpha = 1;
			else m_stage_star[i].alpha = 0;
		}
		
		if(star_count == 0) {
			Set_Clear(false);
		} else  {
			Set_Clear(true);
		}
	}
	
	public bool Get_Stage() {
		return m_stage_btn.isEnabled;
	}
	
	public void Set_Stage(bool _active) {
		m_stage_btn.isEnabled = _active;
		// Indices 0 to 19 use the plain gate sprite, and 20 and above use the ice gate.
		if(m_index < 20) {
			m_stage_btn_img.spriteName = "worldmap_gate";
		} else {
			m_stage_btn_img.spriteName = "worldmap_ice_gate";
		}
	}

	public void Set_Picture(bool _active, string pic_url) {
		m_stage_pic.alpha = (_active)?1:0;
		m_stage_sprite.alpha = 0;
		
		if(_active) {
			// The literal text "null" marks a missing picture, which gets the bundled kb_icon
			// image.
			if(pic_url != "null") {
				LoadFriendTexture( m_stage_pic , pic_url );
			} else {
				m_stage_pic.mainTexture = (Texture2D)Resources.Load("img/kb_icon");
 			}
 		}
	}
	
	public void LoadFriendTexture(UITexture otherpic, string pic_url) {
		 // The cache file name is built from the URL's hash, the same name load_Image writes after
		 // a successful download.
		 if(!System.IO.File.Exists(Globle.WriteablePath + "/ImageCache_" + pic_url.GetHashCode())) {
			  StartCoroutine( load_Image( otherpic , pic_url ) );
		} else {
			StartCoroutine( load_local_Image( otherpic , pic_url ) );
		 }
	}
	
	IEnumerator load_Image(UITexture _obj, string _img_url) {
		WWW www = new WWW(_img_url);
		
		float elapsedTime = 0.0f;
		while(!www.isDone) {
			elapsedTime += Time.deltaTime;
			if(elapsedTime >= 5.0f)
				break;
			yield return null;
		}
		
		if(!www.isDone || !string.IsNullOrEmpty(www.error)) {
			print(www.error);
			_obj.mainTexture = (Texture2D)Resources.Load("img/kb_icon");
			yield break;
		} else {		
			_obj.mainTexture = www.texture;
			// A successful download is saved as a PNG, so the next load finds the cache file and
			// goes through load_local_Image.
			byte[] pngData = www.texture.EncodeToPNG();
		
			System.IO.File.WriteAllBytes(Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode(), pngData);
			
			www.Dispose(); 
			www = null;
			yield return null; 
		}
	}
		
	IEnumerator load_local_Image(UITexture _obj, string _img_url) {
		string filePath = "file:///" + Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode();
	
	 	WWW www = new WWW(filePath);
		yield return www;
		_obj.mainTexture = www.texture;
		
		www.Dispose(); 
		www = null; 
		yield return null; 
	}
	
	//world map start
	public Texture Get_PicTexture() {
		return m_stage_pic.mainTexture;
	}
	//world map end
	
	public void Set_Clear(bool _active) {
		m_stage_clear.alpha = (_active)?1:0;
	}
	
	public void Select_StageRank() {
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		//Stage Info
		GameObject.Find("30_world_map").SendMessage("Select_StageRank", m_index);
	}
}
