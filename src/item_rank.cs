/*
 * Fills one row of a ranking list from a RankFriendInfo and lets the player send a punch to that
 * entry. Set_RankItem writes the rank, score, level, nickname and sprites, tints the row for the
 * current user, decides whether the send button shows, and loads the profile picture from
 * resources or through ControlCenter's texture loader. Start caches three child objects by name,
 * and SetAllrankPos needs them before it can move the row into the all-rank layout.
 */
using UnityEngine;

public class item_rank : MonoBehaviour {

	public UISprite m_backimg;
	
	public UITexture m_uitexture;
	public UILabel m_nickname;
	public UILabel m_ranktext;
	public UILabel m_leveltext;
	public UILabel m_scorevalue;
	
	public UISprite m_chrimg;
	public UISprite m_petimg;
	
	public UIButton m_sendbtn;
	
	// 레벨뱃지 배경
	private GameObject m_nameback;
	// 캐릭터 틀
	private GameObject m_frame;
	// 캐릭터 레벨표시 이미지
	private GameObject m_lvimg;
	
	public RankFriendInfo m_data;
	
	private int m_index;
	private bool m_btnActive  = true;
	public bool m_needloadImag = false;
	
	void Start() {
		// These three children are set only here, so SetAllrankPos can run only after Start has
		// run.
		m_nameback = transform.FindChild("00_rank_name_back").gameObject;
		m_frame = transform.FindChild("03_chr_frame").gameObject;
		m_lvimg = transform.FindChild("04_chr_lv_img").gameObject;
			
		m_nickname.color = Util.Get_Color(255,194,34);

		// Rows under any parent other than the all-rank list show the profile texture.
		if (transform.parent.name == "06_all_rank_list")
		{
		}
		else
		{
			m_uitexture.gameObject.SetActive( true );
		}
	}
	
	// 펀치 날리기
	public void Send_PunchBtn()
	{
		// A punch is only sent while the main menu is idle (Init, where it rests after the view);
		// clicks in any other state are ignored.
		if (menu_main.Instance.Get_State() == Main_State.Init)
		{
			menu_main.Instance.Send_Message(this);
		}
	}
	
	// 랭크정보 설정
	public void Set_RankItem(RankFriendInfo data)
	{
		m_data = data;	
		
		// Ranks from 1000 upward all show the same 1K+ label.
		if (data.Rank > 999)
			m_ranktext.text = "1K+";
		else
			m_ranktext.text = string.Format("{0}", data.Rank );
		
		// The grouping format turns 1234567 into 1,234,567 but would turn zero into an empty
		// string, so zero and negative scores use the plain format.
		if (data.Score > 0)
			m_scorevalue.text = string.Format("{0:###,###,###,###}", data.Score);		
		else
			m_scorevalue.text = string.Format("{0}", data.Score);

		m_leveltext.text = string.Format("{0}", data.CLV);
		m_nickname.text = Util_Game.Get_NickName( data.NickName.Trim(new char[] {'\"'}));
		m_chrimg.spriteName = Util_Game.Get_ItemSpriteName(data.Chid);
		m_petimg.spriteName = Util_Game.Get_ItemSpriteName(data.pid);
		
		// 나인경우에는
		if (data.ID == Util_Setting.Get_UserId())
		{
			// The current user's row gets its own tint, and the checks below also keep its send
			// button hidden.
			m_backimg.color = Util.Get_Color(9,228,240);
			m_sendbtn.gameObject.SetActive(false);
		}
		else
			m_backimg.color = Util.Get_Color(225,224,168);
		
		// GUI중간에서 안보이게
		if(!data.isShowPush)
		{
			// The send button shows only when pushes are enabled for this entry, PNDT is zero and
			// the entry is not the current user; every other case hides it.
			m_sendbtn.gameObject.SetActive(false);
		}
		else if (data.PNDT == 0 && data.ID != Util_Setting.Get_UserId())
		{
			m_sendbtn.gameObject.SetActive(true);
		}
		else
		{
			m_sendbtn.gameObject.SetActive(false);
		}
			
		// An empty image URL falls back to a bundled icon; otherwise the texture is assigned
		// later, when ControlCenter's callback delivers it.
		if( data.SmallImgurl == string.Empty ) 
		{
			m_uitexture.mainTexture = Resources.Load("img/kb_icon") as Texture2D;
		} 
		else 
		{
			GameObject.Find("ControlCenter").GetComponent<ControlCenter>().AddTexture ( data.SmallImgurl, delegate( Texture2D tex ){
				m_uitexture.mainTexture = tex;
			});
		}	
	}
	
	/// <summary>
	/// Moves the row's parts to fixed local positions and scales for the all-rank list and hides
	/// the profile texture.
	/// </summary>
	private void SetAllrankPos()
	{
		m_nameback.transform.localPosition = new Vector3(73,13,0);
		m_ranktext.transform.localPosition = new Vector3(-90,3,0);
		m_nickname.transform.localPosition = new Vector3(25,13,0);
		m_scorevalue.transform.localPosition  = new Vector3(80,-12f,-0.1f);
		m_leveltext.transform.localPosition = new Vector3(-30,-12,0);
		
		m_petimg.transform.localPosition = new Vector3(-2.5f,-7f,0);
		m_lvimg.transform.localPosition = new Vector3(-46f,-13f,0);
		
		m_chrimg.transform.localPosition = new Vector3(-37,3,0);
		m_chrimg.transform.localScale  = new Vector3(39,44,0);
		m_frame.transform.localPosition = new Vector3(-37,1,0);
		
		m_backimg.transform.localScale = new Vector3(315,58,1);
		m_backimg.transform.localPosition = new Vector3(28,1.4f,0);
		m_uitexture.gameObject.SetActive( false );
	}
}
