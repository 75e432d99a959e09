// The scene list: for each scene of Scene_Type, its root objects under the names the code uses and the
// game's components on them; then, per component class, what its scene would have set (see SceneBuilder.cs).
public static partial class Scenes
{
    // [Scene]: "Name: Components | directives" per root object ("Name!": starts inactive).
    // [classes]: "Class | directives" wherever that component is put. Every serialized reference the
    // list leaves empty gets a blank object of its declared type, a child named after the field.
    const string List = @"
[Login]
zenterix: zenterix | version.text:=1.1.1, Updata+UpdataProject, Updata!, ApplePanel=/ApplePanel
ApplePanel!: ApplePanel
QQMainPanel: QQMainPanel
UIMessage: UIMessage
UIMessageOther: UIMessageOther
AnySDKMain: anysdk.AnySDKInterface
ControlCenter: ControlCenter

[LoginSystem]
MainPanel: MainPanel | LoginPanel=/LoginPanel, RegistPanel=/RegistPanel
LoginPanel!: LoginPanel | MainPanel=/MainPanel
RegistPanel!: RegistPanel | returnPanel=/MainPanel
UIMessage: UIMessage

[Menu_Splash]
Splash_Control: Splash_Control

[Menu_Title]
Title_Control: Title_Control
Sound_Control: Sound_Control AudioSource
60_menu_popup: menu_popup
51_menu_loading: menu_loading
52_menu_urlview: menu_urlview

[Menu_Loading]
Loading_Control: Loading_Control
51_menu_loading: menu_loading

[Menu_Main]
Menu_Control: Menu_Control
Ui_Control: Ui_Control | m_uiObj=@_name
Sound_Control: Sound_Control AudioSource
60_menu_popup: menu_popup
65_achievement_popup: menu_achievement
QQMainPanel: QQMainPanel
UIMessage: UIMessage
UIMessageOther: UIMessageOther
AnySDKMain: anysdk.AnySDKInterface
10_menu_top!: menu_top
11_menu_bottom!: menu_bottom
12_menu_main!: menu_main
13_menu_bg!:
14_menu_chr!: menu_chr
15_menu_option!: menu_option
16_menu_message!: menu_message
17_menu_wmission!: menu_wmission
18_menu_ranklast!: menu_lastrank
19_menu_invate!: menu_invate
20_menu_attend!: menu_attend
21_shop_pet!: menu_pet
22_shop_dragonball!: menu_dragonball ShopPayPanel
23_shop_joomuck!: menu_joomuck
24_shop_coin!: menu_coin
30_world_map!: menu_worldmap
31_world_bottom!: menu_worldbottom
51_menu_loading!: menu_loading
52_menu_urlview!: menu_urlview
55_game_gateway!: menu_gateway | m_shop_scrite=/56_game_gateway_shop, m_mission_scrite=/57_game_gateway_mission,
    m_skill_scrite=/58_game_gateway_skill, m_dungeon_scrite=/59_game_gateway_dungeon
56_game_gateway_shop!: menu_gateway_shop
57_game_gateway_mission!: menu_gateway_mission
58_game_gateway_skill!: menu_gateway_skill
59_game_gateway_dungeon!: menu_gateway_dungeon
67_gacha_page!: menu_gacha
68_overrank_popup!: menu_overrank_popup
69_menu_BindAccount: menu_bindaccount | @1110 0 -5
70_menu_Welfare!: menu_welfare | wMission=/17_menu_wmission
74_menu_toturial!: Tutorial_Menu_Control
71_menu_infinity!: menu_infinity
72_menu_fight!: menu_fight
73_Match_popup!: menu_match
75_menu_notice!: menu_notice
CaptureScreenshot: CaptureScreenshot | ShareBtn>ScreenShot

[Game_Main]
Game_Control: Game_Control
UiGame_Control: UiGame_Control | m_uiObj=@_name
Sound_Control: Sound_Control AudioSource
Main Camera: Camera camera_script | #MainCamera
Chr: chr_script BoxCollider
Bg_Control: Bg_Control
Board_Control: Board_Control
Garbage_Control: Garbage_Control
LuckBag_Control: LuckBag_Control
Meteo_Control: Meteo_Control
GameEffect_Manager: effect_font
00_combo_gauge: game_combo
60_menu_popup: menu_popup
66_worldmap_success_popup: menu_gameclear
UIMessage: UIMessage
UIMessageOther: UIMessageOther
AnySDKMain: anysdk.AnySDKInterface
00_game_ready: menu_ready
00_game_ui_panel: game_ui | 03_mission_text_title+UILabel, 04_mission_text_sub+UILabel, 05_mission_mark+UISprite,
    13_mission_text_title+UILabel, 14_mission_text_sub+UILabel, 15_mission_mark+UISprite
01_game_pause!: menu_pause
02_game_revival!: menu_revival
04_result_reward!: menu_resultreward
05_game_mission!: menu_missionpopup
09_menu_boast: menu_boast
10_menu_top!: menu_top
22_shop_dragonball!: menu_dragonball ShopPayPanel
23_shop_joomuck!: menu_joomuck
24_shop_coin!: menu_coin
51_menu_loading!: menu_loading
53_game_result_new!: menu_result_new
54_game_result_shop!: menu_result_shop
68_overrank_popup!: menu_overrank_popup | menuresultnew=/53_game_result_new
73_match_popup!: menu_match

[Game_Tutorial]
Tutorial_Control: Tutorial_Control | tutorialpopup=/50_tutorial_popup, lc=/LuckBag_Control, mc=/Meteo_Control, mrs=/54_game_result_shop,
    mrn=/53_game_result_new, UI_Main=/00_game_ui_panel, menu_result_new_main_btn=/53_game_result_new/01_result_btn_main,
    menu_result_new_retry_btn=/53_game_result_new/00_result_btn_retry,
    btn=/53_game_result_new/01_result_btn_main;/53_game_result_new/00_result_btn_retry;/54_game_result_shop/01_result_btn_skill;/54_game_result_shop/60_main_skill_1;/54_game_result_shop/20_result_shop_buy,
    result_item_btn=/54_game_result_shop/m_stage_item_0;/54_game_result_shop/m_stage_item_1;/54_game_result_shop/m_stage_item_2,
    HandLabel/Label+UILabel, HandLabel!, point+UISprite, point!, map0=/map0, LuckBag=/LuckBag_Control/m_luckbag_list_0
Sound_Control: Sound_Control AudioSource
Main Camera: Camera camera_script | #MainCamera
Chr: chr_script BoxCollider
Bg_Control: Bg_Control
Board_Control: Board_Control
LuckBag_Control!: LuckBag_Control
Meteo_Control: Meteo_Control
GameEffect_Manager: effect_font
00_combo_gauge: game_combo
00_game_ui_panel: game_ui
50_tutorial_popup: tutorial_popup
hand: | 00_com_hand_sprite+UISprite
TouchArea: tutorial_touch BoxCollider
60_menu_popup: menu_popup
53_game_result_new!: menu_result_new
54_game_result_shop!: menu_result_shop | 01_result_btn_skill+UIButton, 60_main_skill_1+UIButton, 20_result_shop_buy+UIButton
// The course: past the opening flight, the event zones the bird runs into, in the order of the tutorial's steps.
map0: | TUTORIAL_2_0+game_event#event@8 0 2.5@1 10 20, TUTORIAL_5+game_event#event@12 0 2.5@1 10 20,
    TUTORIAL_6+game_event#event@16 0 2.5@1 10 20, TUTORIAL_8+game_event#event@20 0 2.5@1 10 20,
    TUTORIAL_9+game_event#event@24 0 2.5@1 10 20, TUTORIAL_12+game_event#event@28 0 2.5@1 10 20,
    TUTORIAL_14+game_event#event@32 0 2.5@1 10 20, TUTORIAL_17+game_event#event@36 0 2.5@1 10 20,
    TUTORIAL_18+game_event#event@40 0 2.5@1 10 20, TUTORIAL_20+game_event#event@44 0 2.5@1 10 20

[classes]
UIMessage | Message!, ok=Message/ok, Yes=Message/Yes, No=Message/No, title=Message/title, text=Message/text,
    Message/Yes/Label+UILabel, Message/No/Label+UILabel
UIMessageOther | Message!, ok=Message/ok, Close=Message/Close, text=Message/text, uitexture=Message/uitexture,
    Message/ok+UIButton
MainPanel | btnQuick=BtnQuick, btnLogin=BtnLogin, btnRegist=BtnRegist
LoginPanel | btnLogin=BtnLogin
RegistPanel | Message/BtnYes, Message/BtnNo, Message!, NickName/BtnYes, NickName!
Sound_Control | audio_effect*4
menu_popup | popup_obj*4, popup_obj_*/00_popup_text_sub+UILabel, popup_obj_*/10_popup_ok_btn+UIButton,
    popup_obj_*/11_popup_yes_btn+UIButton, popup_obj_*/12_popup_no_btn+UIButton,
    popup_obj_*/10_popup_ok_btn/popup_ok_Label+UILabel, popup_obj_*/11_popup_yes_btn/popup_yes_Label+UILabel,
    popup_obj_*/12_popup_no_btn/popup_no_Label+UILabel, popup_obj_0/00_popup_popup+UISprite,
    popup_obj_0/00_popup_popup01+UISprite, popup_obj_*/00_popup_text_explain+UILabel,
    popup_obj_*/00_popup_title+UISprite, popup_obj_*/05_popup_item_img+UISprite, popup_obj_*/20_popup_lock+UISprite,
    popup_obj_*/05_popup_effect_img+UISprite, popup_obj_*/20_popup_pay_img+UISprite,
    popup_obj_*/20_popup_price_value+UILabel, popup_obj_*/20_popup_item_text+UILabel,
    popup_obj_*/22_popup_lv/06_popup_lv_value+UILabel, popup_obj_*/22_popup_lv/06_popup_lv_img+UISprite,
    popup_obj_*/21_popup_hp/20_popup_hp_value+UILabel, popup_obj_*/23_popup_mark/10_popup_mark_text+UILabel,
    popup_obj_*/23_popup_mark/10_popup_mark_value+UILabel, popup_obj_*/06_popup_prograssbar+UISlider,
    popup_obj_*/06_popup_prograssbar/06_popup_prograssbar_img+UISprite, popup_obj_*/05_popup_item_name+UILabel,
    popup_obj_*/10_popup_ok_btn>Set_Ok, popup_obj_*/11_popup_yes_btn>Set_Yes, popup_obj_*/12_popup_no_btn>Set_No,
    popup_obj_*!
game_ui | m_gauge_hp=01_hp_gauge, m_gauge_jump=02_jump_gauge, m_gauge_fever=03_fever_gauge, m_gauge_warp=05_warp_gauge,
    m_star*3, 201_jump_btn+game_touch, 201_jump_btn:game_touch.m_isleft:=true, 200_punch_btn+game_touch
chr_script | 00_magnet_collider+BoxCollider
game_pet | pet_animation+Renderer
game_luckbag | animSprite+Renderer, +BoxCollider
game_meteo | animSprite+Renderer, +BoxCollider
game_item | +BoxCollider
game_road | +tk2dSprite
game_deco | +tk2dSprite
game_event | +BoxCollider
game_wall | +BoxCollider
game_trap | +BoxCollider
game_cannon | +BoxCollider
Bg_Control | m_layer_sprite*12
Garbage_Control | root_road*6, root_obj*7, root_item*2, root_wall*2
Board_Control | create_road~game_road#road, create_deco~game_deco#deco, create_item~game_item#item,
    create_event~game_event#event, create_wall~game_wall#wall, create_trap~game_trap#trap,
    create_cannon~game_cannon#cannon, MapLoad_Collier+BoxCollider
LuckBag_Control | m_luckbag_list*3
Meteo_Control | m_meteo_list*3
effect_font | m_chreffect*1
menu_result_new | mission_obj*3, mission_obj_*/01_result_mission_sub1+UILabel, mission_obj_*/01_result_mission_sub2+UILabel,
    mission_obj_*/03_result_mission_check+UISprite, mission_obj_*/21_mission_success_frame+UISprite,
    mission_obj_*/02_result_clear_item+UISprite, mission_obj_*/02_result_clear_item_cnt+UILabel, item_obj*3,
    item_obj_*/02_result_coin_item_cnt+UILabel, item_obj_*/01_result_orb_item_cnt+UILabel, m_starobj*3,
    m_starobj_*+TweenScale, m_missionpanel*2, m_gameMark+UISprite+TweenAlpha+TweenScale+TweenRotation,
    12_result_text_stage+UILabel, 01_result_btn_main+UIButton, 00_result_btn_retry+UIButton,
    01_result_btn_main>Set_Result_MainMenu, 00_result_btn_retry>Set_Result_Retry
menu_result_shop | m_stage_item*7, m_stage_item_*/11_stage_item_count+UILabel
menu_missionpopup | m_mission_label*2
menu_gameclear | popup_obj+UIPanel
menu_boast | m_item_obj*2, m_item_obj_*+item_lastrank
menu_achievement | popup_obj+UIPanel, popup_obj/02_popup_text_sub+UILabel, popup_obj/03_popup_text_mark+UILabel,
    popup_obj/04_popup_title+UILabel, popup_obj/05_popup_item_img+UISprite
menu_top | m_Joomuck*5, m_Joomuck_*+TweenPosition+TweenAlpha+TweenScale, 01_top_coin_num+UILabel,
    01_top_dragonball_num+UILabel
menu_bottom | btn_back*3, btn_new*4, btn_new_*+TweenAlpha, btn_waring*3
menu_main | m_grid=friendrank_list/m_grid, m_grid2=allrank_list/06_all_rank_list, m_item_obj~item_rank
item_rank | 00_rank_name_back, 03_chr_frame, 04_chr_lv_img, m_sendbtn>Send_PunchBtn
item_message | m_sendbtn>Send_ItemBtn, m_getbtn>Get_ItemBtn
menu_chr | chr_obj*5, chr_obj_*/btn+UIButton, item_obj*4, item_obj_*/20_main_item_rock,
    item_obj_*/10_main_item_gauge+UISlider, item_obj_*/10_main_item_lv_value+UILabel,
    item_obj_*/05_main_item_img+UISprite, skill_obj*4, skill_obj_*/10_main_skill_lv_value+UILabel,
    skill_obj_*/20_main_skill_rock, indicator_sprite+UISprite+TweenAlpha, 70_main_buy_font+UILabel,
    70_main_buy_item+UISprite, 00_menu_chr_info/06_chr_info_lv_value+UILabel,
    00_menu_chr_info/06_chr_info_lv_bg01+UISprite, 00_menu_chr_info/06_chr_info_lv_bg02+UISprite,
    00_menu_chr_info/07_chr_info_hp_value+UILabel, 00_menu_chr_info/08_chr_icon_lock+UISprite,
    00_menu_chr_info/06_chr_info_lv_img+UISprite, 00_menu_chr_back, 70_main_buy_btn+UIButton
menu_option | m_button*4, m_button_*/Label+UILabel, m_button_*/Background+UISprite, content*2, AC_label+UIInput
menu_message | m_message_item~item_message
menu_wmission | achievementGrid=Content 1/UIGrid, missionGrid=Content 2/UIGrid, activityGrid=Content 3/UIGrid,
    Content 1/UIGrid+UIGrid, Content 2/UIGrid+UIGrid, Content 3/UIGrid+UIGrid, Content 3/UIGrid/monthcard+Mission_Item,
    multiPrefab~Mission_Item, singlePrefab~Mission_Item, btn_new*3, btn_new_*+UILabel+TweenAlpha,
    Tabs/Achievement+UICheckbox+UICheckboxControlledObject, Tabs/Achievement:UICheckbox.radioButtonRoot=Tabs,
    Tabs/Achievement:UICheckboxControlledObject.target=Content 1,
    Tabs/Mission+UICheckbox+UICheckboxControlledObject, Tabs/Mission:UICheckbox.radioButtonRoot=Tabs,
    Tabs/Mission:UICheckboxControlledObject.target=Content 2, Tabs/Mission:UICheckbox.startsChecked:=false,
    Tabs/Activity+UICheckbox+UICheckboxControlledObject, Tabs/Activity:UICheckbox.radioButtonRoot=Tabs,
    Tabs/Activity:UICheckboxControlledObject.target=Content 3, Tabs/Activity:UICheckbox.startsChecked:=false
Mission_Item | BtnGet+UIButton, btnAward=BtnGet
menu_lastrank | m_item_obj~item_lastrank, m_itemsprite*4, m_itemlabel*4
menu_invate | m_item_obj~item_invate, m_complite_img*4, m_gauge_label*4, m_item_label*4
item_invate | m_sendbtn/Label+UILabel, m_sendbtn>Send_ItemBtn
menu_attend | gameobj*7, gameobj_*/01_invate_item_img+UISprite, gameobj_*/00_invate_item_check+UISprite,
    gameobj_*/02_invate_item_counttext+UILabel, gameobj_*/02_invate_item_count+UILabel,
    gameobj_*/02_invate_item_value+UILabel
menu_pet | pet_object*6, pet_object_*/11_main_pet_sub_text+UILabel, pet_object_*/04_main_pet_lv_value+UILabel,
    pet_object_*/04_main_pet_lv_back+UISprite, pet_object_*/20_main_pet_lock+UISprite, pet_object_*/20_main_pet_lock_chain,
    pet_object_*/10_main_pet_equip1+UISprite, pet_object_*/10_main_pet_equip2+UISprite,
    pet_object_3/20_main_pet_shouchong+UISprite, 70_main_pet_btn+UIButton, 70_main_pet_item+UISprite,
    21_main_pet_sub+UILabel, 70_main_pet_price+UILabel, 70_main_pet_font+UILabel
menu_dragonball | obj_item*6, obj_item_*/00_shop_dragonball_text+UILabel, obj_item_*/02_shop_dragonball_cnt+UILabel,
    obj_item_*/01_shop_dragonball_price+UILabel
ShopPayPanel | pay_01=11_shop_dragonball/pay_01, pay_02=12_shop_dragonball/pay_02, pay_03=13_shop_dragonball/pay_03,
    pay_04=14_shop_dragonball/pay_04, pay_05=15_shop_dragonball/pay_05, pay_06=16_shop_dragonball/pay_06
menu_worldmap | stage_info*40, dungeon_info*1
menu_stage | m_stage_star*3, m_stage_btn>Select_StageRank
menu_stage_dungeon | m_stage_btn>Select_StageRank
menu_gateway | joomuk*5, joomuk_*+TweenPosition+TweenAlpha+TweenScale, exit_btn>Set_Exit
menu_gateway_shop | m_stage_item*7, m_stage_item_*/11_stage_item_count+UILabel
menu_gateway_skill | m_chr_item*4, m_chr_item_*/00_item_text_cnt+UILabel, m_chr_item_*/02_item_gauge+UISlider,
    m_chr_item_*/00_item_img+UISprite, m_chr_skill*4, m_chr_skill_*/00_item_text_cnt+UILabel,
    m_chr_skill_*/02_item_gauge+UISlider, 00_stage_item_sel
menu_gateway_mission | m_stage_star*3, m_item_obj~item_person, 10_stage_info_score+UILabel, 00_stage_star_value+UILabel,
    01_stage_star_value+UILabel, 02_stage_star_value+UILabel, 02_stage_mission_text+UILabel, 03_stage_item_value+UILabel,
    04_stage_item_img+UISprite, 12_stage_mission_text+UILabel, 13_stage_item_value+UILabel, 14_stage_item_img+UISprite
menu_gacha | m_gacha_box*3, m_gacha_box_*/00_box_open_fx+UISprite+TweenAlpha, m_gacha_box_*/00_ray_open_fx+UISprite+TweenRotation,
    m_gacha_box_*/00_congrats_fx+UISprite+TweenScale, m_close_obj*3, m_open_obj*3, m_item_obj*3,
    m_item_obj_*+TweenPosition+TweenScale, m_item_obj_*/02_gacha_name+UILabel, m_item_obj_*/03_gacha_cnt+UILabel,
    m_item_obj_*/04_gacha_icon+UISprite
menu_overrank_popup | myrank+TweenPosition+item_rank, friendrank+TweenPosition+item_rank
menu_welfare | BuyMounthCard_btn+UIButton, BuyMounthCard_btn/popup_buy_sprite+UISprite, ReceiveRank_btn+UIButton,
    ReceiveRank_btn/popup_buy_sprite+UISprite, WelfareContent*2, ReceiveRank_btn>ReceiveReward,
    Tabs/MonthCard+UICheckbox+UICheckboxControlledObject, Tabs/MonthCard:UICheckbox.radioButtonRoot=Tabs,
    Tabs/MonthCard:UICheckboxControlledObject.target=WelfareContent_0, Tabs/MonthCard>ShowMonthCard,
    Tabs/RankAward+UICheckbox+UICheckboxControlledObject, Tabs/RankAward:UICheckbox.radioButtonRoot=Tabs,
    Tabs/RankAward:UICheckboxControlledObject.target=WelfareContent_1, Tabs/RankAward>ShowRankAward,
    Tabs/RankAward:UICheckbox.startsChecked:=false
Tutorial_Menu_Control | tutorialexplane=explane/tutorialexplane, tutorial_btn+tutorial_menutouch
menu_bindaccount | btnBind>Set_Bind, btnReturn>Set_Cancel
menu_pause | m_mainbtn>Set_Mainmneu
menu_revival | m_free_btn>Set_FreeItem
menu_infinity | RankGrid+UIGrid, rank_item~item_infinity
item_infinity | m_awardbtn=rank_reward_btn, rank_reward_btn/02_rank_btn_arrow+UISprite, m_sendbtn=rank_inviate_btn,
    rank_inviate_btn/Label+UILabel
menu_fight | fightGrid+UIGrid, fightPrefab~item_fight
menu_match | Match_Panel*3, match_serch+Animation
menu_notice | grid=List/grid, Content+NoticeContent, Content!, Flag+NoticeRank, Flag!, Notice~Notice_Item
Notice_Item | Button
NoticeContent | contentGrid=Panel/Drag/contentGrid, Panel+UIPanel, contentPrefab~ContentItem, ReturnObject=../List
NoticeRank | activityGrid+UIGrid, activityPrefab~item_activity_rank, ReturnObject=../List
";
}
