/*
 * Drives the main camera's zoom and follow. Local_Start must run first: its INIT state caches
 * Camera.main and the transform and picks a default zoom from the aspect ratio, and the other
 * states rely on that cache. ZOOM_IN and ZOOM_OUT tween orthographicSize through iTween, which
 * calls Change_ItweenValue by name. Meanwhile, Update eases the camera toward a point ahead of the
 * character until it arrives and switches to IDLE.
 */
using UnityEngine;

public class camera_script : MonoBehaviour
{
    private Camera m_maincamera;

    private float m_defaultorthoSize = 1.0f;
    private CAMERA_STATE m_state;
    private Transform m_Transform;

    private static camera_script _instance;

    public void Local_Start()
    {
        Change_State(CAMERA_STATE.INIT);
    }

    /// <summary>
    /// Finds the first camera_script in the scene, falls back to the one on the object named "Main
    /// Camera", and caches the result; the setter replaces the cache.
    /// </summary>
    public static camera_script instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(camera_script)) as camera_script;
                if (_instance == null) _instance = GameObject.Find("Main Camera").GetComponent<camera_script>();
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public GameObject Get_GameObject()
    {
        return this.gameObject;
    }
    void Update()
    {
        MoveCamera();
    }
    public void Change_State(CAMERA_STATE _state)
    {
        m_state = _state;
        switch (_state)
        {
            case CAMERA_STATE.INIT:
                m_maincamera = Camera.main;
                m_Transform = transform;
                m_maincamera.orthographicSize = 1.3f;
                // A screen wider than 3:2 keeps 1.0 and a narrower one gets 1.05: 1920 × 1080
                // (1.78) gives 1.0 and 1024 × 768 (1.33) gives 1.05.
                if ((float)Screen.width / (float)Screen.height > 1.5f)
                {
                    m_defaultorthoSize = 1.0f;
                }
                else
                {
                    m_defaultorthoSize = 1.05f;
                }
                break;
            case CAMERA_STATE.INACTIVE:
                m_maincamera.enabled = false;
                break;

            case CAMERA_STATE.ACTIVE:
                m_maincamera.enabled = true;
                break;

            case CAMERA_STATE.ZOOM_OUT:
                if (this.gameObject != null)
                {
                    // Stopping first cancels every running iTween on this object, including a move
                    // or shake, so only the zoom tween remains.
                    iTween.Stop(this.gameObject);
                    // Tweens from the current size over 2 seconds; the "onupdate" string must
                    // match Change_ItweenValue, because iTween looks the method up by name.
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", m_maincamera.orthographicSize, "to", m_defaultorthoSize,
                              "time", 2,
                              "onupdate", "Change_ItweenValue",
                              "easetype", iTween.EaseType.easeOutExpo));
                }
                break;

            case CAMERA_STATE.ZOOM_IN:
                if (this.gameObject != null)
                {
                    iTween.Stop(this.gameObject);
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", m_maincamera.orthographicSize, "to", 0.82f,
                              "time", 2,
                              "onupdate", "Change_ItweenValue",
                              "easetype", iTween.EaseType.easeOutExpo));
                }
                break;

            case CAMERA_STATE.FOCUS:

                break;
        }
    }

    /// <summary>
    /// Shakes vertically by 0.15 for 0.4 s or by 0.2 for 0.5 s; m_state is left unchanged, and
    /// other states do nothing.
    /// </summary>
    public void Set_Shake(CAMERA_STATE _state)
    {
        switch (_state)
        {
            case CAMERA_STATE.SHAKE_SMALL:
                iTween.ShakePosition(this.gameObject, new Vector3(0, 0.15f, 0), 0.4f);
                break;

            case CAMERA_STATE.SHAKE_BIG:
                iTween.ShakePosition(this.gameObject, new Vector3(0, 0.2f, 0), 0.5f);
                break;
        }
    }

    public void Set_Pause()
    {
        iTween.Pause(this.gameObject);
    }
    public void Set_Resume()
    {
        iTween.Resume(this.gameObject);
    }
    #region Itween Process

    void Change_ItweenValue(float newValue)
    {
        m_maincamera.orthographicSize = newValue;



    }


    #endregion

    private void MoveCamera()
    {
        // The only states that block following are IDLE and the two shake states, so the camera
        // starts tracking right after Local_Start sets INIT.
        if (m_state == CAMERA_STATE.IDLE || m_state == CAMERA_STATE.SHAKE_SMALL || m_state == CAMERA_STATE.SHAKE_BIG
            || BaseGame.chrscript == null || BaseGame.game_state == GAME_STATE.MENU_MAIN || BaseGame.game_state == GAME_STATE.WORLD_MAP || BaseGame.isPause)
        {
            return;
        }
        Vector3 _move = Vector3.zero;
        Vector3 _chrpos = BaseGame.chrscript.Get_Position();

        // When zoomed in, the target is 0.8 ahead of the character at height 0.24; otherwise it is
        // 1.1 ahead at -0.03. During fever, x is held at 0, and z is kept in every case.
        if (m_state == CAMERA_STATE.ZOOM_IN)
        {
            if (BaseGame.isfever)
            {
                _move = new Vector3(0.0f, 0.24f, m_Transform.position.z);
            }
            else
            {
                _move = new Vector3(_chrpos.x + 0.8f, 0.24f, m_Transform.position.z);
            }
        }
        else
        {
            if (BaseGame.isfever)
            {
                _move = new Vector3(0.0f, 0.0f - 0.03f, m_Transform.position.z);
            }
            else
            {
                _move = new Vector3(_chrpos.x + 1.1f, 0.0f - 0.03f, m_Transform.position.z);
            }
        }

        // Within 0.001 of the target, the state becomes IDLE, which stops following until
        // Change_State sets another state.
        if (Vector3.Distance(m_Transform.position, _move) > 0.001f)
        {
            iTween.MoveUpdate(this.gameObject, _move, 0.5f);
        }
        else
        {
            Change_State(CAMERA_STATE.IDLE);
        }
    }


}
