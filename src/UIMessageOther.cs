/*
 * A popup with a sprite, text, an OK button and a close button, published through the static
 * UI_Message in Awake. OpenMessage sets the text and sprite name and shows the Message child. When
 * enable is false, OK is disabled and no new handler is set.
 */
using UnityEngine;
using System;

public class UIMessageOther : MonoBehaviour
{
    public GameObject ok;
    public UILabel text;
    private GameObject message;
    public static UIMessageOther UI_Message;
    public GameObject Close;
    public UISprite uitexture;
    void Awake()
    {
        UI_Message = this;
    }
    // Use this for initialization
    void Start()
    {

        message = gameObject.transform.FindChild("Message").gameObject;

        // Close only hides the popup and never calls the callback.
        UIEventListener.Get(Close).onClick += Close_OnClick;
    }
    public void Close_OnClick(GameObject go) {
        message.SetActive(false);
    }

    public void OpenMessage(bool enable, string texture, string text, Action<bool> act)
    {
        this.text.text = text;
        message.SetActive(true);

        uitexture.spriteName = texture;
        // When disabled, any OK handler set by an earlier enabled call stays attached.
        if (enable)
        {
            ok.GetComponentInChildren<UIButton>().isEnabled = true;
            UIEventListener.Get(ok).onClick = delegate(GameObject go)
            {
                message.SetActive(false);
                act(true);
            };          
        }
        else
        {
            ok.GetComponentInChildren<UIButton>().isEnabled = false;
        }
    }
}
