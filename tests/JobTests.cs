/*
 * Drives each game job end to end: Start builds the scene for a car and touch mode, runs one
 * zero-length wait, and returns the car's PlayerControl. Each test then sends text commands to
 * Scene.Run and checks the car, GameManage, the spawned objects and the task rows. Spawned, Row,
 * Text and Icon find that state by object name and child index, so they rely on each task row
 * keeping its text at child 0 and its icon at child 1. The tests share static engine state, which
 * is why parallel runs are switched off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> One test a job of JOBS.md, each through the scene program's own scene. </summary>
public class JobTests
{
    internal static PlayerControl Start(string car = "Car_01", TouchMode mode = TouchMode.ETC摇杆)
    {
        Scene.Build(car, mode);
        Scene.Run("wait 0");
        return Scene.Car.GetComponent<PlayerControl>();
    }

    /// <summary>
    /// Leaves out inactive objects, such as the recycled pool objects in RuleTests.
    /// </summary>
    internal static GameObject[] Spawned(string name) => Host.Objects.Where(o => o.activeInHierarchy && o.name == name).ToArray();

    /// <summary>
    /// Yields null when no object is named Task plus the type number.
    /// </summary>
    internal static Task Row(int type) => Host.Objects.Find(o => o.name == "Task" + type)?.GetComponent<Task>();

    internal static string Text(Task row) => row.transform.GetChild(0).GetComponent<Text>().text;

    /// <summary>
    /// Yields null when the icon has no sprite.
    /// </summary>
    internal static string Icon(Task row) => row.transform.GetChild(1).GetComponent<Image>().sprite?.name;

    [Fact]
    public void Drive_MovesTheConfiguredSpeedEachFrameOnlyWhileUnderway()
    {
        // Car_04 is set to speed 0.8, so z is a frame count times 0.8: 61 × 0.8 = 48.8, then 121 ×
        // 0.8 = 96.8.
        PlayerControl player = Start("Car_04");
        Assert.Equal(0.8f, player.Speed);
        Scene.Run("wait 1");
        Assert.Equal(61 * 0.8f, Scene.Car.transform.position.z, 2);
        Scene.Run("wait 1 30");
        Assert.Equal(121 * 0.8f, Scene.Car.transform.position.z, 2);
        // Leaving Underway freezes the car, so z stays at 96.8.
        GameManage.Instance.GameStatus = Game_Status.Ready;
        Scene.Run("wait 1");
        Assert.Equal(121 * 0.8f, Scene.Car.transform.position.z, 2);
    }

    [Fact]
    public void PowerUps_SpawnFromThePoolAroundTheCarWhileUnderway()
    {
        // Zero speed keeps the car still, so every spawn offset is measured from a fixed point.
        Start().Speed = 0;
        Scene.Run("wait 30.5");
        Assert.InRange(Spawned("GoldCoin").Length, 6, 7);
        Assert.Single(Spawned("Shield"));
        // The four item kinds are counted together, and energy must make up at least half of them
        // with integer halving: 5 items need 2 or more energy.
        int items = Spawned("芯片").Length + Spawned("轮胎").Length + Spawned("钢管").Length + Spawned("能量").Length;
        Assert.InRange(items, 4, 6);
        Assert.True(Spawned("能量").Length >= items / 2);
        foreach (GameObject o in new[] { "GoldCoin", "Shield", "芯片", "轮胎", "钢管", "能量" }.SelectMany(Spawned))
        {
            Vector3 offset = o.transform.position - Scene.Car.transform.position;
            // Each pickup lies 20 to 40 units from the car, on either side, along both x and z.
            Assert.InRange(System.Math.Abs(offset.x), 20, 40);
            Assert.InRange(System.Math.Abs(offset.z), 20, 40);
        }
        // The count is taken only after a first 30 seconds out of Underway; the next 30 seconds
        // must add no objects.
        GameManage.Instance.GameStatus = Game_Status.Ready;
        Scene.Run("wait 30");
        int before = Host.Objects.Count;
        Scene.Run("wait 30");
        Assert.Equal(before, Host.Objects.Count);
    }

    [Fact]
    public void Steering_TheJoystickTurnsTheCarFivePercentAMove()
    {
        PlayerControl player = Start();
        Assert.Same(Scene.Joystick, player.controlETCJoystick);
        Assert.True(Scene.Joystick.enabled);
        // Right input first gives a heading of 4.11, and further right input brings it to 85–90
        // degrees.
        Scene.Run("stick 1 0 0");
        Assert.Equal(4.11f, Scene.Heading(), 2);
        Scene.Run("stick 1 0 1");
        Assert.InRange(Scene.Heading(), 85, 90);
        // Setting the axis straight ahead and letting frames run steers the car back to within
        // five degrees of zero.
        Scene.Joystick.axis = new Vector2(0, 1);
        Scene.Run("wait 1 30");
        Assert.InRange(Scene.Heading(), 0, 5);
    }

    [Fact]
    public void Hits_CostHpChangeTheTrailFlashAndEndTheGameAtZero()
    {
        PlayerControl player = Start();
        // The material is taken before the hit so that the same instance can be checked through
        // the flash and after it.
        Material mat = Scene.Car.GetComponent<Renderer>().material;
        Scene.Run("hit Trace");
        Assert.Equal(2, GameManage.Instance.Hp);
        Assert.Equal("Effect2", Scene.Trail().name);
        Assert.Single(Spawned("pengzhuang(Clone)"));
        // Queue 3000 is Fade's and 2450 is Cutout's in MaterialModes below. The hit flash
        // therefore puts the car in Fade, and two seconds later it returns to Cutout in white.
        Assert.Equal(3000, mat.renderQueue);
        Assert.NotEqual(Color.white, mat.color);
        // The wait also outlasts the two-second hit immunity (see RuleTests), so the next hit
        // counts.
        Scene.Run("wait 2");
        Assert.Equal(Color.white, mat.color);
        Assert.Equal(2450, mat.renderQueue);
        Scene.Run("hit Finish");
        // Row 6 counts Finish hits toward a goal of one.
        Assert.Equal("撞到建筑1/1", Text(Row(6)));
        Scene.Run("wait 2");
        Scene.Run("hit Missile");
        // After the third counted hit, Hp is 0.
        Assert.Equal(0, player.Hp);
        Assert.Equal(Game_Status.GameOver, GameManage.Instance.GameStatus);
        Assert.Single(Spawned("baozha(Clone)"));
        // Passing true includes inactive children, so every mesh on the car must be hidden.
        Assert.All(Scene.Car.GetComponentsInChildren<MeshRenderer>(true), m => Assert.False(m.enabled));
    }

    [Fact]
    public void Effects_DebugKeysShieldBoostAndHeal()
    {
        PlayerControl player = Start();
        // Each effect plays its own clip on GameManage's AudioSource, which is checked by clip
        // name.
        AudioSource audio = GameManage.Instance.GetComponent<AudioSource>();
        Scene.Run("key Z");
        Assert.True(player.isOnInvincible);
        Assert.Single(Spawned("Shield_01(Clone)"));
        Assert.Equal("Audio_约瑟感叹_03", audio.clip.name);
        // While invincible, the hit costs no Hp.
        Scene.Run("hit Trace");
        Assert.Equal(3, GameManage.Instance.Hp);
        // The shield moves to its second stage at three seconds and ends by about six, with no
        // third stage.
        Scene.Run("wait 3");
        Assert.Single(Spawned("Shield_02(Clone)"));
        Scene.Run("wait 3.1");
        Assert.False(player.isOnInvincible);
        Assert.Empty(Spawned("Shield_03(Clone)"));

        // The boost lifts the default car from 1.2 to 1.4 for about six seconds.
        Scene.Run("key X");
        Assert.Equal(1.4f, player.Speed, 3);
        Assert.Equal("Audio_约瑟感叹_02", audio.clip.name);
        Assert.Single(Spawned("accelerate(Clone)"));
        Scene.Run("wait 6.1");
        Assert.Equal(1.2f, player.Speed, 3);

        // One Hp is taken away first so the heal under key C has something to restore, bringing Hp
        // back to 3.
        Scene.Run("hit Trace");
        Scene.Run("key C");
        Assert.Equal(3, GameManage.Instance.Hp);
        Assert.Equal("Audio_镇定力食人花", audio.clip.name);
        Assert.Single(Spawned("blood(Clone)"));
    }

    [Fact]
    public void Skills_RunTheCarsConfiguredSkill()
    {
        PlayerControl player = Start();
        // Skills returns the car's number and applies its effect. Car_02 boosts speed for about 8
        // seconds, Car_03 gives about 5 seconds of invincibility and Car_06 heals from 1 to 3. An
        // unknown car returns 0.
        Assert.Equal(2, player.Skills("Car_02"));
        Assert.Equal(1.4f, player.Speed, 3);
        Scene.Run("wait 8.1");
        Assert.Equal(1.2f, player.Speed, 3);
        Assert.Equal(3, player.Skills("Car_03"));
        Assert.True(player.isOnInvincible);
        Scene.Run("wait 5.1");
        Assert.False(player.isOnInvincible);
        GameManage.Instance.Hp = 1;
        Assert.Equal(6, player.Skills("Car_06"));
        Assert.Equal(3, GameManage.Instance.Hp);
        Assert.Equal(7, player.Skills("Car_07"));
        Assert.Equal(0, player.Skills("Car_99"));
        Assert.Equal(1, player.Skills("Car_01"));
        Scene.Run("hit Trace");
        Scene.Run("wait 5.1");
        Assert.Equal(1.2f, player.Speed, 3);
    }

    [Fact]
    public void Revive_AndRestart_BringTheCarBack()
    {
        Start();
        // Hp 1 lets a single hit end the game.
        GameManage.Instance.Hp = 1;
        Scene.Run("hit Trace");
        Assert.Equal(Game_Status.GameOver, GameManage.Instance.GameStatus);
        Scene.Run("revive");
        Assert.Equal(3, GameManage.Instance.Hp);
        Assert.Equal(Game_Status.Underway, GameManage.Instance.GameStatus);
        Assert.True(Scene.Car.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Effect3", Scene.Trail().name);
        // A hit straight after revive costs nothing.
        Scene.Run("hit Trace");
        Assert.Equal(3, GameManage.Instance.Hp);

        Scene.Run("wait 2");
        GameManage.Instance.Hp = 1;
        Scene.Run("hit Trace");
        Scene.Run("again");
        // Compares the formatted strings rather than the vectors.
        Assert.Equal(Vector3.zero.ToString(), Scene.Car.transform.position.ToString());
        Assert.Equal(Color.white, Scene.Car.GetComponent<Renderer>().material.color);
        Assert.Equal("Effect3", Scene.Trail().name);
        Assert.True(Scene.Car.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void MaterialModes_SetBlendZWriteKeywordsAndQueue()
    {
        // Blend values are Unity BlendMode numbers: 0 Zero, 1 One, 5 SrcAlpha, 10
        // OneMinusSrcAlpha. Queue −1 lets the shader choose, 2450 is AlphaTest and 3000 is
        // Transparent, and Opaque enables no keyword.
        var modes = new (PlayerControl.RenderingMode mode, int src, int dst, int zWrite, string keyword, int queue)[]
        {
            (PlayerControl.RenderingMode.Opaque, 1, 0, 1, null, -1),
            (PlayerControl.RenderingMode.Cutout, 1, 0, 1, "_ALPHATEST_ON", 2450),
            (PlayerControl.RenderingMode.Fade, 5, 10, 0, "_ALPHABLEND_ON", 3000),
            (PlayerControl.RenderingMode.Transparent, 1, 10, 0, "_ALPHAPREMULTIPLY_ON", 3000),
        };
        // One material goes through the four modes in turn, so each mode must also clear the
        // keywords left by the one before.
        Material mat = new Material();
        foreach (var m in modes)
        {
            PlayerControl.SetMaterialRenderingMode(mat, m.mode);
            Assert.Equal((m.src, m.dst, m.zWrite, m.queue), (mat.GetInt("_SrcBlend"), mat.GetInt("_DstBlend"), mat.GetInt("_ZWrite"), mat.renderQueue));
            foreach (string k in new[] { "_ALPHATEST_ON", "_ALPHABLEND_ON", "_ALPHAPREMULTIPLY_ON" })
                Assert.Equal(k == m.keyword, mat.IsKeywordEnabled(k));
        }
    }

    [Fact]
    public void FrameRate_ShowsTheAverageOfEachTwoSecondWindow()
    {
        Start();
        // Before any window has finished, the display shows 0.
        Assert.Equal(new[] { "0" }, GUI.Drawn);
        Scene.Run("wait 4.2 30");
        // After 4.2 seconds, past two full windows, exactly one value is drawn, at about 30.
        Assert.InRange(float.Parse(GUI.Drawn.Single()), 29.9f, 30.1f);
    }

    [Fact]
    public void Tasks_ReachedGoalsCountPulseAndLeaveTheList()
    {
        Start();
        // Tasknum starts at 2. Each reached goal adds one, and each failed task takes one back
        // (see RuleTests).
        Assert.Equal(2, UI_GameIng.Tasknum);
        Task row = Row(1);
        Assert.Equal("摧毁车辆0/2", Text(row));
        Scene.Run("event DestroyTheCar");
        Assert.Equal("摧毁车辆1/2", Text(row));
        Scene.Run("event DestroyTheCar");
        Assert.Equal(3, UI_GameIng.Tasknum);
        Assert.Equal("game_03", Icon(row));
        // An icon scale above 1.5 at 0.3 seconds shows the pulse. By 0.8 seconds the row is gone
        // and row 2 has moved up to y 0.
        Scene.Run("wait 0.3");
        Assert.True(row.transform.GetChild(1).localScale.x > 1.5f);
        Scene.Run("wait 0.5");
        // A destroyed Unity object compares as false.
        Assert.False(row);
        Assert.Equal(0, Row(2).transform.localPosition.y);
        // These events take Tasknum from 3 to 6.
        Scene.Run("event killintercept");
        Scene.Run("event ComboNumber 5");
        Scene.Run("event ToScore 99");
        Assert.Equal("得分99/100", Text(Row(4)));
        Scene.Run("event GrabPowerUp 能量");
        Scene.Run("event GrabPowerUp 能量");
        Assert.Equal(6, UI_GameIng.Tasknum);
    }
}
