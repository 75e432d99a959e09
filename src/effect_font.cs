using UnityEngine;

/// <summary>
/// Text effects of the run on "GameEffect_Manager": the hit word and the "+score" that pop up at
/// the bird for half a second, and effects that stay on the bird (the cloud line while the pet
/// flies). The art objects are optional; missing ones are skipped.
/// </summary>
public class effect_font : MonoBehaviour
{
	public GameObject m_font_obj;			// 타격 글자
	public UILabel m_score_label;			// 점수 글자
	public GameObject[] m_chreffect;		// CHR_EFFECT 순서
	
	float m_viewtime;
	readonly float m_viewtimeMax = 0.5f;

	public void Local_Start()
	{
		m_viewtime = 0;
	}
	
	public void Init_Effect()
	{
		m_viewtime = 0;
		Hide_Font();
		
		if (m_chreffect != null)
		{
			for (int i = 0; i < m_chreffect.Length; i++)
			{
				m_chreffect[i].SetActive(false);
			}
		}
	}
	
	public void Set_FontEffect(bool _isActive, Vector3 _pos, bool _isforward)
	{
		if (m_font_obj != null)
		{
			m_font_obj.transform.position = new Vector3(_pos.x, _pos.y + 0.3f, _pos.z - 0.1f);
			m_font_obj.transform.localScale = Util_Game.Get_ChrScale(_isforward, false);
			m_font_obj.SetActive(_isActive);
		}
		
		m_viewtime = m_viewtimeMax;
	}
	
	public void Set_ScoreEffect(Vector3 _pos, int _score, bool _isforward)
	{
		if (m_score_label != null)
		{
			m_score_label.text = string.Format("+{0}", _score);
			m_score_label.transform.position = new Vector3(_pos.x, _pos.y + 0.5f, _pos.z - 0.1f);
			m_score_label.alpha = 1f;
		}
		
		m_viewtime = m_viewtimeMax;
	}
	
	public void Set_ChrEachEffect(CHR_EFFECT _type, bool _isActive)
	{
		if (m_chreffect != null && (int)_type < m_chreffect.Length)
		{
			m_chreffect[(int)_type].SetActive(_isActive);
		}
	}
	
	void Hide_Font()
	{
		if (m_font_obj != null)
		{
			m_font_obj.SetActive(false);
		}
		
		if (m_score_label != null)
		{
			m_score_label.alpha = 0f;
		}
	}
	
	void Update()
	{
		if (m_viewtime > 0)
		{
			m_viewtime -= Time.deltaTime;
			
			if (m_viewtime <= 0)
			{
				Hide_Font();
			}
		}
	}
}
