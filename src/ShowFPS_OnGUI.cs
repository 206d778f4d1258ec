/*
 * Shows a frame-rate readout. Update counts frames and elapsed time, and once more than
 * fpsMeasuringDelta seconds have passed it stores their ratio and starts a new window; OnGUI draws
 * the value near the top centre.
 */
using UnityEngine;

public class ShowFPS_OnGUI : MonoBehaviour
{
    float timePassed;
    int m_FrameCount;
    float m_FPS;
    GUIStyle style = new GUIStyle();
    /// <summary>
    /// Length in seconds of each averaging window; the reading stays at 0 until the first window
    /// ends.
    /// </summary>
    public float fpsMeasuringDelta = 2.0f;

    void Start()
    {
        //设置样式
        style.normal.background = null;    //这是设置背景填充的
        style.normal.textColor = new Color(1, 0.5f, 0);   //设置字体颜色的
        style.fontSize = 40; //设置字体大小
        timePassed = 0.0f;
    }

    void Update()
    {
        m_FrameCount = m_FrameCount + 1;
        timePassed = timePassed + Time.deltaTime;

        if (timePassed > fpsMeasuringDelta)
        {
            // Average over the window; for example, 121 frames in 2.02 s gives about 59.9.
            m_FPS = m_FrameCount / timePassed;

            timePassed = 0.0f;
            m_FrameCount = 0;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width / 2 - 40, 0, 200, 200), m_FPS.ToString(), style);
    }
}
