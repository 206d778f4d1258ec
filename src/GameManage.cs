using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏状态
/// </summary>
public enum Game_Status
{
    /// <summary> 游戏开始前 </summary>
    Ready,
    Underway,
    GameOver,
}

/// <summary>
/// 操作方式
/// </summary>
public enum TouchMode
{
    ETC摇杆,
    LRTouch,
}

/// <summary>
/// Runs the game: its state, the player's HP, the object pool, and the events that the task list
/// follows. The events are public delegates so the game's other parts can raise them.
/// </summary>
public class GameManage : MonoBehaviour
{
    public static GameManage Instance;

    public GameObject Player;

    public Game_Status GameStatus = Game_Status.Ready;

    public TouchMode touchMode = TouchMode.ETC摇杆;

    public Controllerfloor Controllerfloor;

    public int MaxHp = 3;

    public int Hp = 3;

    #region 任务事件

    public Action DestroyTheCar;
    public Action killintercept;
    public Action<int> ComboNumber;
    public Action<int> ToScore;
    public Action BuckleBloodLimit;
    public Action AvoidBuilding;
    public Action<string> GrabPowerUp;

    #endregion

    /// <summary> 重新开始 </summary>
    public Action AgainGame;

    /// <summary>
    /// 回收的对象
    /// </summary>
    private List<GameObject> Pool = new List<GameObject>();

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    private void Start()
    {
        Player.GetComponent<PlayerControl>().Joystick();
        GameStatus = Game_Status.Underway;
        Player.SendMessage("GamebBegin");
    }

    #region 对象池

    /// <summary>
    /// Takes the prefab of that name from Prefab/Effect or Prefab/Model.
    /// </summary>
    public GameObject OnPoolObj(string name, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefab/Effect/" + name) ?? Resources.Load<GameObject>("Prefab/Model/" + name);
        return OnPoolObj(prefab, position, rotation, parent);
    }

    /// <summary>
    /// Gives an active object of the prefab, reusing one that RecycleObj put back. Position and
    /// rotation are local to the parent when one is given.
    /// </summary>
    public GameObject OnPoolObj(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        GameObject obj = Pool.Find(o => o.name == prefab.name);
        if (obj)
        {
            Pool.Remove(obj);
            obj.SetActive(true);
        }
        else
        {
            obj = Instantiate(prefab, position, rotation);
            obj.name = prefab.name;
        }
        obj.transform.SetParent(parent);
        obj.transform.localPosition = position;
        obj.transform.localRotation = rotation;
        return obj;
    }

    /// <summary>
    /// 回收
    /// </summary>
    public void RecycleObj(GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.SetParent(transform);
        Pool.Add(obj);
    }

    #endregion

    #region 血量

    /// <summary>
    /// Changes HP by -num (a negative num heals), kept between 0 and MaxHp, and returns what is
    /// left; at 0 the game is over.
    /// </summary>
    public int PlayerHp(int num)
    {
        Hp = Mathf.Clamp(Hp - num, 0, MaxHp);
        if (Hp == 0)
            GameStatus = Game_Status.GameOver;
        return Hp;
    }

    /// <summary>
    /// 受到伤害: type 1 is a missile, 0 anything else.
    /// </summary>
    public int PlayerHp(int type, int num)
    {
        if (BuckleBloodLimit != null) BuckleBloodLimit();
        return PlayerHp(num);
    }

    #endregion

    /// <summary>
    /// 撞到建筑
    /// </summary>
    public void Task_AvoidBuilding()
    {
        if (AvoidBuilding != null) AvoidBuilding();
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Revive()
    {
        Hp = MaxHp;
        GameStatus = Game_Status.Underway;
        Player.GetComponent<PlayerControl>().Resurgence();
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    public void Again()
    {
        Hp = MaxHp;
        GameStatus = Game_Status.Underway;
        if (AgainGame != null) AgainGame();
    }
}
