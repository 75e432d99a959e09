// Stands in for NGUI's UIRoot: scales the UI so that the chosen height spans the screen.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public bool automatic = true;
    public int manualHeight = 640;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    void Update()
    {
        int h = automatic ? Mathf.Clamp(Screen.height, minimumHeight, maximumHeight) : manualHeight;
        if (h > 0)
        {
            float s = 2f / h;
            transform.localScale = new Vector3(s, s, s);
        }
    }
}
