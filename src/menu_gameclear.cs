/*
 * Shows a clear popup with replayed animations. Set_ClearPopup caches the tween components under
 * popup_obj and popupfx_obj on first use. It then makes the popup panel opaque, restarts every
 * cached tween from its start and plays a sound. The static instance property looks the component
 * up in the scene, falling back to a GameObject named 66_worldmap_success_popup. It calls Init so
 * that popup_panel is assigned before any show or hide.
 */
using UnityEngine;

public class menu_gameclear : MonoBehaviour
{
    public GameObject popup_obj;
    public GameObject popupfx_obj;

    private UIPanel popup_panel;

    private TweenScale[] root_tweenscale;
    private TweenPosition[] root_tweenposition;
    private TweenAlpha[] root_tweenalpha;

    private static menu_gameclear _instance = null;
    /// <summary>
    /// Resolved lazily on first access and cached; Init runs only at that point. Callers that skip
    /// this property must call Init themselves before Set_ActivePopup.
    /// </summary>
    public static menu_gameclear instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(menu_gameclear)) as menu_gameclear;

                if (_instance == null)
                {
                    _instance = GameObject.Find("66_worldmap_success_popup").GetComponent<menu_gameclear>();
                }
                _instance.Init();
            }
            return _instance;
        }
    }

    public void Init()
    {
        if (popup_panel == null)
        {
            popup_panel = popup_obj.GetComponent<UIPanel>();
        }

    }

    /// <summary>
    /// Toggles visibility through panel alpha rather than SetActive, so the object and its tweens
    /// stay active.
    /// </summary>
    private void Set_ActivePopup(bool _isActive)
    {
        if (_isActive)
        {
            popup_panel.alpha = 1f;
        }
        else
        {
            popup_panel.alpha = 0f;
        }
    }

    private void Show_PopupClear()
    {
        Set_ActivePopup(true);
        // Each tween array is null until Init_ClearPopup runs. Without it, only the panel and the
        // sound show.
        if (root_tweenscale != null)
        {
            for (int i = 0; i < root_tweenscale.Length; i++)
            {
                // Reset followed by Play(true) restarts each tween forward from its beginning, so
                // repeated shows animate the same way.
                root_tweenscale[i].Reset();
                root_tweenscale[i].Play(true);
            }
        }
        if (root_tweenposition != null)
        {
            for (int i = 0; i < root_tweenposition.Length; i++)
            {
                root_tweenposition[i].Reset();
                root_tweenposition[i].Play(true);
            }
        }
        if (root_tweenalpha != null)
        {
            for (int i = 0; i < root_tweenalpha.Length; i++)
            {
                root_tweenalpha[i].Reset();
                root_tweenalpha[i].Play(true);
            }
        }
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BOMB);
    }

    private void Hide_Popup()
    {
        Set_ActivePopup(false);
    }

    private void Init_ClearPopup()
    {
        // Caches once, guarded by root_tweenscale. Scale and position tweens come from popup_obj,
        // while alpha tweens come from popupfx_obj.
        if (root_tweenscale == null)
        {
            root_tweenscale = popup_obj.GetComponentsInChildren<TweenScale>();
            root_tweenposition = popup_obj.GetComponentsInChildren<TweenPosition>();
            root_tweenalpha = popupfx_obj.GetComponentsInChildren<TweenAlpha>();
        }
    }

    public void Set_ClearPopup()
    {
        Init_ClearPopup();
        Show_PopupClear();
    }
}
