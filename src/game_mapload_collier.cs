/*
 * Moves a map-loading trigger left with the game speed. Once its x is below 4 outside the
 * tutorial, it asks the board controller to add map data through a coroutine.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class game_mapload_collier : MonoBehaviour
{
	bool m_isActiveRoad;

	Transform myTransform;
	float _posx;
	
	void Start() {
		myTransform = transform;
	}
	
	public void Set_Position(Vector3 _pos) {
		if (myTransform == null) {
			myTransform = transform;
		}
		
		myTransform.position = _pos;
	}
	
	public void Move_Block()
	{	
		if (m_isActiveRoad == false)
		{
			_posx = -BaseGame.gamespeed;

			myTransform.Translate(_posx, 0, 0);

			// 좌표에 완전히 도달하였을때, m_isActiveRoad을 ON, 사거리가 되도 계속이동
			if (transform.position.x < 4.0f && BaseGame.isTutorial == false)	// 무한으로
			{
				m_isActiveRoad = true;
				StartCoroutine(addmap());
				// The flag is cleared again at once, so every later call while x stays under 4
				// starts another addmap.
				m_isActiveRoad = false;
			}
		}
    }

	IEnumerator addmap()
	{
		BaseGame.boardcontrol.Add_MapData();
		yield return 0;
	}
}
