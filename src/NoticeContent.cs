using UnityEngine;

/// <summary>
/// Lists only the notices whose Img equals this panel's img field.
/// </summary>
public class NoticeContent : MonoBehaviour {

	// notice图片地址
	public string img;
	// item预制
	public GameObject contentPrefab;
	// item容器
	public UIGrid contentGrid;
    // 返回按钮
    public GameObject GoReturn;
    // 返回目标
    public GameObject ReturnObject;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(GoReturn).onClick += On_ClickReturn;
		RefreshData();
	}

	/// <summary>
	/// 刷新数据
	/// </summary>
	public void RefreshData() {
		// 清空
		while (contentGrid.transform.childCount > 0) {
			GameObject child = contentGrid.transform.GetChild(0).gameObject;
			// Detach first because Destroy runs at the end of the frame. Without it childCount
			// would never drop and this loop would never end.
			child.transform.parent = null;
			Destroy(child);
			// 重置
			contentGrid.Reposition();
		}
		// 重置位置
		contentGrid.transform.parent.localPosition = Vector3.zero;
		// Scrolls back to the top by resetting the clip region of the panel two levels above the
		// grid.
		contentGrid.transform.parent.transform.parent.GetComponent<UIPanel>().clipRange = new Vector4(-40,-20,520,310);
		// 重新加载
		foreach(Notice item in Data_NetWork.Instance.Notices) {
			if (item.Img == img) {
				// 预设
				GameObject obj = (GameObject)Instantiate(contentPrefab);
				// 设置父节点
				obj.transform.parent = contentGrid.transform;
				// 初始化缩放比
				obj.transform.localScale = Vector3.one;
				// 获取内容组件
				ContentItem component = obj.GetComponent<ContentItem>();
				// 设置数据
				component.SetData(item);
				// 重置
				contentGrid.repositionNow = true;
			}
		}
	}
    /// <summary>
    /// 点击返回按钮
    /// </summary>
    /// <param name="go"></param>
    private void On_ClickReturn(GameObject go)
    {
        // Hides this panel and shows the one it returns to.
        ReturnObject.SetActive(true);
        base.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

	}


}
