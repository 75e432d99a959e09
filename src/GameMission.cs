using UnityEngine;

/// <summary>
/// A value type, so a copy carries its own type and count and editing it leaves the original
/// unchanged.
/// </summary>
public struct MissionAward
{
    SHOP_ITEM awardType;
    int awardNumber;

    internal SHOP_ITEM AwardType
    {
        get { return this.awardType; }
        set { this.awardType = value; }
    }
    public int AwardNumber
    {
        get { return awardNumber; }
        set { awardNumber = value; }
    }
}

public class GameMission : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }
}
