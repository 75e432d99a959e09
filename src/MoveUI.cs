/*
 * Slides moveObj's local position to (0, 0, -100) when this object is clicked, and back to (-1000,
 * 0, -100) when returnObj is clicked. Each move is a 0.5-second TweenPosition.
 */
using UnityEngine;

public class MoveUI : MonoBehaviour
{


    public GameObject moveObj;

    public GameObject returnObj;

    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(gameObject).onClick += UI_OnClick;
        UIEventListener.Get(returnObj).onClick += Return_OnClick;
    }

    void UI_OnClick(GameObject go)
    {
        TweenPosition.Begin(moveObj, 0.5f, new Vector3(0.0f, 0.0f, -100.0f));
    }

    void Return_OnClick(GameObject go)
    {
        TweenPosition.Begin(moveObj, 0.5f, new Vector3(-1000.0f, 0.0f, -100.0f));
    }

    // Update is called once per frame
    void Update()
    {
    }

}
