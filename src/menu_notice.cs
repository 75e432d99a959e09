/*
 * Builds the notice list from Data_NetWork.Instance.Notices. Clicking an item's button opens
 * either that notice's content view or the flag view.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_notice : MonoBehaviour {
	public UIGrid grid;
	public GameObject Notice;
	/// <summary>
	/// Image names already added; the list persists across Show_Notice calls, so a notice whose
	/// image is already listed isn't added again.
	/// </summary>
	List<string> strList = new List<string>();
	bool mark= false;
	public GameObject List;
	public GameObject Content;
    public GameObject Flag;
    /// <summary>
    /// Static, so the last clicked ranking value can be read from the type itself.
    /// </summary>
    public static int rank = 0;
	// Use this for initialization
	void Start () {
	
	}
    public void Show_Notice()
    {
        Init_Notice();
        Util.Move_Panel(this.gameObject, true);
    }
	 void Hide_Notice() {
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		Util.Move_Panel(this.gameObject, false);	
				
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString ()){
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
   void Init_Notice()
   {
		foreach (Notice notice in Data_NetWork.Instance.Notices) {
			foreach(string str in strList)
			{
				if(str == notice.Img )
				{
					mark = true;
				}
			}
			if(!mark)
			{
				GameObject obj = (GameObject)Instantiate (Notice);
				obj.transform.parent = grid.transform;
				obj.transform.localScale = Vector3.one;
				Notice_Item item = obj.GetComponent<Notice_Item>();
				item.img = notice.Img;
				
				item.is_rank = notice.Is_rank;
				item.SetData(notice);

				UIEventListener.Get (obj.transform.Find ("Button").gameObject).onClick += On_Click;
			}
			// Reset before the next notice is checked.
			mark = false;
			strList.Add(notice.Img);
		}
   }
   void On_Click(GameObject go)
   {
		List.SetActive (false);
		// is_rank 0 opens the content view for the item's image; any other value is stored in rank
		// and the flag view is shown.
		if(go.transform.parent.GetComponent<Notice_Item>().is_rank == 0)
		{
			Content.GetComponent<NoticeContent>().img = go.transform.parent.GetComponent<Notice_Item>().img;
			Content.SetActive (true);
			Content.GetComponent<NoticeContent>().RefreshData();
		}
		else 
		{
			rank = go.transform.parent.GetComponent<Notice_Item>().is_rank;
			Flag.SetActive (true);
		}
	}
}
