// Stands in for NGUI's UIGrid (with the game's sort_by_int_name addition): lays children out in cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public bool sorted;
    public bool sort_by_int_name;   // sort by the children's names read as numbers
    public bool hideInactive = true;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    static int IntName(Transform t)
    {
        int n;
        return int.TryParse(t.name, out n) ? n : int.MaxValue;
    }

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeInHierarchy) list.Add(t);
        }
        // Without sort_by_int_name, names compare ordinally here (case first), while NGUI's grid
        // sorts them with string.Compare.
        if (sorted)
        {
            if (sort_by_int_name) list.Sort((a, b) => IntName(a).CompareTo(IntName(b)));
            else list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }

        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
