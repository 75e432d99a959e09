/*
 * Slides the infinity ranking panel in and out, and rebuilds its rows from
 * Data_NetWork.Instance.InfinityFriendsinfo each time it is shown. Each entry becomes a rank_item
 * filled by item_infinity and named after its rank, so the grid can sort rows by number.
 */
using UnityEngine;

public class menu_infinity : MonoBehaviour
{
	public GameObject	RankGrid;
	public GameObject	rank_item;
	public GameObject	mtable;

	
	private bool m_menu_active = false;
	
	public void Show_Infinity()
	{
		m_menu_active = true;
		Init_Infinity();
		Util.Move_Panel(gameObject, true, true);
	}
	
	void Hide_Infinity()
	{
		m_menu_active = false;
		
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		
		Util.Move_Panel(gameObject, false, true);
		
		if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}

	
	private void Init_Infinity()
	{
		while (RankGrid.transform.childCount > 0)
		{
			GameObject _go = RankGrid.transform.GetChild(0).gameObject;
			// Destroy only takes effect at the end of the frame, so the child is detached first to
			// lower childCount; without that, the loop would never end.
			_go.transform.parent = null;
			Destroy(_go);
		}
		
		for(int nCnt = 0 ; nCnt < Data_NetWork.Instance.InfinityFriendsinfo.Count; nCnt ++)
		{
			GameObject go = (GameObject)Instantiate(rank_item);
			go.transform.parent = RankGrid.transform;
			go.transform.localPosition = new Vector3(0f, 0f, -0.1f);
			go.transform.localScale = Vector3.one;
			go.name = Data_NetWork.Instance.InfinityFriendsinfo[nCnt].Rank.ToString();
			go.GetComponent<item_infinity>().Set_Infinity_Item(Data_NetWork.Instance.InfinityFriendsinfo[nCnt]);
		}
		// Integer name sorting puts rank "10" after "9", where text sorting would put it before
		// "2".
		RankGrid.GetComponent<UIGrid>().sort_by_int_name = true;
		RankGrid.GetComponent<UIGrid>().sorted = true;
		RankGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	
	private void Set_Start()
	{
		BaseGame.game_stage = 9999;
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
		Hide_Infinity();
	}
}
