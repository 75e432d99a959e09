/*
 * Pools reusable scene objects by kind, hands them out and takes them back. Local_Start must run
 * first: it builds one list per road, item and wall root, resets the return counters and fills
 * every list from the objects already placed under the roots. Request_GameObject removes and
 * returns an object from the list for a kind; for road, wall and item it also picks a local-scale
 * bucket. Recive_GameObject puts an object back into that list, reparents it under the matching
 * root and lines it up along local x.
 */
using UnityEngine;
using System.Collections.Generic;



public class Garbage_Control: MonoBehaviour
{
    /// <summary>
    /// Returned roads are parented under the root whose index equals their scale bucket, and
    /// list_road is sized by this array, so it needs one root for each bucket Get_RoadIndex can
    /// return (0 to 5).
    /// </summary>
    public GameObject[] 		root_road;
    /// <summary>
    /// Parents for deco, trap, cannon and event objects. Regist_GameObject reads the first
    /// tags.Length roots, and Recive_GameObject picks one by Util_Map.Get_ObjectTagindex.
    /// </summary>
    public GameObject[] 		root_obj;
    public GameObject[] 		root_item;
    public GameObject[] 		root_wall;


    [HideInInspector]
    public List<GameObject> []    	list_road;
    [HideInInspector]
    public List<GameObject>     	list_deco = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> []    	list_item;
    [HideInInspector]
    public List<GameObject> []    	list_wall;
    [HideInInspector]
    public List<GameObject>     	list_trap = new List<GameObject>();

    [HideInInspector]
    public List<GameObject>     	list_cannon = new List<GameObject>();
    [HideInInspector]
    public List<GameObject>     	list_event = new List<GameObject>();

    /// <summary>
    /// Return counters, one per kind and shared by all buckets of that kind. Each return steps one
    /// with Update_objcnt, and the value sets the returned object's local x.
    /// </summary>
    private int list_road_cnt;
    private int list_deco_cnt;
    private int list_wall_cnt;
    private int list_trap_cnt;
    private int list_cannon_cnt;
    private int list_item_cnt;
    private int list_event_cnt;

    //	GC

    //OnDestory
    void OnDestroy()
    {
        // Clears each list slot before dropping the array. The loop bound is the root count
        // because Local_Start sized the arrays by it.
        if (list_road != null)
        {
            for (int i = 0; i < root_road.Length; i++)
                list_road[i] = null;

            list_road = null;
        }

        if (list_item != null)
        {
            for (int i = 0; i < root_item.Length; i++)
                list_item[i] = null;

            list_item = null;
        }

        if (list_wall != null)
        {
            for (int i = 0; i < root_wall.Length; i++)
                list_wall[i] = null;

            list_wall = null;
        }
    }

    // 초기화
    public void Local_Start()
    {
        // road 리스트를 root count 만큼 생성
        if (list_road == null)
        {
            // Lists are built only while null, so a repeat call keeps the existing lists and
            // Regist_GameObject adds to them.
            list_road = new List<GameObject>[root_road.Length];

            for (int i = 0; i < root_road.Length; i++)
                list_road[i] = new List<GameObject>();
        }

        // item 리스트를 root count 만큼 생성
        if (list_item == null)
        {
            list_item = new List<GameObject>[root_item.Length];

            for (int i = 0; i < root_item.Length; i++)
                list_item[i] = new List<GameObject>();
        }

        // wall  리스트를 root count 만큼 생성
        if (list_wall == null)
        {
            list_wall = new List<GameObject>[root_wall.Length];

            for (int i = 0; i < root_wall.Length; i++)
                list_wall[i] = new List<GameObject>();
        }
        Init_objcnt();

        // Registration runs after the lists exist, because it indexes them by bucket.
        Regist_GameObject();
    }

    void Update()
    {

    }

    // Get road list
    private List<GameObject> Get_RoadList(Vector3 _scale)
    {
        return list_road[Get_RoadIndex(_scale)];
    }
    /// <summary>
    /// Maps a road's local scale to its bucket, using Unity's Vector3 ==, which allows a tiny float
    /// tolerance. Example: (-0.4, 0.4, 1) gives 1 and (2, 1, 1) gives 5. Any unmatched scale falls
    /// back to 3, sharing the (1, 1, 1) bucket.
    /// </summary>
    private int Get_RoadIndex(Vector3 _scale)
    {
        if (_scale == new Vector3(.4f, .4f, 1f))
            return 0;

        if (_scale == new Vector3(-.4f, .4f, 1f))
            return 1;

        if (_scale == new Vector3(.8f, .4f, 1f))
            return 2;

        if (_scale == new Vector3(1, 1, 1))
            return 3;

        if (_scale == new Vector3(-1f, 1f, 1f))
            return 4;

        if (_scale == new Vector3(2, 1, 1))
            return 5;

        return 3;
    }

