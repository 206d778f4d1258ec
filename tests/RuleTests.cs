/*
 * Checks the smaller rules behind the jobs, using the scene helpers imported from JobTests:
 * left-right touch steering, the Hp bounds, the two-second hit immunity, reuse of pooled objects,
 * and failed tasks that stay on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static JobTests;

/// <summary> The rules that the jobs rest on. </summary>
public class RuleTests
{
    [Fact]
    public void LRTouch_TurnsTwoDegreesAFrameTowardTheTouchedHalf()
    {
        Start(mode: TouchMode.LRTouch);
        Assert.False(Scene.Joystick.enabled);
        // A touch at x 100 turns the car negative, and −60 is 30 turns of two degrees. A touch at
        // x 1000 turns it the other way.
        Scene.Run("touch 100 0.5");
        Assert.Equal(-60, Scene.Heading(), 1);
        Scene.Run("touch 1000 0.25");
        Assert.Equal(-30, Scene.Heading(), 1);
        // Mouse input steers the same way as touch.
        Scene.Run("mouse 1000 0.25");
        Assert.Equal(0, Scene.Heading(), 1);
        // A touch left in Host.Touches keeps steering through plain waits.
        Host.Touches.Add(new Touch { position = new Vector2(1000, 0) });
        Scene.Run("wait 0.5 30");
        Assert.Equal(60, Scene.Heading(), 1);
        Host.Touches.Clear();
        // From 60, the x 100 touch brings the heading back to 0, and it must still be 0 after the
        // x 0 touch and the stick input.
        Scene.Run("touch 100 0.5");
        Scene.Run("touch 0 0.5");
        Scene.Run("stick 1 0 0.5");
        Assert.Equal(0, Scene.Heading(), 1);
    }

    [Fact]
    public void Hp_StaysBetweenZeroAndFull_AndHitsStopAtGameOver()
    {
        Start();
        Scene.Run("key C");
        Assert.Equal(3, GameManage.Instance.Hp);
        // With Hp 3, PlayerHp(5) stops at 0 rather than going negative, and reaching 0 ends the
        // game.
        Assert.Equal(0, GameManage.Instance.PlayerHp(5));
        Assert.Equal(Game_Status.GameOver, GameManage.Instance.GameStatus);
        // After game over, a hit spawns no effect and leaves row 5 at 0/2.
        Scene.Run("hit Trace");
        Assert.Empty(Spawned("pengzhuang(Clone)"));
        Assert.Equal("扣血上限0/2", Text(Row(5)));
    }

    [Fact]
    public void Immunity_IgnoresHitsForTwoSecondsAfterOne()
    {
        Start();
        Scene.Run("hit Trace");
        // A hit 1.9 seconds after the last one is ignored and the Finish row is unchanged. At 2.0
        // seconds the next hit costs Hp.
        Scene.Run("wait 1.9");
        Scene.Run("hit Finish");
        Assert.Equal(2, GameManage.Instance.Hp);
        Assert.Equal("撞到建筑0/1", Text(Row(6)));
        Scene.Run("wait 0.1");
        Scene.Run("hit Trace");
        Assert.Equal(1, GameManage.Instance.Hp);
    }

    [Fact]
    public void Pool_ReusesARecycledObject()
    {
        Start();
        GameObject trail = Scene.Trail();
        Scene.Run("hit Trace");
        // The hit swaps the trail, so the old one goes back to the pool inactive. Restart reuses
        // that same object and re-parents it to the car.
        Assert.False(trail.activeSelf);
        Scene.Run("again");
        Assert.Same(trail, Scene.Trail());
        Assert.True(trail.activeSelf);
        Assert.Equal(Scene.Car.transform, trail.transform.parent);
    }

    [Fact]
    public void FailingTasks_TakeBackTheirCountTurnYellowAndStay()
    {
        Start();
        // Each failed task takes one off Tasknum: 2, then 1, then 0.
        Scene.Run("hit Finish");
        Assert.Equal(1, UI_GameIng.Tasknum);
        Scene.Run("wait 2");
        Scene.Run("hit Trace");
        Assert.Equal(0, UI_GameIng.Tasknum);
        Scene.Run("wait 1");
        foreach (Task row in new[] { Row(5), Row(6) })
        {
            Assert.True(row);
            Assert.Equal("game_04", Icon(row));
            Assert.Equal("Yellow", row.GetComponent<Image>().sprite.name);
            Assert.DoesNotContain(row, Scene.Panel.TaskList);
        }
        // Row 7 stays at y −240, four steps of 60.
        Assert.Equal(-4 * 60, Row(7).transform.localPosition.y);
    }
}
