using UnityEngine;

public class PopupList_Text : MonoBehaviour
{

    /// <summary>
    /// Private and not serialized, so the Inspector never assigns it.
    /// </summary>
    GameObject Plist_way;




    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
    }


}
