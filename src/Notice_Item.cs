using UnityEngine;

/// <summary>
/// One row of the notice list (75_menu_notice). menu_notice keeps img and is_rank here to open the
/// notice content (is_rank 0) or the activity ranking when the row's "Button" is clicked.
/// </summary>
public class Notice_Item : MonoBehaviour
{
	public string img;
	public int is_rank;
	
	// 标题
	public UILabel title;
	// 副标题
	public UILabel subtitle;
	// 时间
	public UILabel time;

	public void SetData(Notice data)
	{
		title.text = data.Title;
		subtitle.text = data.Subtitle;
		time.text = data.StartTime + "-" + data.EndTime;
	}
}
