/*
 * Static accessors for the coin and dragonball counts held on Data_NetWork.Instance. The Plus
 * methods read the count, add to it and write it back, so a negative amount subtracts.
 * Refresh_Coin_Dragonball asks the top menu panel to redraw both counts.
 */
using UnityEngine;

public class GameParms {

    public static int GetCoin() {
        return Data_NetWork.Instance.coin;
    }
    public static void  SetCoin(int _coin) {
        Data_NetWork.Instance.coin = _coin; //金币
    }
	public static void Plus_Coin(int _plus){
		int coin = GetCoin() + _plus;
        SetCoin(coin);
	}
    public static void Set_Dragonball(int _dragonball) {
       Data_NetWork.Instance.dragonball= _dragonball; //如意珠
    }
    public static int Get_Dragonball() {
        return Data_NetWork.Instance.dragonball;
    }
    public static void Plus_Dragonball(int _plus){
        int dragonball = Get_Dragonball() + _plus;
        Set_Dragonball(dragonball);
    }

    /// <summary>
    /// 刷新金币数量和如意珠数量
    /// </summary>
    public static void Refresh_Coin_Dragonball() {
        Util.SendMessage_UiPanel("10_menu_top", "Init_Top");   
    }    
}
