/*
 * Shows the activity ranking list. Start sends the ACC_ACIVITYLIST request through Network_Mgmt
 * with Event_NetWork as its callback, sets the title from the notices, and wires the return
 * button. On a successful reply, Init_ActivityList rebuilds the grid from
 * Data_NetWork.Instance.activity_rank, with one prefab per entry.
 */
using UnityEngine;

public class NoticeRank : MonoBehaviour
{

    #region Variable

    public GameObject activityGrid;
    public GameObject activityPrefab;

    public GameObject GoReturn;
    public GameObject ReturnObject;
    public UILabel title;
    #endregion

    #region Function
    // Use this for initialization
    void Start()
    {
		Network_Mgmt.Instance.Request_Process(NetState.ACC_ACIVITYLIST, Event_NetWork);
        UIEventListener.Get(GoReturn).onClick += On_ClickReturn;
		// Every notice with Is_rank equal to 1 overwrites the title, so the last match wins; with
		// no match the label keeps its existing text.
		foreach (Notice notice in Data_NetWork.Instance.Notices) {
			if (notice.Is_rank == 1) {
				title.text = notice.Content;
			}	
		}
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    /// <param name="go"></param>
    private void On_ClickReturn(GameObject go)
    {
        ReturnObject.SetActive(true);
        base.gameObject.SetActive(false);
    }

    private void Init_ActivityList()
    {
        /* 清理Grid里的预制 */
		while (activityGrid.transform.childCount > 0) {
            GameObject child = activityGrid.transform.GetChild(0).gameObject;
            // Detaching first lowers childCount at once, because Destroy only takes effect at the
            // end of the frame; without this the loop would never end.
            child.transform.parent = null;
            Destroy(child);
        }

        for (int i = 0; i < Data_NetWork.Instance.activity_rank.Count; i++)
        {
            GameObject infoObj = (GameObject)Instantiate(activityPrefab);
            infoObj.transform.parent = activityGrid.transform;
            // This row position is only provisional, because Reposition below lays all the rows
            // out again.
            infoObj.transform.localPosition = new Vector3(0, i * activityGrid.GetComponent<UIGrid>().cellHeight, -0.1f);
            infoObj.transform.localScale = Vector3.one;
            // Each row is named after its rank number, so the rows can be told apart in the
            // hierarchy.
            infoObj.name = Data_NetWork.Instance.activity_rank[i].RANK.ToString();
            infoObj.GetComponent<item_activity_rank>().Set_MessageItem(Data_NetWork.Instance.activity_rank[i]);
        }
        activityGrid.GetComponent<UIGrid>().Reposition();
    }
    private void Event_NetWork(NetState _state, NetProcess _process) {
		// Event_Minus runs for every reply, whatever its state or outcome.
		Network_Mgmt.Instance.Event_Minus();
        switch (_state) {
            case NetState.ACC_ACIVITYLIST:
                if (_process == NetProcess.Success) {
                    Init_ActivityList();
                }
                break;
            default:
                break;
        }
    }
    #endregion
}
