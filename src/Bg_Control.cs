/*
 * Scrolls a parallax background of four layers, each made of three side-by-side tiles, to the left
 * while a game or tutorial runs. Set_GameStart calls init_wave, which builds the tile grid and the
 * spacing for each layer once, picks sprites by BaseGame.game_thema, lays the tiles out and
 * decides whether scrolling runs. Update then calls Update_Wave on each unpaused frame. That call
 * moves tiles only every third time and wraps any tile leaving the left edge back to the right.
 */
using UnityEngine;

public class Bg_Control : MonoBehaviour
{
    private int wave_layer = 4;
    private int wave_Count = 3;
    private bool ismove_wave;
    /// <summary>
    /// Speed factor per layer: on each scroll step, layer i moves BaseGame.gamespeed *
    /// wave_speed[i], so higher layer indices move faster.
    /// </summary>
    private float[] wave_speed;
    /// <summary>
    /// Tile spacing per layer in world units; the wrap bound in Update_Wave is 1.5 times this
    /// value.
    /// </summary>
    private float[] wave_MaxSize;

    /// <summary>
    /// A [layer, tile] view over m_layer_sprite, which is indexed flat as layer * wave_Count + tile
    /// and so needs at least 12 entries.
    /// </summary>
    private Transform[,] wave_obj;

    private Vector3 m_pos;
    private int wave_delay_cnt;

    private Color m_ChangeColor;
    private bool m_isChangeColor;

    private int sky_color_index;
    private int sky_color;
    private float sky_time;

    public tk2dSprite m_skysprite;

    public tk2dSprite m_layer_01_sprite;
    public tk2dSprite m_layer_01_tile;
    public tk2dSprite[] m_layer_sprite;

    private void OnDestroy()
    {
        wave_speed = null;
        wave_MaxSize = null;
        wave_obj = null;

        
    }

    public void Set_GameStart()
    {
        init_wave();
    }
    void Update()
    {
        if (BaseGame.isPause)
        {
            return;
        }

        Update_Wave();

    }

    public int Get_SkyIndex()
    {
        return sky_color_index;
    }
    public void Set_SkyColor(int _index, bool _isUpdate)
    {

    }


    #region Initialize process
    private void init_wave()
    {
        Vector3 pos = Vector3.zero;
        string fullname;

        // Built only on the first call, so the random spacing stays fixed; later calls only
        // reassign sprites and reset positions.
        if (wave_obj == null)
        {
            wave_speed = new float[] { 0.4f, 0.5f, 0.6f, 0.65f };
            wave_obj = new Transform[wave_layer, wave_Count];
            wave_MaxSize = new float[wave_layer];

            // Random.Range with floats includes both ends, so the base lies in 2.0–2.51, and each
            // layer is 0.1 narrower: a base of 2.3 gives 2.3, 2.2, 2.1 and 2.0.
            float _maxsize = 2.0f + UnityEngine.Random.Range(0.0f, 0.51f);
            for (int i = 0; i < wave_layer; i++)
            {
                for (int j = 0; j < wave_Count; j++)
                {
                    wave_obj[i, j] = m_layer_sprite[i * wave_Count + j].transform;
                }
                wave_MaxSize[i] = _maxsize - i * 0.1f;
            }
        }

        fullname = string.Format("bg_{0:00}_sky", BaseGame.game_thema);
        m_skysprite.SetSprite(fullname);

        fullname = string.Format("bg_{0:00}_layer01", BaseGame.game_thema);
        m_layer_01_sprite.SetSprite(fullname);

        fullname = string.Format("bg_{0:00}_layer01_tile", BaseGame.game_thema);
        m_layer_01_tile.SetSprite(fullname);
        // Layers 0–2 use sprite numbers 02–04 and the last layer reuses 04, so theme 3 yields
        // bg_03_layer02, bg_03_layer03, bg_03_layer04 and bg_03_layer04.
        for (int i = 0; i < wave_layer; i++)
        {
            for (int j = 0; j < wave_Count; j++)
            {

                if (i == wave_layer - 1)
                {
                    fullname = string.Format("bg_{0:00}_layer{1:00}", BaseGame.game_thema, i + 1);
                }
                else
                {
                    fullname = string.Format("bg_{0:00}_layer{1:00}", BaseGame.game_thema, i + 2);
                }
                m_layer_sprite[i * wave_Count + j].SetSprite(fullname);
            }
        }

        // Theme 9 hides layer01, its tile and layer row 2, and shows the rest in white; other
        // themes leave colors unchanged here.
        if (BaseGame.game_thema == 9)
        {
            m_skysprite.color = Color.white;
            m_layer_01_sprite.color = Color.clear;
            m_layer_01_tile.color = Color.clear;

            for (int i = 0; i < wave_layer; i++)
            {
                for (int j = 0; j < wave_Count; j++)
                {
                    if (i == 2)
                    {
                        m_layer_sprite[i * wave_Count + j].color = Color.clear;
                    }
                    else
                    {
                        m_layer_sprite[i * wave_Count + j].color = Color.white;
                    }
                }
            }
        }

        for (int i = 0; i < wave_layer; i++)
        {
            for (int j = 0; j < wave_Count; j++)
            {
                pos = wave_obj[i, j].position;
                // Places the tiles at -spacing, 0 and +spacing, keeping y and z; a spacing of 2.2
                // gives x = -2.2, 0 and 2.2.
                pos.x = (j * wave_MaxSize[i] - wave_MaxSize[i]);
                wave_obj[i, j].position = pos;
            }
        }

        // Scrolling turns on only when the saved quality option is set.
        Set_Wave(SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.QUALITY]);
    }
    #endregion


    #region Update wave
    private void Set_Wave(bool _isupdate)
    {
        ismove_wave = _isupdate;
    }
    float _movebase;
    float _movevalue;
    float _endposx;
    private void Update_Wave()
    {
        if (!ismove_wave)
        {
            return;
        }

        if (BaseGame.gamespeed > 0.0f)
        {
            if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial)
            {
                // The counter goes 1, 2, 3, moves on 3 and resets, so tiles step once every three
                // frames.
                wave_delay_cnt++;
                if (wave_delay_cnt > 2)
                {
                    wave_delay_cnt = 0;
                    _movevalue = 0.0f;
                    _endposx = 0.0f;

                    _movebase = BaseGame.gamespeed;
                    for (int i = 0; i < wave_layer; i++)
                    {
                        _movevalue = _movebase * wave_speed[i];
                        _endposx = wave_MaxSize[i] + wave_MaxSize[i] * 0.5f;
                        for (int j = 0; j < wave_Count; j++)
                        {
                            m_pos = wave_obj[i, j].position;
                            // A tile whose next step would reach -bound jumps to bound minus 2.5
                            // steps instead. With spacing 2.0, gamespeed 0.1 and layer 0, the step
                            // is 0.04 and the bound is 3.0, so a tile at -2.97 would reach -3.01
                            // and is set to 2.9.
                            if (m_pos.x - _movevalue <= -_endposx)
                            {
                                m_pos.x = _endposx - _movevalue * 2.5f;
                                wave_obj[i, j].position = m_pos;
                            }
                            else
                            {
                                wave_obj[i, j].Translate(-_movevalue, 0, 0);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
}
