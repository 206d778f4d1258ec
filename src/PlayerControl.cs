/*
 * Drives the player's car each frame: it moves forward at Speed while the game is underway, turns
 * by joystick or by left/right screen touch, and handles damage, power-up skills and respawn.
 * Start reads the car's speed from its DataRead entry, builds the tail indicator, the trail effect
 * and a paused blinking colour tween, then starts three self-restarting coroutines that spawn
 * coins, shields and props around the player. Every collision goes through DamagePenalty, which
 * uses DamageInterval as a shared cooldown. Update counts that cooldown down and, when it runs
 * out, restores Speed from MaxSpeed and resets the material. Invincibility and respawn reuse the
 * same DamageInterval gate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public ETCJoystick controlETCJoystick;

    private float MaxSpeed;

    /// <summary>
    /// Seconds left in which DamagePenalty ignores hits. A hit sets it to 2 s, and Invincible and
    /// OnCloseOpen's immune argument set it too; Update counts it down.
    /// </summary>
    private float DamageInterval;

    /// <summary>
    /// Cached in Start; OnTouchLRMove splits the screen at half this width.
    /// </summary>
    private float ScreenWidth;

    private Vector2 TouchVector2;

    /// <summary>
    /// 车尾指示
    /// </summary>
    public CloseToThe closeTo;

    /// <summary>
    /// 失血时的痕迹
    /// </summary>
    private GameObject Trailing;

    [Range(0, 2)]
    public float Speed = 0.9f;

    /// <summary>
    /// Pool keys for the props that StageProperty spawns; the last entry is also spawned on every
    /// cycle.
    /// </summary>
    private string[] StageProperty_Name = new string[] { "芯片", "轮胎", "钢管", "能量" };

    /// <summary>
    /// Looping colour blink between the material colour and toColor. It is created paused in Start,
    /// played on a hit, and paused again when the damage interval ends.
    /// </summary>
    private Tween colorTween;

    /// <summary>
    /// This object's Renderer material, whose colour and rendering mode are changed for the blink.
    /// </summary>
    private Material mat;
    public enum RenderingMode
    {
        Opaque,
        Cutout,
        Fade,
        Transparent,
    }

    /// <summary>
    /// Blink target of light grey with alpha 0.15, so in Transparent mode the car fades while
    /// damaged.
    /// </summary>
    public Color toColor = new Color(0.8f, 0.8f, 0.8f, 0.15f);

    /// <summary> 是否开启无敌 </summary>
    public bool isOnInvincible = false;

    /// <summary>
    /// Last value returned by GameManage.Instance.PlayerHp on a hit; it picks the trail prefab and
    /// decides between damage and wreck.
    /// </summary>
    public int Hp = 0;
    private void Start()
    {
        ScreenWidth = Screen.width;

        // Requires a Links entry whose CarResources equals this object's name, and its Speed
        // string must parse as a float.
        Speed = float.Parse(CarLinks().Speed);
        // The speed that the end of a damage interval restores; a boost raises it as well.
        MaxSpeed = Speed;

        // The tail indicator is parented under GameManage's Player, lying flat (90 degrees on X)
        // slightly above it.
        GameObject obj = Instantiate(Resources.Load("Prefab/Model/CloseToThe"), Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.SetParent(GameManage.Instance.Player.transform);
        obj.transform.localPosition = new Vector3(0, 0.1f, 0);
        obj.transform.eulerAngles = new Vector3(90, 0, 0);
        obj.transform.localScale = Vector3.one;

        // Passing true includes inactive children in the search.
        closeTo = GetComponentInChildren<CloseToThe>(true);

        #region 生成在车的下面

        // Trail effect taken from the pool as a child and flipped 180 degrees on X; DamagePenalty,
        // AgainGames and Resurgence replace it.
        Trailing = GameManage.Instance.OnPoolObj("Effect3", Vector3.zero, Quaternion.Euler(180, 0, 0), transform);

        #endregion

        mat = transform.GetComponent<Renderer>().material;
        // Each half of the yoyo takes 0.15 s and -1 loops forever; Pause keeps it idle until a hit
        // calls Play.
        if (colorTween == null)
        {
            colorTween = mat.DOColor(toColor, 0.15f).SetLoops(-1, LoopType.Yoyo).Pause();
        }

        // Each of these coroutines starts a new copy of itself when it ends, so all three keep
        // cycling while this behaviour runs.
        StartCoroutine(GoldCoins());

        StartCoroutine(Shield());

        StartCoroutine(StageProperty());
    }

    /// <summary>
    /// Linear search of the car table by this object's name; returns null when no entry matches.
    /// </summary>
    private CarLinksItem CarLinks()
    {
        for (int i = 0; i < DataRead.Instance.carRoot.Links.Count; i++)
        {
            if (DataRead.Instance.carRoot.Links[i].CarResources == transform.name)
                return DataRead.Instance.carRoot.Links[i];
        }
        return null;
    }

    /// <summary>
    /// 生成金币
    /// </summary>
    /// <returns></returns>
    private IEnumerator GoldCoins()
    {
        // While the game is underway, waits 5 s and then spawns one pooled coin near the player;
        // otherwise it polls again after 1 s. Either way it restarts itself at the end, so the
        // status is rechecked every cycle.
        if (GameManage.Instance.GameStatus == Game_Status.Underway)
        {
            yield return new WaitForSeconds(5f);
            GameManage.Instance.OnPoolObj("GoldCoin", StagePropertyPosition(), Quaternion.identity);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
        StartCoroutine(GoldCoins());
    }

    /// <summary>
    /// Same loop as GoldCoins, but with an 8 to 15 s wait, because the int overload of Random.Range
    /// excludes 16.
    /// </summary>
    private IEnumerator StageProperty()
    {
        if (GameManage.Instance.GameStatus == Game_Status.Underway)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(8, 16));
            // Spawns one random prop from all four entries, plus one of the last entry, each at
            // its own random position.
            GameManage.Instance.OnPoolObj(StageProperty_Name[UnityEngine.Random.Range(0, StageProperty_Name.Length)], StagePropertyPosition(), Quaternion.identity);
            GameManage.Instance.OnPoolObj(StageProperty_Name[StageProperty_Name.Length - 1], StagePropertyPosition(), Quaternion.identity);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
        StartCoroutine(StageProperty());
    }

    /// <summary>
    /// Shield spawn loop: 20 to 29 seconds between shields while underway, and 1 s polling
    /// otherwise.
    /// </summary>
    private IEnumerator Shield()
    {
        if (GameManage.Instance.GameStatus == Game_Status.Underway)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(20, 30));
            GameManage.Instance.OnPoolObj("Shield", StagePropertyPosition(), Quaternion.identity);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
        StartCoroutine(Shield());
    }

    /// <summary>
    /// Picks a point on the ground plane (y = 0), offset from the player on both X and Z by between
    /// half and all of GetFloorSize, on a random side of each axis. Example: size 20 with the
    /// player at x = 5 gives x in [-15, -5] or [15, 25].
    /// </summary>
    private Vector3 StagePropertyPosition()
    {
        #region 平面

        float halfFloorSize = GameManage.Instance.Controllerfloor.GetFloorSize();
        // Random.Range(0, 2) returns 0 or 1, so each side has an even chance; 1 picks the negative
        // side.
        float startX = GameManage.Instance.Player.transform.position.x + (UnityEngine.Random.Range(0, 2) >= 1 ? UnityEngine.Random.Range(-halfFloorSize, -halfFloorSize / 2) : UnityEngine.Random.Range(halfFloorSize / 2, halfFloorSize));
        float startZ = GameManage.Instance.Player.transform.position.z + (UnityEngine.Random.Range(0, 2) >= 1 ? UnityEngine.Random.Range(-halfFloorSize, -halfFloorSize / 2) : UnityEngine.Random.Range(halfFloorSize / 2, halfFloorSize));

        return new Vector3(startX, 0, startZ);

        #endregion
    }

    /// <summary>
    /// 无敌
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    private IEnumerator Invincible(float times)
    {
        AudioManage.Instance.Play((int)Mp3Enum.Audio_约瑟感叹_03, 0);

        // Setting DamageInterval makes DamagePenalty ignore hits for the whole effect, and when
        // Update runs it down the material is reset to Cutout.
        DamageInterval = times;

        isOnInvincible = true;

        // Stops any blink left from an earlier hit so the shield shows on a plain white car.
        colorTween.Pause();
        mat.color = Color.white;
        // Three shield effects play in sequence: 2 s, then times minus 4 s, then 2 s. So times = 6
        // gives 2 + 2 + 2 s, matching DamageInterval.
        GameObject Obj_Shield_01 = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefab/Effect/Shield_01"), Vector3.zero, Quaternion.identity, this.transform);
        Obj_Shield_01.transform.localPosition = Vector3.zero;

        yield return new WaitForSeconds(2f);

        GameObject.Destroy(Obj_Shield_01);

        GameObject Obj_Shield_02 = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefab/Effect/Shield_02"), Vector3.zero, Quaternion.identity, this.transform);
        Obj_Shield_02.transform.localPosition = Vector3.zero;

        yield return new WaitForSeconds(times - 4);

        GameObject.Destroy(Obj_Shield_02);

        GameObject Obj_Shield_03 = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefab/Effect/Shield_03"), Vector3.zero, Quaternion.identity, this.transform);
        Obj_Shield_03.transform.localPosition = Vector3.zero;

        yield return new WaitForSeconds(2f);

        isOnInvincible = false;

        GameObject.Destroy(Obj_Shield_03);
    }

    /// <summary>
    /// 最大速度持续
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    private IEnumerator MaxSpeedSustain(float times)
    {
        // Adds 0.2 to both Speed and MaxSpeed, so a damage interval that ends mid-boost keeps the
        // boost. Overlapping calls stack, and each one removes only its own 0.2.
        AudioManage.Instance.Play((int)Mp3Enum.Audio_约瑟感叹_02, 0);
        GameObject Obj = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefab/Effect/accelerate"), Vector3.zero, Quaternion.identity, this.transform);
        Obj.transform.localPosition = Vector3.zero;
        Obj.transform.localRotation = Quaternion.Euler(0, -180, 0);

        Speed += 0.2f;
        MaxSpeed += 0.2f;

        yield return new WaitForSeconds(times);

        Speed -= 0.2f;
        MaxSpeed -= 0.2f;

        GameObject.Destroy(Obj);
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled car does not respond to AgainGame.
        GameManage.Instance.AgainGame += AgainGames;
    }

    private void OnDisable()
    {
        GameManage.Instance.AgainGame -= AgainGames;
    }

    /// <summary>
    /// 虚拟摇杆
    /// </summary>
    /// <param name="eTC"></param>
    public void Joystick(ETCJoystick eTC = null)
    {
        // Uses the given joystick if there is one, otherwise looks one up by the name "Joystick";
        // OnDestroy removes the listener.
        if (eTC)
            controlETCJoystick = eTC;
        else
            controlETCJoystick = ETCInput.GetControlJoystick("Joystick");

        if (controlETCJoystick)
            controlETCJoystick.onMove.AddListener(OnETCMove);
    }

    private void OnETCMove(Vector2 vector2)
    {
        // Atan2(x, y) gives the stick's heading in degrees from its +Y direction, so pushing up
        // faces 0 and pushing right faces 90 around the world Y axis.
        float angle = Mathf.Atan2(vector2.x, vector2.y) * Mathf.Rad2Deg;
        // Lerping by 5% on each move event (one a frame) at 60 fps, scaled by the frame time, gives
        // a smoothed turn rather than a snap.
        GameManage.Instance.Player.transform.rotation = Quaternion.Lerp(GameManage.Instance.Player.transform.rotation,
                                                                        Quaternion.Euler(new Vector3(0, angle, 0)),
                                                                        0.05f * Time.deltaTime * 60);
    }

    /// <summary>
    /// 左右点屏转动
    /// </summary>
    private void OnTouchLRMove()
    {
        // Only active in LRTouch mode while the game is underway.
        if (GameManage.Instance.GameStatus == Game_Status.Underway && GameManage.Instance.touchMode == TouchMode.LRTouch)
        {
            if (Input.GetMouseButton(0) || Input.touchCount > 0)
            {
                // Uses the most recent touch, or the mouse position when there is no touch.
                TouchVector2 = Input.touchCount > 0 ? Input.touches[Input.touchCount - 1].position : (Vector2)Input.mousePosition;

                // An x of exactly 0 is skipped; the left half of the screen turns the car left and
                // the right half turns it right.
                if (TouchVector2.x != 0 && TouchVector2.x < ScreenWidth / 2)
                {
                    // Turns 2 degrees a frame at 60 fps, scaled by the frame time.
                    GameManage.Instance.Player.transform.Rotate(Vector3.down * 2f * Time.deltaTime * 60);
                }
                else if (TouchVector2.x != 0 && TouchVector2.x >= ScreenWidth / 2)
                {
                    GameManage.Instance.Player.transform.Rotate(Vector3.up * 2f * Time.deltaTime * 60);
                }
            }
        }
    }

    private void Update()
    {
        #region 无敌状态

        // Speed is the distance of a frame at 60 fps, scaled by the frame time for any frame rate.
        if (GameManage.Instance.GameStatus == Game_Status.Underway)
            transform.Translate(Vector3.forward * Speed * Time.deltaTime * 60);

        OnTouchLRMove();

        // When the damage or immunity interval runs out, restores the speed, stops the blink,
        // resets the colour to white and switches the material back to Cutout.
        if (DamageInterval > 0)
        {
            DamageInterval -= Time.deltaTime;
            if (DamageInterval <= 0)
            {
                Speed = MaxSpeed;
                colorTween.Pause();
                mat.color = Color.white;
                SetMaterialRenderingMode(mat, RenderingMode.Cutout);
            }
        }
        #endregion

        #region Debug

        if (Input.GetKeyDown(KeyCode.Z)) StartCoroutine(Invincible(6));
        if (Input.GetKeyDown(KeyCode.X)) StartCoroutine(MaxSpeedSustain(6));
        if (Input.GetKeyDown(KeyCode.C)) MassHealing(1);
        #endregion
    }

    /// <summary>
    /// Looks up the skill code of the car whose CarResources equals name, runs its effect and
    /// returns the code as an int. No match or an unknown code returns 0 with no effect, and code 7
    /// returns 7 with no effect here. Example: "2" starts an 8 s boost and returns 2.
    /// </summary>
    public int Skills(string name)
    {
        string Skill = "0";

        for (int i = 0; i < DataRead.Instance.carRoot.Links.Count; i++)
        {
            if (name == DataRead.Instance.carRoot.Links[i].CarResources)
            {
                Skill = DataRead.Instance.carRoot.Links[i].Skill;
                break;
            }
        }

        int Types = 0;

        switch (Skill)
        {
            case "1":
                StartCoroutine(MaxSpeedSustain(5));
                Types = 1;
                break;
            case "2":
                StartCoroutine(MaxSpeedSustain(8));
                Types = 2;
                break;
            case "3":
                StartCoroutine(Invincible(5));
                Types = 3;
                break;
            case "4":
                StartCoroutine(Invincible(8));
                Types = 4;
                break;
            case "5":
                MassHealing(1);
                Types = 5;
                break;
            case "6":
                MassHealing(2);
                Types = 6;
                break;
            case "7":
                Types = 7;
                break;
        }

        return Types;
    }

    /// <summary>
    /// 治疗回复
    /// </summary>
    /// <param name="x"></param>
    private void MassHealing(int x)
    {
        // Plays the sound and effect, then passes the negated amount to
        // GameManage.Instance.PlayerHp; for example, x = 2 passes -2.
        AudioManage.Instance.Play((int)Mp3Enum.Audio_镇定力食人花, 0);
        GameObject Obj = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefab/Effect/blood"), Vector3.zero, Quaternion.identity, this.transform);
        Obj.transform.localPosition = Vector3.zero;

        GameManage.Instance.PlayerHp(-x);

    }

    private void OnCollisionEnter(Collision collision)
    {
        DamagePenalty(collision.transform);

    }

    /// <summary>
    /// Runs every physics step while the bodies touch; the DamageInterval check in DamagePenalty
    /// limits this to one hit per interval.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        DamagePenalty(collision.transform);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Triggers count only for objects named exactly "Missile", and DamagePenalty still
        // requires the Trace or Finish tag.
        if (other.gameObject.name == "Missile")
            DamagePenalty(other.transform);
    }

    /// <summary> 碰撞造成的减速效果 </summary>
    private void DamagePenalty(Transform collision)
    {
        // Only the Trace and Finish tags hurt, and only when no interval is running and the game
        // is underway.
        if (collision.gameObject.tag == "Trace" || collision.gameObject.tag == "Finish")
        {
            if (DamageInterval <= 0 && GameManage.Instance.GameStatus == Game_Status.Underway)
            {
                if (collision.gameObject.tag == "Finish")
                    GameManage.Instance.Task_AvoidBuilding();

                // Impact effect at the midpoint between the car and the object hit, parented to
                // the car.
                Instantiate(Resources.Load("Prefab/Effect/pengzhuang"), (collision.position + transform.position) / 2, Quaternion.identity, transform);

                // A missile passes 1 as the first argument and anything else passes 0; the
                // returned value decides what follows.
                Hp = GameManage.Instance.PlayerHp((collision.gameObject.name == "Missile" ? 1 : 0), 1);
                if (Trailing) GameManage.Instance.RecycleObj(Trailing);

                if (Hp > 0)
                {
                    // The trail prefab is chosen by the remaining Hp; for example, Hp 2 loads
                    // Prefab/Effect/Effect2.
                    GameObject Obj = Resources.Load<GameObject>("Prefab/Effect/Effect" + Hp);
                    Trailing = GameManage.Instance.OnPoolObj(Obj, Vector3.zero, Quaternion.Euler(180f, 0, 0), transform);

                    // Gives 2 s of hit immunity with the car fading and blinking; Update ends
                    // both.
                    DamageInterval = 2f;

                    SetMaterialRenderingMode(mat, RenderingMode.Transparent);
                    colorTween.Play();
                }
                else
                {

                    // At Hp 0 or below, spawns an explosion in world space and hides every mesh of
                    // the car.
                    Instantiate(Resources.Load("Prefab/Effect/baozha"), transform.position, Quaternion.Euler(-90, 0, 0));

                    OnCloseOpen(transform.GetComponentsInChildren<MeshRenderer>(true), false);

                }

            }
        }
    }



    /// <summary>
    /// 开启或关闭车
    /// </summary>
    /// <param name="isOn"></param>
    public void OnCloseOpen(MeshRenderer[] mesh, bool isOn, float immune = 0)
    {
        // A null array means all child MeshRenderers, inactive ones included.
        if (mesh == null)
            mesh = transform.GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < mesh.Length; i++)
        {
            mesh[i].enabled = isOn;
        }


        // A non-zero immune starts an immunity interval with the blink, as after a hit; Resurgence
        // passes 2 s.
        if (immune != 0)
        {
            DamageInterval = immune;
            colorTween.Play();
        }
    }
    /// <summary>
    /// Enables the joystick only in ETC摇杆 mode and disables it in LRTouch; any other mode leaves it
    /// unchanged.
    /// </summary>
    void GamebBegin()
    {
        if (GameManage.Instance.touchMode == TouchMode.ETC摇杆)
            controlETCJoystick.enabled = true;
        else if (GameManage.Instance.touchMode == TouchMode.LRTouch)
            controlETCJoystick.enabled = false;
    }

    private void OnDestroy()
    {
        // RemoveAllListeners clears every onMove listener on that joystick, not only OnETCMove.
        if (controlETCJoystick) controlETCJoystick.onMove.RemoveAllListeners();
        if (colorTween != null) colorTween.Kill();
    }
    /// <summary>
    /// Handler for GameManage's AgainGame event: puts the car back at the origin, restores its
    /// colour, swaps in a fresh trail and shows every mesh again.
    /// </summary>
    private void AgainGames()
    {
        transform.position = Vector3.zero;
        mat.color = Color.white;

        if (Trailing) GameManage.Instance.RecycleObj(Trailing);

        #region 生成在车的下面

        Trailing = GameManage.Instance.OnPoolObj("Effect3", Vector3.zero, Quaternion.Euler(180f, 0, 0), transform);

        #endregion
        OnCloseOpen(transform.GetComponentsInChildren<MeshRenderer>(true), true);



    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Resurgence()
    {
        // Shows the car again with 2 s of hit immunity, then replaces the trail with a fresh one
        // reset to its local position and rotation.
        OnCloseOpen(null, true, 2);

        if (Trailing) GameManage.Instance.RecycleObj(Trailing);
        #region 生成在车的下面

        Trailing = GameManage.Instance.OnPoolObj("Effect3", Vector3.zero, Quaternion.Euler(180, 0, 0), transform);

        Trailing.transform.localPosition = Vector3.zero;
        Trailing.transform.localRotation = Quaternion.Euler(180, 0, 0);
        #endregion






    }

    /// <summary>
    /// Sets the blend factors, depth writing, keywords and render queue that Unity's Standard
    /// shader uses for each of its four modes. Opaque uses queue -1, which falls back to the shader
    /// default, and Cutout uses 2450, the alpha-test queue. Fade uses straight alpha blending and
    /// Transparent uses premultiplied alpha, both in queue 3000 without depth writing.
    /// </summary>
    public static void SetMaterialRenderingMode(Material material, RenderingMode renderingMode)
    {
        switch (renderingMode)
        {
            case PlayerControl.RenderingMode.Opaque:
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                material.SetInt("_ZWrite", 1);
                material.DisableKeyword("_ALPHATEST_ON");
                material.DisableKeyword("_ALPHABLEND_ON");
                material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = -1;
                break;

            case PlayerControl.RenderingMode.Cutout:
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                material.SetInt("_ZWrite", 1);
                material.EnableKeyword("_ALPHATEST_ON");
                material.DisableKeyword("_ALPHABLEND_ON");
                material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = 2450;
                break;

            case PlayerControl.RenderingMode.Fade:
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                material.SetInt("_ZWrite", 0);
                material.DisableKeyword("_ALPHATEST_ON");
                material.EnableKeyword("_ALPHABLEND_ON");
                material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = 3000;
                break;

            case PlayerControl.RenderingMode.Transparent:
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                material.SetInt("_ZWrite", 0);
                material.DisableKeyword("_ALPHATEST_ON");
                material.DisableKeyword("_ALPHABLEND_ON");
                material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = 3000;
                break;
        }
    }



}
