/*
 * Makes the main menu character blink: Set_ChrEye places the blink sprite for the character and
 * starts it hidden, and Update counts frames in MENU_MAIN, toggling the sprite when the count
 * passes a random limit.
 */
using UnityEngine;

public class menu_mainchreye : MonoBehaviour {

	public UISprite m_img_chr_eye;
	bool m_isActive;
	
	int m_chr_eye_count;
	int m_chr_eye_countMax;
	bool m_chr_eye_isActive;
	
	// Update is called once per frame
	void Update () {
		if(!m_isActive) return;
		if(BaseGame.game_state == GAME_STATE.MENU_MAIN) {
			if(m_chr_eye_count > m_chr_eye_countMax) {
				Set_Chr_Eye(!m_chr_eye_isActive);
			} else {
				m_chr_eye_count ++;
			}
		}
	}
	
	public void Set_ChrEye (int _index) {
		// Only indexes 0 to 4 have a position.
		Vector3[] pos = new Vector3[5]{
			new Vector3(-184,32,0),
			new Vector3(-160.8f,23.6f,0),
			new Vector3(-176,12,0),
			new Vector3(-150.5f,24,0),
			new Vector3(-160.9f,43.6f,0),
		};
		
		m_img_chr_eye.transform.localPosition = pos[_index];
		m_img_chr_eye.spriteName = string.Format("{0}_blink", Util_Game.Get_ItemSpriteName(600 + _index));
		m_img_chr_eye.MakePixelPerfect();
		
		m_chr_eye_count = 0;
		m_isActive = true;
		Set_Chr_Eye(false);
	}
	
	void Set_Chr_Eye (bool _isactive) {
		m_chr_eye_count = 0;
		m_chr_eye_isActive = _isactive;
		if(_isactive) {
			// Random.Range on ints excludes the top, so the blink sprite shows for about 5 to 9
			// counted frames and stays hidden for about 50 to 399.
			m_chr_eye_countMax = Random.Range(5, 10);
		} else {
			m_chr_eye_countMax = Random.Range(50, 400);
		}
		m_img_chr_eye.alpha = _isactive ? 1 : 0;
	}
}
