/*
 * Tutorial popup panel. Set_Popup fills the title and subtitle and slides the panel in; Hide_Popup
 * slides it out.
 */
using UnityEngine;

public class tutorial_popup : MonoBehaviour 
{
	private bool m_isActive = false;
	public UILabel m_text_title;
	public UILabel m_text_sub;
	/// <summary>
	/// tutorial_touch reads this flag and passes taps on only while the popup is shown.
	/// </summary>
	public bool View{
		get{return m_isActive;}	set{m_isActive = value;}
	}
	
	public void Show_TutorialPopup()
	{
		m_isActive = true;
		Util.Move_Panel(gameObject, true, true);
	}
	
	public void Hide_Popup()
	{
		m_isActive = false;
               
		Util.Move_Panel(gameObject, false, true);
		
		if(BaseGame.isTutorial)
		{
		}
	}
	
	private void Init_Popup()
	{
		return ;

	}
	
	public void Set_Popup(string _title, string _sub)
	{
		m_text_title.text = _title;
		m_text_sub.text = _sub;
		Show_TutorialPopup();
	}
	
}
