/*
 * Tracks one in-game task shown on a UI entry. OnStartTask subscribes to the GameManage event for
 * the task type, shows progress as the label's original text plus count/target, and registers the
 * entry in the parent UI_GameIng's TaskList. Each handler updates the label and, at the target,
 * adjusts UI_GameIng.Tasknum, unsubscribes and calls TaskEnd. Types 5 and 6 add to Tasknum when
 * they start and take it back when their limit is reached, while the others add to it only when
 * their target is met.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Task : MonoBehaviour
{
    Text text;

    private int Car;
    private int MaxCar;

    private int Missile;
    private int MaxMissile;

    private int MaxCombonum;

    private int MaxScore;


    private int Blood;
    private int MaxBlood;

    private int Building;
    private int MaxBuilding;

    private int GrabPowerNum;
    private int MaxGrabPowerNum;

    UI_GameIng _GameIng;
    int TaskType;

    /// <summary>
    /// Label text captured at start; every progress update is appended to it.
    /// </summary>
    public string sr = string.Empty;
    /// <summary>
    /// Needs a Text on child 0, an Image on child 1 and a UI_GameIng on the parent; level is not
    /// used here. taskType 1 to 7 picks the event to follow; any other value subscribes to nothing
    /// but still registers the entry.
    /// </summary>
    public void OnStartTask(int level, int taskType, int taskNum)
    {
        TaskType = taskType;
        text = transform.GetChild(0).GetComponent<Text>();
        sr = text.text;
        switch (taskType)
        {
            case 1:
                MaxCar = taskNum;
                GameManage.Instance.DestroyTheCar += DestroyTheCar;
                text.text = sr + "0/" + MaxCar.ToString();
                break;
            case 2:
                MaxMissile = taskNum;
                GameManage.Instance.killintercept += DestroyMissile;
                text.text = sr + "0/" + MaxMissile.ToString();
                break;
            case 3:
                MaxCombonum = taskNum;
                GameManage.Instance.ComboNumber += ComboNumber;
                text.text = sr + "0/" + MaxCombonum.ToString();
                break;
            case 4:
                MaxScore = taskNum;
                GameManage.Instance.ToScore += ToScore;
                text.text = sr + "0/" + MaxScore.ToString();
                break;
            case 5:
                MaxBlood = taskNum;
                GameManage.Instance.BuckleBloodLimit += BuckleBloodLimit;
                UI_GameIng.Tasknum++;
                text.text = sr + "0/" + MaxBlood.ToString();
                break;
            case 6:
                MaxBuilding = taskNum;
                GameManage.Instance.AvoidBuilding += AvoidBuilding;
                UI_GameIng.Tasknum++;
                text.text = sr + "0/" + MaxBuilding.ToString();
                break;
            case 7:
                MaxGrabPowerNum = taskNum;
                GameManage.Instance.GrabPowerUp += GrabPowerUp;
                text.text = sr + "0/" + MaxGrabPowerNum.ToString();
                break;
        }
        _GameIng = transform.parent.GetComponent<UI_GameIng>();
        _GameIng.TaskList.Add(this);
    }
    /// <summary>
    /// Unsubscribes again by type, and removing a handler that is no longer attached does nothing.
    /// It then swaps the icon and either keeps the entry with a yellow background (types 5 and 6)
    /// or pulses and destroys it.
    /// </summary>
    void TaskEnd()
    {
        switch (TaskType)
        {
            case 1:
                GameManage.Instance.DestroyTheCar -= DestroyTheCar;
                break;
            case 2:
                GameManage.Instance.killintercept -= DestroyMissile;
                break;
            case 3:
                GameManage.Instance.ComboNumber -= ComboNumber;
                break;
            case 4:
                GameManage.Instance.ToScore -= ToScore;
                break;
            case 5:
                GameManage.Instance.BuckleBloodLimit -= BuckleBloodLimit;
                break;
            case 6:
                GameManage.Instance.AvoidBuilding -= AvoidBuilding;
                break;
            case 7:
                GameManage.Instance.GrabPowerUp -= GrabPowerUp;
                break;
        }
        Image image = transform.GetChild(1).GetComponent<Image>();

        if (TaskType == 5 || TaskType == 6)
        {
            image.sprite = Resources.Load<Sprite>("LoadOnDemand/Image/game_04");
        }
        else
        {
            image.sprite = Resources.Load<Sprite>("LoadOnDemand/Image/game_03");
        }
        if (TaskType == 5 || TaskType == 6)
        {
            GetComponent<Image>().sprite = Resources.Load<Sprite>("LoadOnDemand/Image/Yellow");
            _GameIng.TaskList.Remove(this);
            _GameIng.Arrange();
        }
        else
        {
            // Scales the icon to 2 and back, 0.35 s each way, then removes the entry, has
            // UI_GameIng re-lay out the list and destroys the entry.
            image.transform.DOScale(new Vector3(2, 2, 2), 0.35f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                _GameIng.TaskList.Remove(this);
                _GameIng.Arrange();
                GameObject.Destroy(gameObject);
            });
        }


    }
    /// <summary>
    /// Counting handler: each event adds one, so MaxCar 3 completes on the third event.
    /// </summary>
    void DestroyTheCar()
    {
        Car++;
        text.text = sr + Car.ToString() + "/" + MaxCar.ToString();
        if (Car >= MaxCar)
        {
            UI_GameIng.Tasknum++;
            GameManage.Instance.DestroyTheCar -= DestroyTheCar;
            TaskEnd();
        }
    }
    void DestroyMissile()
    {
        Missile++;
        text.text = sr + Missile.ToString() + "/" + MaxMissile.ToString();
        if (Missile >= MaxMissile)
        {
            UI_GameIng.Tasknum++;
            GameManage.Instance.killintercept -= DestroyMissile;
            TaskEnd();
        }
    }
    /// <summary>
    /// The combo and score handlers show the value passed by the event rather than counting calls,
    /// so a single large value can complete the task.
    /// </summary>
    void ComboNumber(int num)
    {
        text.text = sr + num.ToString() + "/" + MaxCombonum.ToString();
        if (num >= MaxCombonum)
        {
            UI_GameIng.Tasknum++;
            GameManage.Instance.ComboNumber -= ComboNumber;
            TaskEnd();
        }
    }

    void ToScore(int num)
    {
        text.text = sr + num.ToString() + "/" + MaxScore.ToString();
        if (num >= MaxScore)
        {
            UI_GameIng.Tasknum++;
            GameManage.Instance.ToScore -= ToScore;
            TaskEnd();
        }

    }


    /// <summary>
    /// Limit task: reaching the count undoes the Tasknum increment made in OnStartTask.
    /// </summary>
    void BuckleBloodLimit()
    {
        Blood++;
        text.text = sr + Blood.ToString() + "/" + MaxBlood.ToString();
        if (Blood >= MaxBlood)
        {
            UI_GameIng.Tasknum--;
            GameManage.Instance.BuckleBloodLimit -= BuckleBloodLimit;
            TaskEnd();
        }
    }
    void AvoidBuilding()
    {
        Building++;
        text.text = sr + Building.ToString() + "/" + MaxBuilding.ToString();
        if (Building >= MaxBuilding)
        {
            UI_GameIng.Tasknum--;
            GameManage.Instance.AvoidBuilding -= AvoidBuilding;
            TaskEnd();
        }
    }
    /// <summary>
    /// Any power-up counts; the name argument is ignored.
    /// </summary>
    void GrabPowerUp(string name)
    {
        GrabPowerNum++;
        text.text = sr + GrabPowerNum.ToString() + "/" + MaxGrabPowerNum.ToString();
        if (GrabPowerNum >= MaxGrabPowerNum)
        {
            UI_GameIng.Tasknum++;
            GameManage.Instance.GrabPowerUp -= GrabPowerUp;
            TaskEnd();
        }
    }
}
