using UnityEngine;

/// <summary>
/// 地面
/// </summary>
public class Controllerfloor : MonoBehaviour
{
    /// <summary> 地面宽度 </summary>
    public float FloorWidth = 80;

    private void Awake()
    {
        GameManage.Instance.Controllerfloor = this;
    }

    /// <summary>
    /// 地面的一半宽度
    /// </summary>
    public float GetFloorSize()
    {
        return FloorWidth / 2;
    }
}