    // Get item list
    private List<GameObject> Get_ItemList(Vector3 _scale)
    {
        return list_item[Get_ItemIndex(_scale)];
    }
    /// <summary>
    /// Only scale (0.5, 0.5, 1) goes to bucket 1 and every other item goes to bucket 0, so
    /// root_item needs two entries.
    /// </summary>
    private int Get_ItemIndex(Vector3 _scale)
    {
        if (_scale == new Vector3(.5f, .5f, 1f))
            return 1;

        return 0;
    }

    // Get wall list
    private List<GameObject> Get_WallList(Vector3 _scale)
    {
        return list_wall[Get_WallIndex(_scale)];
    }
    /// <summary>
    /// Only scale (0.4, 0.4, 1) goes to bucket 1; every other wall goes to bucket 0.
    /// </summary>
    private int Get_WallIndex(Vector3 _scale)
    {
        if (_scale == new Vector3(.4f, .4f, 1f))
            return 1;

        return 0;
    }

	private void Regist_GameObject()
    {
		// The loop counts tags but indexes root_obj, so root_obj needs at least as many entries as
		// this array.
		string[] 	tags = Util_Map.Get_ObjectArrayTag();
		for (int k = 0; k < tags.Length; k++)
		{
			// GetComponentsInChildren also returns the root's own Transform and deeper
			// descendants, so a root carrying a matching tag is pooled too.
			Transform[] children = root_obj[k].GetComponentsInChildren<Transform>();

			foreach (Transform child in children)
			{
				// Objects whose tag matches none of these cases are not pooled.
				switch (child.tag)
				{
				case "deco":	list_deco.Add(child.gameObject);		break;
				case "trap":	list_trap.Add(child.gameObject);		break;
                case "cannon": list_cannon.Add(child.gameObject); break;
                case "event": list_event.Add(child.gameObject); break;
				}
			}
        }


        //회귀
        for (int k = 0; k < root_road.Length; k++)
        {
            Transform[] children = root_road[k].GetComponentsInChildren<Transform>();

            foreach (Transform child in children)
            {
                switch (child.tag)
                {
                    // Roads are sorted by their own scale, not by which root holds them.
                    case "road": Get_RoadList(child.localScale).Add(child.gameObject); break;
                }
            }
        }

        //회귀
        for (int k = 0; k < root_item.Length; k++)
        {
            Transform[] children = root_item[k].GetComponentsInChildren<Transform>();

            foreach (Transform child in children)
            {
                switch (child.tag)
                {
                    case "item": Get_ItemList(child.localScale).Add(child.gameObject); break;
                }
            }
        }

        //회귀
        for (int k = 0; k < root_wall.Length; k++)
        {
            Transform[] children = root_wall[k].GetComponentsInChildren<Transform>();

            foreach (Transform child in children)
            {
                switch (child.tag)
                {
                    case "wall": Get_WallList(child.localScale).Add(child.gameObject); break;
                }
            }
        }
    }

    //	PUBLIC


    //	GC

    //Request 	GameObject	
    public GameObject	Request_GameObject( OBJ_KIND _objkind, Vector3 _scale)
    {
        GameObject _obj = null;
		int listcnt = 0;
        switch (_objkind)
        {
            case OBJ_KIND.ROAD:
                {
					List<GameObject> list = Get_RoadList(_scale);

					// Takes from the end of the bucket, so removal shifts nothing. Because
					// Recive_GameObject appends, the most recently returned road is reused first.
					if (list.Count > 0)
					{
						listcnt = (list.Count - 1);
		                _obj = list[listcnt];
						list.RemoveAt(listcnt);
					}
                }
                break;

            case OBJ_KIND.DECO:
                {
                    // Deco, trap, cannon and event take from the front, so the oldest returned
                    // object is reused first; RemoveAt(0) shifts the rest down.
                    if (list_deco.Count > 0)
                    {
                        _obj = list_deco[0];
                        list_deco.RemoveAt(0);
                    }
                }
                break;

            case OBJ_KIND.WALL:
                {
					List<GameObject> list = Get_WallList(_scale);

					if (list.Count > 0)
					{
						listcnt = (list.Count - 1);
						_obj = list[listcnt];
						list.RemoveAt(listcnt);
					}
                }
                break;

         	case OBJ_KIND.TRAP:
                {
                    if (list_trap.Count > 0)
					{
						_obj = list_trap[0];
						list_trap.RemoveAt(0);
					}
				}
                break;

            case OBJ_KIND.CANNON:
                {
                    if (list_cannon.Count > 0)
                    {
                        _obj = list_cannon[0];
                        list_cannon.RemoveAt(0);
                    }
                }
                break;

            case OBJ_KIND.ITEM:
                {
					List<GameObject> list = Get_ItemList(_scale);
					if (list.Count > 0)
					{
						listcnt = (list.Count - 1);
						_obj = list[listcnt];
						list.RemoveAt(listcnt);
					}
				}
                break;

            case OBJ_KIND.EVENT:
                {
                    if (list_event.Count > 0)
                    {
                        _obj = list_event[0];
                        list_event.RemoveAt(0);
                    }
                }
                break;
        }
                   
        // Null when the chosen list is empty or the kind has no case here, so callers must handle
        // a null result.
        return _obj;
    }


