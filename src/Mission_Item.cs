using UnityEngine;

/// <summary>
/// One row of the mission / achievement / activity lists (17_menu_wmission): name, description,
/// progress and the first reward; the "BtnGet" button is enabled while the reward waits.
/// </summary>
public class Mission_Item : MonoBehaviour
{
	public UILabel m_label_name;
	public UILabel m_label_sub;
	public UILabel m_label_progress;
	public UISprite m_award_img;
	public UILabel m_award_cnt;
	public UIButton btnAward;

	public void SetAchievementItem(Mission _miss)
	{
		m_label_name.text = _miss.Name;
		m_label_sub.text = _miss.Describe;
		
		// 진행도가 두개인 미션은 둘 다 보여준다
		if (_miss.AllProgessTwo > 0)
		{
			m_label_progress.text = string.Format("{0}/{1}  {2}/{3}", _miss.ProgessOne, _miss.AllProgessOne, _miss.ProgessTwo, _miss.AllProgessTwo);
		}
		else
		{
			m_label_progress.text = string.Format("{0}/{1}", _miss.ProgessOne, _miss.AllProgessOne);
		}
		
		Set_Award(_miss.Mission_Award[0]);
		btnAward.isEnabled = (_miss.Mission_State == MissionState.Reward);
	}
	
	/// <summary>
	/// The month card row keeps its own name; it shows the days left and today's reward.
	/// </summary>
	public void SetAchievementItem(MONTHCARD_DATA _data)
	{
		m_label_progress.text = string.Format("{0}", _data.COUNT);
		
		Set_Award(_data.AWARD);
		btnAward.isEnabled = (_data.STATE == MonthcardState.Reward);
	}
	
	void Set_Award(MissionAward _award)
	{
		m_award_img.spriteName = Util_Game.Get_ItemSpriteName((int)_award.AwardType);
		m_award_cnt.text = string.Format("x{0}", _award.AwardNumber);
	}
}
