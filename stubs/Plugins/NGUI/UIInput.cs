// Stands in for NGUI's UIInput (the typed text and whether it has focus).
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string text = "";
    public bool selected;
}
