using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏中的面板, holding the level's task rows.
/// </summary>
public class UI_GameIng : MonoBehaviour
{
    /// <summary> 完成的任务数 </summary>
    public static int Tasknum;

    public List<Task> TaskList = new List<Task>();

    /// <summary> 每行的高度 </summary>
    public float RowHeight = 60;

    private void Awake()
    {
        Tasknum = 0;
    }

    /// <summary>
    /// 排列任务, top to bottom in list order
    /// </summary>
    public void Arrange()
    {
        for (int i = 0; i < TaskList.Count; i++)
        {
            TaskList[i].transform.localPosition = new Vector3(0, -i * RowHeight, 0);
        }
    }
}