    private void Init_objcnt()
    {
        list_road_cnt = 0;
        list_deco_cnt = 0;
        list_wall_cnt = 0;
        list_trap_cnt = 0;
        list_cannon_cnt = 0;
        list_item_cnt = 0;
        list_event_cnt = 0;
    }

    /// <summary>
    /// Steps a counter and wraps past 100 back to 0, keeping values in 0 to 100. For example, 99
    /// gives 100 and 100 gives 0.
    /// </summary>
    private int Update_objcnt(int _value)
    {
        if ((_value + 1) > 100)
            return 0;

        return (_value + 1);
    }

    //Recive	GameObject	
    public void Recive_GameObject(GameObject _gameobj, Vector3 _scale)
    {
       	// Serves as the root_obj index for deco, trap, cannon and event. Road, wall and item
       	// overwrite it below with their scale bucket.
       	int startindex = Util_Map.Get_ObjectTagindex(_gameobj.tag);
		int objcnt = 0;
        switch (_gameobj.tag)
        {
            case "road":
				startindex = Get_RoadIndex(_scale);
				List<GameObject> 	roadlist = Get_RoadList(_scale);
                roadlist.Add(_gameobj);
                list_road_cnt = Update_objcnt(list_road_cnt);
                // Roads are spaced two units apart along x: a counter of 3 places the road at x 6.
                objcnt = list_road_cnt * 2;
                break;

            case "deco":
                list_deco.Add(_gameobj);
                list_deco_cnt = Update_objcnt(list_deco_cnt);
                objcnt = list_deco_cnt;
                break;

            case "wall":
				startindex = Get_WallIndex(_scale);
				List<GameObject> 	walllist = Get_WallList(_scale);
                walllist.Add(_gameobj);
                list_wall_cnt = Update_objcnt(list_wall_cnt);
                objcnt = list_wall_cnt;
                break;

          	case "trap":
                list_trap.Add(_gameobj);
                list_trap_cnt = Update_objcnt(list_trap_cnt);
                objcnt = list_trap_cnt;
                break;

            case "cannon":
                list_cannon.Add(_gameobj);
                list_cannon_cnt = Update_objcnt(list_cannon_cnt);
                objcnt = list_cannon_cnt;
                break;

            case "item":
				startindex = Get_ItemIndex(_scale);
				List<GameObject> 	itemlist = Get_ItemList(_scale);
                itemlist.Add(_gameobj);
                list_item_cnt = Update_objcnt(list_item_cnt);
                objcnt = list_item_cnt;
                break;

            case "event":
                list_event.Add(_gameobj);
                list_event_cnt = Update_objcnt(list_event_cnt);
				objcnt = list_event_cnt;
                break;
        }

        // A tag with no case above is still reparented under root_obj at the index Util_Map gives
        // and placed at x 0. It is not added to any list.
        if (_gameobj.tag.Equals("road"))
            _gameobj.transform.parent = root_road[startindex].transform;
        else if (_gameobj.tag.Equals("item"))
            _gameobj.transform.parent = root_item[startindex].transform;
        else if (_gameobj.tag.Equals("wall"))
            _gameobj.transform.parent = root_wall[startindex].transform;
        else
            _gameobj.transform.parent = root_obj[startindex].transform;

        // Lines returned objects up along x under their new parent, at the offset chosen in the
        // switch.
        _gameobj.transform.localPosition = new Vector3(objcnt, 0f, 0f);
    }
}
