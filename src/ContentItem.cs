using UnityEngine;

public class ContentItem : MonoBehaviour {

    // 标题
    public UILabel title;
    // 时间
    public UILabel time;
    // 文本
    public UILabel content;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetData(Notice data)
    {
        title.text = data.Title;
        // Start and end are joined with a single hyphen and no spaces, as "start-end".
        time.text = data.StartTime + "-" + data.EndTime;
        content.text = data.Content;
    }
}
