using UnityEngine;

/// <summary>
/// Menu-scene version: the index of a name in _name picks the object in m_uiObj, so inserting a
/// name means inserting the object at the same position.
/// </summary>
public class Ui_Control : MonoBehaviour 
{
	public GameObject[] m_uiObj;
	

	//8/11新增 75_menu_notice 
	string[] _name={
		"10_menu_top",					//ok 1
		"11_menu_bottom",				//ok 2
		"12_menu_main",					//ok 3
		"13_menu_bg",					//ok 4
		"14_menu_chr",					//ok 5
		"15_menu_option",				//ok 6
		"16_menu_message",				//ok 7
		"17_menu_wmission",				//ok 8
		"18_menu_ranklast",				//ok 9
		"19_menu_invate",				//ok 10
		"20_menu_attend",				//ok 11
		"21_shop_pet",					//ok 12
		"22_shop_dragonball",			//ok 13
		"23_shop_joomuck",				//ok 14
		"24_shop_coin",					//ok 15
		"30_world_map",					//ok 18
		"31_world_bottom",				//ok 19
		"51_menu_loading",				//ok 20
		"52_menu_urlview",				//ok 21
		"55_game_gateway",				//ok 22
		"56_game_gateway_shop",			//ok 23
		"57_game_gateway_mission",		//ok 24
		"58_game_gateway_skill",		//ok 25
		"59_game_gateway_dungeon",		//ok 26
		"67_gacha_page",				//25
		"68_overrank_popup", 			//ok 27
		"69_menu_BindAccount",			//ok 28
		"70_menu_Welfare",   		    //ok 29
		"74_menu_toturial",				//ok 31
		"71_menu_infinity",				//ok 32
		"72_menu_fight",				//ok 33
		"73_Match_popup",				//ok 
		"75_menu_notice",   		    //ok 34
	};
		
	void Awake ()
	{
		BaseGame.uicontrol = this;
	}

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
		
		// A name not in the list reports true, so a misspelt name reads as visible, never hidden.
		if (tempfind == -1)
		{
			return true;
		}
		else
		{
			return m_uiObj[tempfind].activeInHierarchy;
		}

	}

	//取得指定的UI，并设定状态
	public void Set_UiActive(string _objname,bool _isActive)
	{
		int tempfind = -1;
		for(int i =0;i<_name.Length;++i)
		{
			// Matching is exact and case-sensitive; "73_Match_popup" here will not match
			// "73_match_popup" used in the game list.
			if(_objname.Equals( _name[i]) )
            {
				tempfind = i;
				break;
			}
           
		}

		// Names missing from the list are silently skipped, so a typo leaves the panel's state
		// unchanged.
		if(tempfind>-1)
		{
			m_uiObj[tempfind].SetActive(_isActive);
		}
    }
	#endregion
}
