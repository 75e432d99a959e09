/*
 * Builds and loads level maps made of tagged objects of seven kinds. Init_MapData allocates the
 * static root_object table. Create_MapParent makes a "Map_N" object with one child per kind and
 * records those children in root_object, in the order Get_ObjectArrayTag returns. Set_GameObject
 * then parents a spawned object under the root for its tag and passes type, position and scale to
 * that kind's component. Load_fileData reads a binary map file into a LoadInfo made of arrays
 * indexed by object.
 */
using System;
using UnityEngine;
using System.IO;

public class Util_Map : MonoBehaviour {

    /// <summary>
    /// Shared by all maps: each Create_MapParent call overwrites the slots, so new objects go under
    /// the map created most recently.
    /// </summary>
    public static GameObject[] root_object;

    public static string m_defaultSavePath = "Assets/Resources/map";

    public static void Init_MapData()
    {
        if (root_object == null)
        {
            // Seven slots, one per tag returned by Get_ObjectArrayTag (the OBJ_KIND order);
            // Create_MapParent fills them in that same order.
            root_object = new GameObject[(int)OBJ_KIND.TOTAL];
        }
    }

    /// <summary>
    /// Returned as object, so callers cast it to the component type for the tag; an unrecognised
    /// tag gives null.
    /// </summary>
    public static object Get_GameScript(GameObject _gameobject)
    {

        switch (_gameobject.tag)
        {
            case "deco":
                return _gameobject.GetComponent<game_deco>();
            case "wall":
                return _gameobject.GetComponent<game_wall>();
            case "road":
                return _gameobject.GetComponent<game_road>();
            case "item":
                return _gameobject.GetComponent<game_item>();
            case "trap":
                return _gameobject.GetComponent<game_trap>();
            case "cannon":
                return _gameobject.GetComponent<game_cannon>();
            case "event":
                return _gameobject.GetComponent<game_event>();
            default:
                return null;
        }
    }
    public static void Set_GameObject(
        GameObject _gameobject,
        int _seltype,
        Vector3 _pos,
        Vector3 _scale,
        Vector3[] _subpos,
        Vector3[] _subscale
        )
    {

        // Parenting happens before the switch, so an object whose tag is not one of the seven
        // fails inside Get_RootTransform and never reaches the default case.
        _gameobject.transform.parent = Get_RootTransform(_gameobject.tag);

        switch (_gameobject.tag)
        {
            case "deco":
                game_deco decoscript = _gameobject.GetComponent<game_deco>();
                decoscript.Create_Object((DECO_TYPE)_seltype, _pos, _scale);
                break;
            // Walls take no type value, so _seltype is ignored here.
            case "wall":
                game_wall wallscript = _gameobject.GetComponent<game_wall>();
                wallscript.Create_WallObject(_pos, _scale);
                break;
            case "road":
                game_road roadscript = _gameobject.GetComponent<game_road>();
                roadscript.Create_Object((ROAD_TYPE)_seltype, _pos, _scale);
                break;
            case "item":
                game_item itemscript = _gameobject.GetComponent<game_item>();
                itemscript.Create_Object((MAPITEM_TYPE)_seltype, _pos, _scale);
                break;
            case "trap":
                game_trap trapscript = _gameobject.GetComponent<game_trap>();
                // The sub-element overload is used only when _subpos is not null, and _subscale is
                // then passed as given.
                if(_subpos == null)
                {
                    trapscript.Create_Object((TRAP_TYPE)_seltype, _pos, _scale);
                }
                else
                {
                    trapscript.Create_Object((TRAP_TYPE)_seltype, _pos, _scale, _subpos, _subscale);
                }
                break;
            case "cannon":
                game_cannon cannonscript = _gameobject.GetComponent<game_cannon>();
                if (_subpos == null)
                {
                    cannonscript.Create_Object((CANNON_TYPE)_seltype, _pos, _scale);
                }
                else
                {
                    cannonscript.Create_Object((CANNON_TYPE)_seltype, _pos, _scale, _subpos, _subscale);
                }

                break;
            case "event":
                game_event eventscript = _gameobject.GetComponent<game_event>();
                eventscript.Create_Object((EVENT_TYPE)_seltype, _pos, _scale);
                break;
            default:

                break;
        }
    }
    /// <summary>
    /// The file is little-endian: an Int16 object count, then for each object three bytes, three
    /// floats of position and three of scale. Those are followed by as many (position, scale) float
    /// triples as the third byte says, with room for three. A local path names a TextAsset under a
    /// Resources "map" folder; otherwise _filepath is opened from disk.
    /// </summary>
    public static LoadInfo Load_fileData(string _filepath, bool _isLocal)
    {
        LoadInfo data = new LoadInfo();


        BinaryReader reader;

        string filepath;
        if (_isLocal)
        {
            filepath = string.Format("map/{0}", _filepath);
        }
        else
        {
            filepath = _filepath;
        }


        if (_isLocal)
        {
            TextAsset _assets = (TextAsset)Resources.Load(filepath, typeof(TextAsset));
            MemoryStream dataStream = new MemoryStream(_assets.bytes);
            reader = new BinaryReader(dataStream);

        }
        else
        {
            FileStream file = File.Open(filepath, FileMode.Open);
            reader = new BinaryReader(file);
        }

        Int16 totalobj = reader.ReadInt16();

        byte[,] objdata = new byte[totalobj, 3];
        float[,] positions = new float[totalobj, 3];
        float[,] scales = new float[totalobj, 3];
        float[,,] subpositions = new float[totalobj, 3, 3];
        float[,,] subscales = new float[totalobj, 3, 3];
        // If a read throws, for example on a truncated file, the empty catch stops parsing and
        // unread entries stay zero; count and isload are still set as for a complete file.
        try
        {
            for (int i = 0; i < totalobj; i++)
            {
                for (int j = 0; j < objdata.GetLength(1); j++)
                {
                    objdata[i, j] = reader.ReadByte();
                }

                for (int k = 0; k < positions.GetLength(1); k++)
                {
                    positions[i, k] = reader.ReadSingle();
                }
                for (int k = 0; k < scales.GetLength(1); k++)
                {
                    scales[i, k] = reader.ReadSingle();
                }
                // objdata[i, 2] is the sub-element count for object i, and subpositions[i, k]
                // holds the three floats of sub-element k.
                for (int k = 0; k < objdata[i, 2]; k++)
                {
                    for (int j = 0; j < subpositions.GetLength(2); j++)
                    {

                        subpositions[i, k, j] = reader.ReadSingle();
                    }

                    for (int j = 0; j < subscales.GetLength(2); j++)
                    {
                        subscales[i, k, j] = reader.ReadSingle();
                    }
                }
            }

        }
        catch { }

        reader.Close();

        data.count = totalobj;
        data.data = objdata;
        data.pos = positions;
        data.scale = scales;
        data.subpos = subpositions;
        data.subscale = subscales;
        data.isload = true;

        return data;
    }

