/*
 * Builds and scrolls the running course out of map chunks. Init_Board loads chunk layouts from
 * files into LoadInfo arrays for the current game type and places the first chunk with Load_Map.
 * After that, Add_MapData picks each next chunk through Get_MapIndex, whose Set_MapIndex call
 * steps the level using the m_maploaddata table. Load_Data turns each chunk entry into a pooled or
 * newly instantiated object, shifted right of the previous chunk. Created objects are registered
 * by tag in per-kind lists, and while map action is on, FixedUpdate moves them all each step;
 * Clear_GameObject and Clear_MapData return objects to their inactive state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Board_Control : MonoBehaviour {
	/// <summary>
	/// Per-kind lists of registered board objects, filled by Resist_BoardGameobject and walked by
	/// Move_Obejct on every pass; only the road and item lists are public.
	/// </summary>
	public List<game_road>		list_road = new List<game_road>();
	private List<game_deco>		list_deco = new List<game_deco>();
	private List<game_wall>		list_wall = new List<game_wall>();
	private List<game_trap>		list_trap = new List<game_trap>();
	private List<game_cannon>	list_cannon = new List<game_cannon>();
	public List<game_item>		list_item = new List<game_item>();
	private List<game_event>	list_event = new List<game_event>();

	private readonly int m_mapDungeonDataCnt = 10;		//던젼 맵 데이터 갯수
	private readonly int m_mapFirstDataCnt = 5;			//첫 맵 데이터 갯수
	private readonly int m_maplevelDataMaxCnt = 15;		//레벨별 맵 데이터 최대갯수 idx
	private readonly int m_maplevelGapDataCnt = 50;	    //레벨별 맵 데이터 gap
	private readonly int m_maplevelIndexDataCnt = 100;	//레벨별 맵 데이터 idx  1레벨 맵idx 100, 2레벨 맵idx 200, 3레벨 맵idx 300

	/// <summary>
	/// load_map_type is the chunk chosen within a level block by Get_MapIndex; load_map_index
	/// counts chunks already played at the current level.
	/// </summary>
	int load_map_type, load_map_index;
	/// <summary>
	/// m_loadinfo holds stage and endless chunks in blocks of m_maplevelGapDataCnt slots per level,
	/// m_start_loadinfo the easy opening chunks, m_dungeon_loadinfo the dungeon chunks.
	/// </summary>
	LoadInfo[] m_loadinfo, m_start_loadinfo, m_dungeon_loadinfo;

	public GameObject create_road, create_deco, create_item, create_event;
	public GameObject[] create_wall, create_trap, create_cannon;
	public GameObject Garbage_Parent;
	
	public game_mapload_collier MapLoad_Collier;
				
	private LoadInfo	loadinfo;
	private bool		isFirst = false, m_ismapAction=false;
	public bool			isStart = false;
	//! 맵 데이터들.
	private int[,] m_maploaddata = 
	{
		{ 5, 4, 3, 1, 1, 1 }, 
		{ 4, 3, 2, 1, 1, 1 }, 
		{ 3, 2, 2, 1, 1, 1 }, 
		{ 2, 3, 2, 1, 1, 1 }, 
		{ 1, 2, 3, 1, 1, 1 }, 
		{ 1, 4, 3, 1, 1, 1 }, 
		{ 1, 4, 3, 1, 1, 1 }, 
		{ 1, 3, 3, 1, 1, 1 }, 
		{ 1, 3, 3, 1, 1, 1 }, 
		{ 1, 3, 3, 1, 1, 1 }, 
		{ 0, 2, 3, 1, 1, 1 }, 
		{ 0, 2, 3, 1, 1, 1 }, 
		{ 0, 2, 3, 1, 1, 1 }, 
		{ 0, 2, 3, 1, 1, 1 }, 
		{ 0, 2, 3, 1, 1, 1 }, 
		{ 0, 2, 2, 2, 1, 1 }, 
		{ 0, 2, 2, 2, 1, 1 }, 
		{ 0, 2, 2, 2, 1, 1 }, 
		{ 0, 2, 2, 2, 2, 1 }, 
		{ 0, 2, 2, 2, 2, 1 }, 
		{ 0, 2, 2, 3, 2, 1 }, 
		{ 0, 1, 2, 3, 2, 1 }, 
		{ 0, 1, 2, 3, 2, 1 }, 
		{ 0, 1, 2, 3, 2, 1 }, 
		{ 0, 1, 2, 3, 2, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 2, 3, 3, 1 }, 
		{ 0, 0, 1, 3, 3, 1 }, 
		{ 0, 0, 1, 3, 4, 1 }, 
		{ 0, 0, 1, 3, 4, 1 }, 
		{ 0, 0, 1, 3, 4, 1 }, 
		{ 0, 0, 1, 3, 4, 1 }, 
		{ 0, 0, 0, 3, 5, 1 }, 
		{ 0, 0, 0, 3, 5, 1 }, 
		{ 0, 0, 0, 3, 5, 1 },
	};
	/// <summary>
	/// In endless mode this selects the m_maploaddata row in place of the stage; the table has 42
	/// rows and 6 level columns, so 41 picks the last row {0,0,0,3,5,1}.
	/// </summary>
	public int EndlessState = 1;
	/// <summary>
	/// Get_MapIndex advances the level count and picks the slot first. A slot not yet filled is
	/// loaded from its file on demand, then placed with isFirst false so it lands after the
	/// previous chunk.
	/// </summary>
	public void Add_MapData()
	{
		int _idx = 0;
		_idx = Get_MapIndex(BaseGame.game_stage);
		if(BaseGame.game_type == GAME_TYPE.DUNGEON)
		{
			if(m_dungeon_loadinfo[_idx].isload)
			{
				Load_Map(m_dungeon_loadinfo[_idx], false);
			}
			else
			{
				// Dungeon files are named by slot, e.g. slot 3 reads map_d_003.
				m_dungeon_loadinfo[_idx] = Util_Map.Load_fileData(string.Format("map_d_{0:000}", _idx), true);
				Load_Map(m_dungeon_loadinfo[_idx], false);
			}
		}
		else if(BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			print(BaseGame.gamespeed + "gamespeed");
			// Score bands choose the row: below 6000 a row from 1 to 4, below 15000 a row from 6
			// to 9 (Unity's integer Random.Range excludes the maximum), otherwise row 41.
			// EndlessState changes after Get_MapIndex has already run, so a new row first affects
			// the next chunk.
			if(Util_Game.Get_TotalScore() < 6000)
				EndlessState = UnityEngine.Random.Range(1, 5);
			else if(Util_Game.Get_TotalScore() < 15000)
				EndlessState = UnityEngine.Random.Range(6, 10);
			else
				EndlessState = 41;

			if(m_loadinfo[_idx].isload)
			{
				Load_Map(m_loadinfo[_idx], false);
			}
			else
			{
				// Rows above 40 read the level-5 files, matching the 5 * m_maplevelGapDataCnt slot
				// from Get_MapIndex. The format map_{0:0}{1:00} with level 2 and type 7 gives
				// map_207, the same file Init_Board stores in slot 2*50+7 = 107.
				if(EndlessState > 40)
					m_loadinfo[_idx] = Util_Map.Load_fileData(string.Format("map_{0:0}{1:00}", 5, load_map_type), true);
				else
					m_loadinfo[_idx] = Util_Map.Load_fileData(string.Format("map_{0:0}{1:00}", BaseGame.load_map_level, load_map_type), true);
				Load_Map(m_loadinfo[_idx], false);
			}
		}
		else
		{
			if(m_loadinfo[_idx].isload)
			{
				// Stages 0 to 2 place a random easy opening chunk (index 0 to 4) instead of the
				// chosen slot, though Get_MapIndex still advanced the counters.
				if(BaseGame.game_stage < m_mapFirstDataCnt-2)
					Load_Map(m_start_loadinfo[UnityEngine.Random.Range(0, m_mapFirstDataCnt)], false);
				else
					Load_Map(m_loadinfo[_idx], false);
				print("LoadMap" + _idx);
			}
			else
			{
				m_loadinfo[_idx] = Util_Map.Load_fileData(string.Format("map_{0:0}{1:00}", BaseGame.load_map_level, load_map_type), true);
				Load_Map(m_loadinfo[_idx], false);
			}
		}

		// In fight-house play, every new chunk sends the fight id, current total score, the string
		// false and WhichFight as a package with code 10004.
		if (Globle.isFightHouse)
		{
			string content = string.Format("[{0},{1},{2},{3}]", Globle.FightID, Util_Game.Get_TotalScore(), "false", Data_NetWork.Instance.fight_info.WhichFight);
			NetSocket.GetInstance().SendMessage(NetPackage.CombinationPackage(content, 10004));
		}
	}
	void Start () 
	{
		// Runs Load_Data once at startup with the loadinfo field as it stands, before any Load_Map
		// call.
		StartCoroutine(Load_Data());
	}

	IEnumerator Load_Data()
	{	
		// Reads the field set by Load_Map, so Load_Map must assign loadinfo before it starts this
		// coroutine.
		int _count =  loadinfo.count;
		float _maxposx=0.0f;
		Vector3[] _pos=null;
		Vector3[] _scale=null;	
			
		// Finds the chunk's right edge: the largest x among its parts, ignoring any at 100 or
		// beyond, and never below 0.
		for(int i=0; i<_count; i++)
		{
			if(_maxposx < loadinfo.pos[i,0] && loadinfo.pos[i,0] < 100.0f)
				_maxposx = loadinfo.pos[i,0];
		}

		// The gap between chunks is 2.4 to 2.5 units, or a fixed 1.7 at level 0.
		float _mapgap = 2.3f + UnityEngine.Random.Range(0.1f, 0.2f);
		if(BaseGame.load_map_level == 0)
			_mapgap = 1.7f;

		// This offset is added to every x in the chunk. The first chunk stays at 0; otherwise the
		// offset is 4 + gap, cut to right edge + gap when the edge is smaller. Example: gap 2.45
		// and edge 3 give 6.45 > 3, so the offset becomes 5.45.
		float _plusposx = 4+_mapgap;
		if(isFirst == true)
			_plusposx = 0.0f;
		else
		{
			if(_plusposx > _maxposx)
				_plusposx = _maxposx + _mapgap;
		}
				
		bool _iscreate = true;

		for(int i=0; i<_count; i++)
		{	
			_iscreate = true;
			_pos = null;
			_scale = null;
			// Column 2 of data is the number of sub-parts; their positions and scales come from
			// subpos and subscale, and a count of 0 passes null arrays.
			if(loadinfo.data[i,2] > 0)
			{
				_pos = new Vector3[loadinfo.data[i, 2]];
				_scale = new Vector3[loadinfo.data[i, 2]];
				for(int k=0; k<loadinfo.data[i, 2]; k++)
				{
					_pos[k].x = loadinfo.subpos[i, k, 0];
					_pos[k].y = loadinfo.subpos[i, k, 1];
					_pos[k].z = loadinfo.subpos[i, k, 2];

					_scale[k].x = loadinfo.subscale[i, k, 0];
					_scale[k].y = loadinfo.subscale[i, k, 1];
					_scale[k].z = loadinfo.subscale[i, k, 2];
				}
			}
			

			if(_iscreate)
			{
				// Columns 0 and 1 of data give the object kind and its type within that kind.
				Create_GameObject((OBJ_KIND)loadinfo.data[i,0], loadinfo.data[i,1],
				                  new Vector3((loadinfo.pos[i,0]+_plusposx), loadinfo.pos[i,1], loadinfo.pos[i,2]), 
				                  new Vector3(loadinfo.scale[i,0], loadinfo.scale[i,1], loadinfo.scale[i,2]), _pos, _scale);
			}
		}
		
		// Moves the load trigger to this chunk's shifted right edge, e.g. edge 3 plus offset 5.45
		// puts it at x 8.45.
		if(MapLoad_Collier != null)
			MapLoad_Collier.Set_Position(new Vector3(_maxposx + _plusposx, 0, 0));
		
		// All of this coroutine's work runs before its first yield, so in Unity this reset happens
		// before the StartCoroutine call in Load_Map returns.
		isStart = false;
		yield return 0;
	}
	void Load_Map(LoadInfo loadinfo, bool _isFirst)
	{
		// The field must be set before the coroutine starts, because Load_Data reads it rather
		// than a parameter.
		this.loadinfo = loadinfo;
		isFirst = _isFirst;
		isStart = true;

		StartCoroutine(Load_Data());
	}
	/// <summary>
	/// Takes a pooled object first. A new instance is registered in the lists so that it moves.
	/// Decorations are skipped when the quality option is off.
	/// </summary>
	public void Create_GameObject(OBJ_KIND _sel_kind, int _seltype, Vector3 _pos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale)
	{
		if (SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.QUALITY] == false && _sel_kind == OBJ_KIND.DECO)
			return;


		GameObject _obj = BaseGame.garbagecontrol.Request_GameObject(_sel_kind, _scale);
		if(_obj == null)
		{
			GameObject _newobj = Get_GameObject(_sel_kind, _seltype);
			_obj = GameObject.Instantiate(_newobj) as GameObject;
			Resist_BoardGameobject(_obj);
		}
		if(_obj != null)
		{
			// Util_Map.Set_GameObject applies the type, position, scale and sub-parts to pooled
			// and new objects alike.
			Util_Map.Set_GameObject(_obj, _seltype, _pos, _scale, _subpos, _subscale);
		}
		else
		{
			Debug.LogWarning("NULL Create_GameObject = " + _sel_kind + " SCALE = " + _pos);
		}
	}
	/// <summary>
	/// Uses the same pool-then-instantiate path as Create_GameObject, but without the quality
	/// check. The item is parented under the root for its tag and built by
	/// game_item.Create_ObjectNow, with the type cast to MAPITEM_TYPE.
	/// </summary>
	public void Create_GameItem(OBJ_KIND _sel_kind, int _seltype, Vector3 _pos, Vector3 _scale)
	{
		GameObject _obj = BaseGame.garbagecontrol.Request_GameObject(_sel_kind, _scale);
		if(_obj == null)
		{
			GameObject _newobj = Get_GameObject(_sel_kind, _seltype);
			_obj = GameObject.Instantiate(_newobj) as GameObject;
			Resist_BoardGameobject(_obj);
		}
		if(_obj != null)
		{
			game_item _item = _obj.GetComponent<game_item>();
			_obj.transform.parent = Util_Map.Get_RootTransform(_obj.tag);
			_item.Create_ObjectNow((MAPITEM_TYPE)_seltype, _pos, _scale);
		}
		else
		{
			Debug.LogWarning("NULL Create_GameObject = " + _sel_kind + " SCALE = " + _pos);
		}
	}
	/// <summary>
	/// Walls, traps and cannons index their prefab arrays by type, the other kinds share one prefab
	/// each, and unlisted kinds give null.
	/// </summary>
	GameObject Get_GameObject(OBJ_KIND _kind, int _seltype)
	{
		switch(_kind)
		{
			case OBJ_KIND.ROAD: return create_road;
			case OBJ_KIND.DECO: return create_deco;
			case OBJ_KIND.WALL: return create_wall[_seltype];
			case OBJ_KIND.TRAP: return create_trap[_seltype];
			case OBJ_KIND.CANNON: return create_cannon[_seltype];
			case OBJ_KIND.ITEM: return create_item;
			case OBJ_KIND.EVENT: return create_event;
		}
		return null;
	}
	public void Local_Start()
	{
		Resist_BoardList();
	}
	/// <summary>
	/// Rebuilds the lists from scratch by clearing them, then registering each scene object that
	/// carries one of Util_Map's object tags.
	/// </summary>
	public void Resist_BoardList()
	{
		list_road.Clear();
		list_deco.Clear();
		list_wall.Clear();
		list_trap.Clear();
		list_cannon.Clear();
		list_item.Clear();
		list_event.Clear();
		
		string[] _tag_array = Util_Map.Get_ObjectArrayTag();
		for(int i=0; i<_tag_array.Length; i++)
		{
			GameObject[] _object = GameObject.FindGameObjectsWithTag(_tag_array[i]);
			
			foreach(GameObject _obj in _object)
			{
				Resist_BoardGameobject(_obj);
			}
		}
	}
	/// <summary>
	/// Adds the object's game script to the list for its tag; tags outside these seven kinds are
	/// ignored.
	/// </summary>
	public void Resist_BoardGameobject(GameObject _gameobject)
	{
		switch(_gameobject.tag)
		{
			case "deco": 	list_deco.Add((game_deco)Util_Map.Get_GameScript(_gameobject));		break;
			case "wall": 	list_wall.Add((game_wall)Util_Map.Get_GameScript(_gameobject));		break;
			case "road": 	list_road.Add((game_road)Util_Map.Get_GameScript(_gameobject));		break;
			case "item": 	list_item.Add((game_item)Util_Map.Get_GameScript(_gameobject));		break;
			case "trap": 	list_trap.Add((game_trap)Util_Map.Get_GameScript(_gameobject));		break;
			case "cannon":  list_cannon.Add((game_cannon)Util_Map.Get_GameScript(_gameobject));	break;
			case "event": 	list_event.Add((game_event)Util_Map.Get_GameScript(_gameobject));	break;
		}
	}
	/// <summary>
	/// With _isloaddata true, fills the chunk arrays for the current game type and places the first
	/// chunk; with false, it only resets map data, theme, parent and counters.
	/// </summary>
	public void Init_Board(bool _isloaddata)
	{
		if(_isloaddata)
		{	
			// Dungeon slots are loaded only while the array is null, so they are kept for later
			// calls.
			if(BaseGame.game_type == GAME_TYPE.DUNGEON && m_dungeon_loadinfo == null)
			{
				m_dungeon_loadinfo = new LoadInfo[m_mapDungeonDataCnt];
				for(int i=0; i<m_mapDungeonDataCnt; i++)
				{
					if(m_dungeon_loadinfo[i].isload)
						continue;
						
					m_dungeon_loadinfo[i] = Util_Map.Load_fileData(string.Format("map_d_{0:000}", i), true);
				}
			}
			else if(BaseGame.game_type == GAME_TYPE.ENDLESS)
			{
				// Endless mode rebuilds the array on every call: 50 slots for each of the 6
				// levels, 300 in all, with the first 15 of each level loaded. Slot i*50+j reads
				// file i*100+j, so level 1, chunk 4 fills slot 54 from map_104.
				m_loadinfo = new LoadInfo[m_maplevelGapDataCnt * m_maploaddata.GetLength(1)];
				int _load_idx = 0;
				int _idx = 0;
				for(int i=0; i<m_maploaddata.GetLength(1); i++)
				{
					for(int j=0; j<m_maplevelDataMaxCnt; j++)
					{
						_idx = i * m_maplevelGapDataCnt + j;
						_load_idx = i * m_maplevelIndexDataCnt + j;

						if(m_loadinfo[_idx].isload)
							continue;
						
						m_loadinfo[_idx] = Util_Map.Load_fileData(string.Format("map_{0:000}", _load_idx), true);
					}
				}
					
				// Easy opening chunks are loaded for stages below 5, although Add_MapData and the
				// placement below use them only below stage 3.
				if(BaseGame.game_stage < m_mapFirstDataCnt)
				{
					m_start_loadinfo = new LoadInfo[m_mapFirstDataCnt];
					for(int i=0; i<m_mapFirstDataCnt; i++)
					{
						if(m_start_loadinfo[i].isload)
							continue;
							
						m_start_loadinfo[i] = Util_Map.Load_fileData(string.Format("map_easy_{0:000}", i), true);
					}
				}
			}
			else
			{
				// Stage mode loads the same layout as endless, but only when the array does not
				// exist yet.
				if(m_loadinfo == null)
				{
					m_loadinfo = new LoadInfo[m_maplevelGapDataCnt * m_maploaddata.GetLength(1)];
					int _load_idx = 0;
					int _idx = 0;
					for(int i=0; i<m_maploaddata.GetLength(1); i++)
					{
						for(int j=0; j<m_maplevelDataMaxCnt; j++)
						{
							_idx = i * m_maplevelGapDataCnt + j;
							_load_idx = i * m_maplevelIndexDataCnt + j;
							
							if(m_loadinfo[_idx].isload)
								continue;
								
							m_loadinfo[_idx] = Util_Map.Load_fileData(string.Format("map_{0:000}", _load_idx), true);
						}
					}

					if(BaseGame.game_stage < m_mapFirstDataCnt)
					{
						m_start_loadinfo = new LoadInfo[m_mapFirstDataCnt];
						for(int i=0; i<m_mapFirstDataCnt; i++)
						{
							if(m_start_loadinfo[i].isload)
								continue;
								
							m_start_loadinfo[i] = Util_Map.Load_fileData(string.Format("map_easy_{0:000}", i), true);
						}
					}
				}
			}
		}
		
		Util_Map.Init_MapData();
		Util_Game.Set_GameThema();
		
		// The tutorial scene skips map parent creation, counter reset and chunk placement.
		if(Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
		{
			// A result of -1 from Create_MapParent(0) leads to the existing Map_0 children being
			// cleared.
			if(Util_Map.Create_MapParent(0)==-1)
			{
				Clear_MapData();
			}
			
			// The level and index go back to 0 before the first Get_MapIndex call below.
			init_MapIndex();
			
			if(_isloaddata)
			{
			    if(BaseGame.game_type == GAME_TYPE.DUNGEON)
			   {
				Load_Map(m_dungeon_loadinfo[Get_MapIndex(BaseGame.game_stage)], true);
				}
				else if(BaseGame.game_type == GAME_TYPE.ENDLESS)
				{
					// Endless play restarts at table row 1 and reports a score of 0 to the fight
					// server.
					EndlessState = 1;
					if (Globle.isFightHouse)
					{
						string content = string.Format("[{0},{1},{2},{3}]", Globle.FightID, 0,"false",Data_NetWork.Instance.fight_info.WhichFight);
						NetSocket.GetInstance().SendMessage(NetPackage.CombinationPackage(content, 10004));
					}
					Load_Map(m_loadinfo[Get_MapIndex(EndlessState)], true);
				}else
				{
					if(BaseGame.game_stage < m_mapFirstDataCnt-2)
					{
						Load_Map(m_start_loadinfo[UnityEngine.Random.Range(0, m_mapFirstDataCnt)], true);
					}
					else
					{
						Load_Map(m_loadinfo[Get_MapIndex(BaseGame.game_stage)], true);
					}
				}
			}
		}
	}
	void init_MapIndex()
	{
		BaseGame.load_map_level = 0;
		load_map_index = 0;
	}
	/// <summary>
	/// Counts chunks played at the current level. The row of m_maploaddata is the stage (or
	/// EndlessState) and the column is the level. Once the count passes that cell, the level goes
	/// up and the sky advances. A cell of 0 therefore lasts one chunk. Row 0, {5,4,3,1,1,1}, gives
	/// 5 chunks at level 0, then 4 at level 1, and so on.
	/// </summary>
	void Set_MapIndex()
	{
		// The index is raised before the comparison and restarts at 1 on a level change, so a cell
		// of 4 keeps four chunks at that level. The sky colour advances with each level change.
		load_map_index++;
		if(BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			if(load_map_index > m_maploaddata[EndlessState,BaseGame.load_map_level])
			{
				load_map_index = 1;
				BaseGame.bgcontrol.Set_SkyColor(BaseGame.bgcontrol.Get_SkyIndex()+1, true);
				BaseGame.load_map_level ++;
				// Past the last column (level 5) the level wraps back to 3, so later play cycles
				// through levels 3, 4 and 5.
				if(BaseGame.load_map_level > m_maploaddata.GetLength(1)-1)
				{
					BaseGame.load_map_level = m_maploaddata.GetLength(1)-3;
				}
			}					
		}
		else
		{
			// Stage mode reads the row for BaseGame.game_stage, so the stage must fall within the
			// table's 42 rows.
			if(load_map_index > m_maploaddata[BaseGame.game_stage,BaseGame.load_map_level])
			{
				load_map_index = 1;
				BaseGame.bgcontrol.Set_SkyColor(BaseGame.bgcontrol.Get_SkyIndex()+1, true);
				BaseGame.load_map_level ++;
				if(BaseGame.load_map_level > m_maploaddata.GetLength(1)-1)
				{
					BaseGame.load_map_level = m_maploaddata.GetLength(1)-3;
				}
			}					
		}
	}
	/// <summary>
	/// Returns the LoadInfo slot for the next chunk and stores the chosen type in load_map_type.
	/// The argument is not read; the branches use BaseGame.game_stage and EndlessState directly.
	/// </summary>
	int Get_MapIndex(int _stage)
	{
		if(BaseGame.game_type == GAME_TYPE.DUNGEON)
		{
			// The dungeon slot is the type alone, drawn by Util.Except_Random between 0 and
			// m_mapDungeonDataCnt, given the previous type.
			load_map_type = Util.Except_Random(0, m_mapDungeonDataCnt, load_map_type);
			return load_map_type;
		}
		else if(BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			Set_MapIndex();
			load_map_type = Util.Except_Random(0, m_maplevelDataMaxCnt, load_map_type);
			// Example: level 2 and type 7 give slot 2*50+7 = 107. Rows above 40 always use the
			// level-5 block, e.g. slot 257 for type 7.
			if(EndlessState > 40)
				return 5 * m_maplevelGapDataCnt + load_map_type;
			else 
				return BaseGame.load_map_level * m_maplevelGapDataCnt + load_map_type;
		}
		else
		{
			Set_MapIndex();
			load_map_type = Util.Except_Random(0, m_maplevelDataMaxCnt, load_map_type);
			// Stages below 5 stay in the level-0 block whatever the level; stages below 2 also
			// redraw the type with bounds 0 and 5.
			if(BaseGame.game_stage < 5)
			{
				if(BaseGame.game_stage < 2)
				{
					load_map_type = Util.Except_Random(0, 5, load_map_type); 
					return 0 * m_maplevelGapDataCnt + load_map_type;
				}
				else
					return 0 * m_maplevelGapDataCnt + load_map_type;
			}
			else
				return BaseGame.load_map_level * m_maplevelGapDataCnt + load_map_type;
		}
	}
	/// <summary>
	/// Finds Map_0 and sets each child whose tag Util_Map recognises back to its inactive state.
	/// </summary>
	void Clear_MapData()
	{
		GameObject _map_parent = GameObject.Find("Map_" + 0);
		
		string[] _tag_array = Util_Map.Get_ObjectArrayTag();
		for(int j=0; j<_tag_array.Length; j++)
		{
			Transform[] allChildren = _map_parent.GetComponentsInChildren<Transform>();
			
			foreach(Transform child in allChildren)
			{
				if(Util_Map.Get_ObjectTagindex(child.tag) > -1)
				{
					Clear_GameObject(child.gameObject);
				}
			}
		}
	}
	

	/// <summary>
	/// Each kind is switched to INACTIVE only when it is not already there; roads, decos, traps,
	/// cannons and events are also reset to their first type.
	/// </summary>
	public void Clear_GameObject(GameObject _gameobj)
	{	
		switch(_gameobj.tag)
		{
		case "road":
			{
				game_road _road = _gameobj.GetComponent<game_road>();
				if(_road.State != OBJ_STATE.INACTIVE)
				{
					_road.Change_State(ROAD_TYPE.ROAD_TYPE_01, OBJ_STATE.INACTIVE);
				}
			}
			break;
		case "deco":
			{
				game_deco _deco = _gameobj.GetComponent<game_deco>();
				if(_deco.State != OBJ_STATE.INACTIVE)
					_deco.Change_State(DECO_TYPE.DECO_TYPE_01, OBJ_STATE.INACTIVE);
			}
			break;
		case "wall":
			{
				game_wall _wall = _gameobj.GetComponent<game_wall>();
				if(_wall.State != WALL_STATE.INACTIVE)
					_wall.Change_State(WALL_STATE.INACTIVE);
			}
			break;
		case "trap":
			{
				game_trap _trap = _gameobj.GetComponent<game_trap>();
				if(_trap.State != TRAP_STATE.INACTIVE)
				{
					_trap.Change_State(TRAP_TYPE.TRAP_TYPE_01, TRAP_STATE.INACTIVE);
				}
			}
			break;
		case "cannon":
			{
				game_cannon _cannon = _gameobj.GetComponent<game_cannon>();
				if(_cannon.State != CANNON_STATE.INACTIVE)
				{
					_cannon.Change_State(CANNON_TYPE.CANNON_TYPE_01, CANNON_STATE.INACTIVE);
				}
			}
			break;
		case "item":
			{
				game_item _item = _gameobj.GetComponent<game_item>();
				if(_item.State != ITEM_STATE.INACTIVE)
					_item.Change_State(ITEM_STATE.INACTIVE);
			}
			break;
		case "event":
			{
				game_event _event = _gameobj.GetComponent<game_event>();
				if(_event.State != OBJ_STATE.INACTIVE)
				{
					_event.Change_State(EVENT_TYPE.EVENT_TYPE_01, OBJ_STATE.INACTIVE);
				}
			}
			break;
		}
	}
	/// <summary>
	/// Activates every registered road, wall, deco and event for the tutorial; traps, cannons and
	/// items keep their state.
	/// </summary>
	public void Set_Obejct_Tutorial()
	{ 
		for(int i=0; i<list_road.Count; i++)
			list_road[i].Change_State(OBJ_STATE.ACTIVE);
		
		for(int i=0; i<list_wall.Count; i++)
			list_wall[i].Change_WallState(WALL_STATE.ACTIVE);
		
		for(int i=0; i<list_deco.Count; i++)
			list_deco[i].Change_State(OBJ_STATE.ACTIVE);

		for(int i=0; i<list_event.Count; i++)
			list_event[i].Change_State(OBJ_STATE.ACTIVE);
	}
	/// <summary>
	/// While map action is on and the game is not paused, starts one Move_Obejct pass per physics
	/// step.
	/// </summary>
	void FixedUpdate()
	{
		if (BaseGame.isPause)
			return;

		if(m_ismapAction)
			StartCoroutine(Move_Obejct());
	}
	internal static Vector3 endPosition = new Vector3(11f,11f,0);
	public void Action_MapMove(bool _isAction)
	{
		m_ismapAction = _isAction;
	}

	/// <summary>
	/// Another way to drive movement: starts a pass about every 0.01 seconds, skipping paused
	/// frames, and loops until the coroutine is stopped.
	/// </summary>
	public IEnumerator Coroutine_MapMove()
	{
		while(true)
		{
			if(!BaseGame.isPause)
			{
				StartCoroutine(Move_Obejct());
			}
			yield return new WaitForSeconds(0.01f);
		}
	}
	/// <summary>
	/// Moves objects only during play, after a clear or in the tutorial, and never at zero game
	/// speed. Items advance through Local_Update instead of Move_Block, and the load trigger moves
	/// with the blocks.
	/// </summary>
	IEnumerator Move_Obejct()
	{
		if(BaseGame.game_state == GAME_STATE.GAME || BaseGame.game_state == GAME_STATE.GAME_CLEAR || BaseGame.isTutorial)
		{
			if(BaseGame.gamespeed != 0)
			{
			    int i=0;
				for(i=0; i<list_road.Count; i++)
					list_road[i].Move_Block();
				
				
				for(i=0; i<list_deco.Count; i++)
					list_deco[i].Move_Block();
				
				for(i=0; i<list_wall.Count; i++)
					list_wall[i].Move_Block();
				
				for(i=0; i<list_trap.Count; i++)
					list_trap[i].Move_Block();
				
				for(i=0; i<list_cannon.Count; i++)
					list_cannon[i].Move_Block();

				for(i=0; i<list_item.Count; i++)
					list_item[i].Local_Update();
				
				for(i=0; i<list_event.Count; i++)
					list_event[i].Move_Block();
				
				
				if(MapLoad_Collier != null)
					MapLoad_Collier.Move_Block();
			}
		}
		yield return 0;
	}

}
