using UnityEngine;

/// <summary>
/// Sprite effects of the run: block effects shown for half a second where a wall breaks or an
/// item is taken (indexed by EFFECT_BLOCK), and screen effects that stay on (FIXED_EFFEC, the fever
/// glow). The art objects are optional; missing ones are skipped.
/// </summary>
public class effect_sprite : MonoBehaviour
{
	public GameObject[] m_effect;			// EFFECT_BLOCK 순서
	public GameObject[] m_fixedeffect;		// FIXED_EFFEC 순서
	
	float[] m_viewtime;
	readonly float m_viewtimeMax = 0.5f;
	
	static effect_sprite _instance;
	public static effect_sprite Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(effect_sprite)) as effect_sprite;
				if (_instance == null)
				{
					_instance = new GameObject("effect_sprite").AddComponent<effect_sprite>();
				}
			}
			return _instance;
		}
	}

	public void Set_Effect(EFFECT_BLOCK _type, Vector3 _pos, bool _isActive)
	{
		GameObject _obj = Get_Object(m_effect, (int)_type);
		if (_obj == null)
		{
			return;
		}
		
		if (m_viewtime == null)
		{
			m_viewtime = new float[m_effect.Length];
		}
		
		_obj.transform.position = _pos;
		_obj.SetActive(_isActive);
		m_viewtime[(int)_type] = _isActive ? m_viewtimeMax : 0f;
	}
	
	public void Init_FixedEffect()
	{
		if (m_fixedeffect == null)
		{
			return;
		}
		
		for (int i = 0; i < m_fixedeffect.Length; i++)
		{
			m_fixedeffect[i].SetActive(false);
		}
	}
	
	public void Set_FixedEffect(FIXED_EFFEC _type, bool _isActive)
	{
		GameObject _obj = Get_Object(m_fixedeffect, (int)_type);
		if (_obj != null)
		{
			_obj.SetActive(_isActive);
		}
	}
	
	GameObject Get_Object(GameObject[] _list, int _index)
	{
		if (_list == null || _index >= _list.Length)
		{
			return null;
		}
		
		return _list[_index];
	}
	
	void Update()
	{
		if (m_viewtime == null)
		{
			return;
		}
		
		for (int i = 0; i < m_viewtime.Length; i++)
		{
			if (m_viewtime[i] > 0)
			{
				m_viewtime[i] -= Time.deltaTime;
				
				if (m_viewtime[i] <= 0)
				{
					m_effect[i].SetActive(false);
				}
			}
		}
	}
}