    public static string[] Get_ObjectArrayTag()
    {
        // This order fixes the root_object slot of each tag; a new array is made on each call, so
        // callers may change it freely.
        string[] _tags = { "road",
                "deco",
                "wall",
                "trap", 
                "cannon",
                "item", 
                "event"
        };

        return _tags;
    }

    /// <summary>
    /// With no "Map_0" in the scene, Create_MapParent(0) makes Map_0 with children road_0 through
    /// event_0 and returns 1; if Map_0 already exists, it changes nothing and returns -1.
    /// Init_MapData must run first, since the children are stored in root_object.
    /// </summary>
    public static int Create_MapParent(int _createIndex)
    {
        if (GameObject.Find("Map_" + _createIndex) == null)
        {
            GameObject parent = new GameObject("Map_" + _createIndex);

            string[] _array = Get_ObjectArrayTag();
            GameObject[] objs = new GameObject[_array.Length];

            for (int i = 0; i < objs.Length; i++)
            {
                objs[i] = new GameObject(_array[i] + "_" + _createIndex);
                objs[i].transform.parent = parent.transform;

                Set_ObjectRoot(objs, i);

            }

            return _createIndex + 1;
        }
        return -1;
    }

    public static void Set_ObjectRoot(GameObject[] _obj, int _index)
    {
        root_object[_index] = _obj[_index];
    }

    public static Transform Get_RootTransform(string _tag)
    {
        string[] _array = Get_ObjectArrayTag();
        // The tag must be one Get_ObjectArrayTag returns; for any other tag, IndexOf yields -1 and
        // the index throws.
        int _index = Array.IndexOf(_array, _tag);

        return root_object[_index].transform;
    }

    /// <summary>
    /// Same lookup as Array.IndexOf in Get_RootTransform, returning -1 for an unknown tag; a null
    /// _tag throws at Equals.
    /// </summary>
    public static int Get_ObjectTagindex(string _tag)
    {
        string[] _array = Get_ObjectArrayTag();

        for (int i = 0; i < _array.Length; i++)
        {
            if (_tag.Equals(_array[i]))
            {
                return i;
            }
        }
        return -1;
    }


}
