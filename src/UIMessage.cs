/*
 * A single dialog with two modes. Awake publishes the component in the static UI_Message so other
 * code can reach it. OpenMessage shows a title and one OK button, while OpenMessage_Yes_No hides
 * the title and OK and shows Yes and No with the given labels. Each button hides the Message child
 * and passes the choice to the callback.
 */
using UnityEngine;
using System;

public class UIMessage : MonoBehaviour {

    public GameObject ok;
    public UILabel title;
    public UILabel text;
    private GameObject message;
    public static UIMessage UI_Message;
    public GameObject Yes;
    public GameObject No;
    void Awake() {
        UI_Message = this;
    }
    // Use this for initialization
    void Start()
    {

        // message is found in Start, so an Open call made before Start has run finds it null.
        message = gameObject.transform.FindChild("Message").gameObject;

    }

    public void OpenMessage(string title, string text, Action<bool> act) {
        Yes.SetActive(false);
        No.SetActive(false);
        ok.SetActive(true);
        this.title.text = title;
        this.title.gameObject.SetActive(true);
        this.text.text = text;
        message.SetActive(true);
        // The handler is set with = rather than +=, so each call replaces the earlier one and a
        // press runs only the latest callback.
        UIEventListener.Get(ok).onClick = delegate(GameObject go)
        {
            message.SetActive(false);
            act(true);
        };
    }


    public void OpenMessage_Yes_No(string yes, string no, string text, Action<bool> act) {
        ok.SetActive(false);
        title.gameObject.SetActive(false);
        message.SetActive(true);
        Yes.SetActive(true);
        No.SetActive(true);
        Yes.GetComponentInChildren<UILabel>().text = yes;
        No.GetComponentInChildren<UILabel>().text = no;
        this.text.text = text;
        UIEventListener.Get(Yes).onClick = delegate(GameObject go)
        {
            message.SetActive(false);
            act(true);
        };
        // No reports false to the same callback, so one Action handles both answers.
        UIEventListener.Get(No).onClick = delegate(GameObject go)
        {
            message.SetActive(false);
            act(false);
        };
    }
}
