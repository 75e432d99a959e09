/*
 * Static helpers that search a GameObject's hierarchy for the first Transform with an exact name
 * and return its GameObject, or null when none matches.
 */
using UnityEngine;

public class ObjectTools
{
    public ObjectTools()
    {
    }

    /// <summary>
    /// Finds the child.
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="pRoot">P root.</param>
    /// <param name="pName">P name.</param>
    /// 
    public static GameObject FindChild(GameObject pRoot, string pName)
    {
        // The array includes pRoot itself and, in this form, only active objects. The first match
        // in hierarchy order wins, so with duplicate names the earlier one is returned.
        Transform[] temp = pRoot.GetComponentsInChildren<Transform>();
        foreach (Transform tran in temp)
        {
            if (tran != null && tran.name == pName)
            {
                return tran.gameObject;
            }
        }
        return null;
    }

    public static GameObject FindChild(GameObject pRoot, string pName, bool includeInactive)
    {
        // Passing true also searches inactive children.
        Transform[] temp = pRoot.GetComponentsInChildren<Transform>(includeInactive);
        foreach (Transform tran in temp)
        {
            if (tran != null && tran.name == pName)
            {
                return tran.gameObject;
            }
        }
        return null;
    }
}
