// Stands in for NGUI's UIButtonMessage: forwards a click or press to a named method.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    /// <summary>
    /// Hover and double-click triggers never send here, while NGUI's version sends for them as
    /// well.
    /// </summary>
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    protected void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) Send();
    }

    protected void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, gameObject);
    }
}
