/*
 * Plain data holder for one notice: id, title, content, start and end time strings, an image
 * string, reward, subtitle, a rank flag and a texture. Each is behind a get/set property that only
 * reads or writes its field.
 */
using UnityEngine;

public class Notice
{
    private int id;
    private string title;
    private string content;
    /// <summary>
    /// Times stay as strings; nothing here parses or checks them.
    /// </summary>
    private string startTime;
    private string endTime;
    private string img;
    private string reward;
    private string subtitle;
    /// <summary>
    /// Held as an int, not a bool, and no value is checked here.
    /// </summary>
    private int is_rank;
    /// <summary>
    /// Starts null and nothing here loads it, so readers must allow for a missing texture.
    /// </summary>
    private Texture2D texture_2d;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    public string Content
    {
        get { return content; }
        set { content = value; }
    }


    public string StartTime
    {
        get { return startTime; }
        set { startTime = value; }
    }


    public string EndTime
    {
        get { return endTime; }
        set { endTime = value; }
    }

    public string Img
    {
        get { return img; }
        set { img = value; }
    }

    public string Reward
    {
        get { return reward; }
        set { reward = value; }
    }

    public string Subtitle
    {
        get { return subtitle; }
        set { subtitle = value; }
    }
    public int Is_rank
    {
        get { return is_rank; }
        set { is_rank = value; }
    }
    public Texture2D Texture_2d
    {
        get { return texture_2d; }
        set { texture_2d = value; }
    }
}
