/*
 * Keeps a registry of in-game UI panels, registered in BaseGame.uigamecontrol on Awake and cleared
 * on OnDestroy. _name and m_uiObj are parallel arrays: m_uiObj[i] must be the panel named
 * _name[i], and m_uiObj needs at least 16 entries. Both lookups scan _name with an exact,
 * case-sensitive comparison.
 */
using UnityEngine;

public class UiGame_Control : MonoBehaviour 
{
	public GameObject[] m_uiObj;

	//8/11新增 00_game_ui_panel 
	string[] _name = {
		"00_game_ready",               //ok 1
		"00_game_ui_panel",            //ok 2
		"01_game_pause",               //ok 3
		"02_game_revival",             //ok 4
		"04_result_reward",            //ok 5
		"05_game_mission",			   //ok 6
		"09_menu_boast",			   //ok 7
		"10_menu_top",                 //ok 9
		"22_shop_dragonball",          //ok 10
		"23_shop_joomuck",             //ok 11
		"24_shop_coin",                //ok 12
		"51_menu_loading",             //ok 13
		"53_game_result_new",          //ok 14
		"54_game_result_shop",         //ok 15
		"68_overrank_popup", 		   //ok 16
		"73_match_popup",			   //18
	};

	#region Test

	void Awake ()
	{
		BaseGame.uigamecontrol = this;
	}

	void OnDestroy ()
	{
		BaseGame.uigamecontrol = null;
	}

	#endregion

	#region Control UI Method

	//判断指定UI是否在画面上
	public bool Get_UiActive(string _objname)
	{
		int tempfind = -1;
		for(int i =0;i<_name.Length;++i)
		{
			if(_objname.Equals( _name[i]))
            {
				tempfind = i;
				break;
			}
		}
		
		// An unknown name reports true, so callers treat unlisted panels as shown.
		if (tempfind == -1)
		{
			return true;
		}
		else
		{
			// activeInHierarchy is false if any parent is inactive, even when the panel itself is
			// active.
			return m_uiObj[tempfind].activeInHierarchy;
		}

	}

	//取得指定的UI，并设定状态
	public void Set_UiActive(string _objname,bool _isActive)
	{
		int tempfind = -1;
		for(int i =0;i<_name.Length;++i)
		{
			if(_objname.Equals( _name[i]) )
            {
				tempfind = i;
				break;
			}
           
		}

		// Unknown names are ignored without error.
		if(tempfind>-1)
		{
			m_uiObj[tempfind].SetActive(_isActive);
		}
    }
	#endregion
}
