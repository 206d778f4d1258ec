using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 读取配置: the car config in Resources/Config/Car.
/// </summary>
public class DataRead
{
    private static DataRead instance;

    public static DataRead Instance
    {
        get
        {
            if (instance == null)
                instance = new DataRead();
            return instance;
        }
    }

    public CarRoot carRoot;

    private DataRead()
    {
        carRoot = JsonUtility.FromJson<CarRoot>(Resources.Load<TextAsset>("Config/Car").text);
    }
}

[Serializable]
public class CarRoot
{
    public List<CarLinksItem> Links;
}

[Serializable]
public class CarLinksItem
{
    /// <summary> 车的资源名, the car object's name </summary>
    public string CarResources;

    public string Speed;

    /// <summary> 技能 1 到 7 </summary>
    public string Skill;
}
