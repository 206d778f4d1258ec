using UnityEngine;

/// <summary>
/// 车尾指示, on the CloseToThe prefab under the car
/// </summary>
public class CloseToThe : MonoBehaviour
{
}
