/*
 * Subscribes to the shared NetSocket instance in Start and unsubscribes in OnDestroy. Each
 * package's Str is parsed as JSON and handled by its Cmd. Command 10000 copies per-index values
 * into WinAgain, FightReward and FightWaste on Data_NetWork's fight_info. Command 10007 builds a
 * FIGHT_DATA list, stores it on Data_NetWork, then raises menufight's GetFightlist flag. Other
 * commands are only printed or ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class Recieve_Socket : MonoBehaviour {
	public menu_fight menufight;
	// Use this for initialization
	void  Start (){
		NetSocket.GetInstance().SocketMessageEvent += menu_fight_SocketMessageEvent;
	}

	private void menu_fight_SocketMessageEvent(PackageCmd packageCmd)
	{
		JSONNode json = JSON.Parse(packageCmd.Str);
		switch (packageCmd.Cmd)
		{
			case 10000://测试

				print ("10000"+packageCmd.Str);
				JSONNode UsersRes = json [1]; //用户数据[是否胜利]

				// The count comes from json[1], so json[0] needs as many entries, and each needs
				// at least three items because indices 1 and 2 are read.
				for (int i=0;i<json[1].Count;i++)
				{
					Data_NetWork.Instance.fight_info.WinAgain [i] = json[1][i].AsInt; //是否胜利再次接收
					Data_NetWork.Instance.fight_info.FightReward [i] = json [0] [i] [1].AsInt;
					Data_NetWork.Instance.fight_info.FightWaste [i] = json [0] [i] [2].AsInt;
				}

				break;
			case 10006:
			  print ("10006"+packageCmd.Str);
			  break;

			case 10007://成功获取可以攻击的列表
				List<FIGHT_DATA> fightdata=new List<FIGHT_DATA>();
				print("10007"+packageCmd.Str+json.Count);
				for(int i=0;i<json.Count;i++)
				{
					FIGHT_DATA newdata=new FIGHT_DATA();

					JSONNode nodedata=json[i];

					newdata.NICKNAME=nodedata["nickName"].Value;
					
					newdata.POINT=nodedata["point"].AsInt;

					newdata.ISOVER=nodedata["over"].AsBool;
					
					
					
					// From "a,b" only "b" is kept, a value without a comma is used whole, and
					// three or more parts leave IMG unset.
					string[] imgsplit=nodedata["img"].Value.Split(',');
					
					if(imgsplit.Length==1)
					{
						newdata.IMG=imgsplit[0];
						
					}
					if(imgsplit.Length==2)
					{
						newdata.IMG=imgsplit[1];
						
					}
					
					
					fightdata.Add(newdata);
				}
				
				Data_NetWork.Instance.fight_data=fightdata;

				// Raised only after fight_data already holds the new list.
				menufight.GetFightlist=true;
				break;
			
			default:
				break;
		}
	}
	
	void OnDestroy()
	{
		NetSocket.GetInstance().SocketMessageEvent -= menu_fight_SocketMessageEvent;
	}

}
