/*
 * Tests the scenery, UI, data and effect scripts, each on a fresh host world. A test builds
 * objects with Add and Set, then moves the clock with Host.Step or Host.Run. Triggers are driven
 * by sending their message directly, with a collider tagged Player as the argument. Results are
 * read from transforms, components and logged output. Destruction is checked with == null, which
 * the stub makes true for destroyed objects.
 */
using Cinemachine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scenery, UI, data and effects.
public class SceneryTests : GameTest
{
    readonly Collider touch;

    /// <summary>
    /// A collider tagged Player, passed as the argument to trigger messages so the scripts treat
    /// the touch as the player's.
    /// </summary>
    public SceneryTests() => touch = Add<Collider>("Player");

    [Fact]
    public void BreakableBox()
    {
        Box box = Add<Box>();
        Rigidbody piece = Add<Rigidbody>();
        piece.isKinematic = true;
        piece.transform.SetParent(box.transform);
        Set(box, "rigidbodies", new[] { piece }, "min", 1f, "max", 2f);
        Host.Step();
        // The touch frees the piece: it stops being kinematic and gets an upward speed between min
        // 1 and max 2.
        box.SendMessage("OnTriggerEnter", touch);
        Assert.False(piece.isKinematic);
        Assert.InRange(piece.velocity.y, 1, 2);
        Assert.Equal(piece.velocity, piece.angularVelocity);
        // The box must still exist at 2.9 seconds and be gone by 3.1 seconds, together with its
        // piece.
        Host.Run(2.9f);
        Assert.False(box == null);
        Host.Run(0.2f);
        Assert.True(box == null && piece == null);
    }

    [Fact]
    public void Butterfly()
    {
        Butterfly butterfly = Set(Add<Butterfly>(), "speed", 1f, "radius", 2f, "smallMove", true);
        Animator animator = butterfly.gameObject.AddComponent<Animator>();
        Transform t = butterfly.transform;
        t.position = new Vector3(1, 5, 1);
        Host.Run(1);
        Vector3 last = t.position;
        Host.Step();
        Assert.True(animator.GetBool("SmallMove"));
        Assert.Equal(5, t.position.y);
        // With radius 2 the butterfly stays 2 from its start at (1, 5, 1) and keeps height 5. It
        // faces along its last step, so forward matches the normalized movement.
        Assert.Equal(2, (t.position - new Vector3(1, 5, 1)).magnitude, 3);
        Assert.Equal(0, (t.forward - (t.position - last).normalized).magnitude, 3);
    }

    [Fact]
    public void BackgroundClouds()
    {
        SceneManager.LoadScene(3);
        Time.fixedDeltaTime = 0.04f; // every other frame has no physics step
        Host.Step();
        GameObject prefab = Host.Prefab("Cloud");
        Set(prefab.AddComponent<Cloud>(), "scaleChangeSpeed", 1f);
        Set(Add<CloudSystem>(), "clouds", new[] { prefab }, "minWaitTime", 1f, "maxWaitTime", 1f, "maxstartX", 10f, "maxstartY", 10f, "maxStartZ", 10f);
        // With both wait times at 1 second, 1.1 seconds must yield exactly two active clouds, each
        // spawned with z between 0 and 10.
        Host.Run(1.1f);
        GameObject[] spawned = Host.objects.Where(o => o.name == "Cloud" && o.activeInHierarchy).ToArray();
        Assert.Equal(2, spawned.Length);
        Assert.All(spawned, o => Assert.InRange(o.transform.position.z, 0, 10));

        Cloud cloud = Set(Add<Cloud>(), "moveSpeed", 100f, "scaleChangeSpeed", 20f);
        Host.Run(2.1f);
        // moveSpeed 100 for 2.1 seconds gives x = 100 × 2.1 = 210. By then the scale has grown to
        // just over 10, and it shrinks below 10 within the next 0.3 seconds.
        Assert.InRange(cloud.transform.localScale.x, 10, 10.5f);
        Assert.Equal(210, cloud.transform.position.x, 0);
        Host.Run(0.3f);
        Assert.True(cloud.transform.localScale.x < 10);
        // After 2.9 seconds in all, the shrinking cloud has destroyed itself.
        Host.Run(0.5f);
        Assert.True(cloud == null);
    }

    [Fact]
    public void Signboard()
    {
        GameObject board = new GameObject("Board");
        Text text = Add<Text>();
        Signboard sign = Set(Add<Signboard>(), "message", "Look", "board", board, "boardText", text);
        Host.Step();
        Assert.Equal("Look", text.text);
        // The signboard reacts to OnTriggerStay rather than OnTriggerEnter, so that is the message
        // sent to it.
        GrowsWhilePlayerInside(sign, "OnTriggerStay", board.transform);
    }

    // Hidden at zero scale; the player entering grows it to full size, leaving shrinks it away.
    void GrowsWhilePlayerInside(Component trigger, string enter, Transform shown)
    {
        Assert.Equal(Vector3.zero, shown.localScale);
        trigger.SendMessage(enter, touch);
        // 0.6 seconds is long enough for a full grow or a full shrink.
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, shown.localScale);
        trigger.SendMessage("OnTriggerExit", touch);
        Host.Run(0.6f);
        Assert.Equal(Vector3.zero, shown.localScale);
    }

    [Fact]
    public void ControlHint()
    {
        Text hint = Add<Text>();
        ControlNav nav = Set(Add<ControlNav>(), "navUIObj", hint.gameObject, "text", "Jump");
        Host.Step();
        Assert.Equal("Jump", hint.text);
        GrowsWhilePlayerInside(nav, "OnTriggerEnter", hint.transform);
        // Destroying the hint's owner must also hide the hint object.
        Object.Destroy(nav.gameObject);
        Host.Step();
        Assert.False(hint.gameObject.activeSelf);
    }

    [Fact]
    public void BodyColour()
    {
        SkinnedMeshRenderer mesh = Add<SkinnedMeshRenderer>();
        mesh.materials = new[] { new Material(), new Material() };
        Set(mesh.gameObject.AddComponent<ChangeBodyColor>(), "mesh", mesh, "color", Color.red);
        SkinnedMeshRenderer vivid = Add<SkinnedMeshRenderer>();
        Set(vivid.gameObject.AddComponent<ChangeBodyColor>(), "mesh", vivid, "random", true);
        Host.Step();
        Assert.All(mesh.materials, m => Assert.Equal(Color.red, m.color));
        float[] rgb = { vivid.material.color.r, vivid.material.color.g, vivid.material.color.b };
        Assert.Equal(1, rgb.Max());
        // The random colour is a vivid one. Its channels have maximum 1 and minimum 0.38, which
        // fits HSVToRGB with value 1 and saturation 0.62, since the lowest channel is V − V·S = 1
        // − 0.62.
        Assert.Equal(0.38f, rgb.Min(), 2);
    }

    [Fact]
    public void IdleAnimation()
    {
        Animator animator = Add<Animator>();
        IdleAnimation idle = Set(animator.gameObject.AddComponent<IdleAnimation>(), "waitTimeMin", 1f, "waitTimeMax", 1f);
        Host.Run(0.9f);
        Assert.Equal(0, animator.GetInteger("Idle"));
        Host.Run(0.2f);
        Assert.InRange(animator.GetInteger("Idle"), 1, 2);
        idle.SendMessage("IdleBack");
        Assert.Equal(0, animator.GetInteger("Idle"));
    }

    [Fact]
    public void Footsteps()
    {
        AudioClip[] clips = Enumerable.Range(0, 14).Select(_ => new AudioClip()).ToArray();
        WalkSound walker = Set(Add<WalkSound>(), "clips", clips);
        AudioSource source = walker.gameObject.AddComponent<AudioSource>();
        walker.transform.position = new Vector3(3, 1, 3);
        Collider ground = Add<Collider>();
        ground.size = new Vector3(10, 1, 10);
        Host.Step();
        string[] tags = { "Grass", "Rock", "Wood", "Water", "Cloud" };
        // Start indices into the 14 clips for each tag: Grass 0–1, Rock 2–4, Wood 5–7, Water 8–10,
        // Cloud 11–13. Each step must pick a clip from its tag's range.
        int[] first = { 0, 2, 5, 8, 11, 14 };
        for (int i = 0; i < tags.Length; i++)
        {
            ground.gameObject.tag = tags[i];
            walker.SendMessage("Run");
            Assert.InRange(System.Array.IndexOf(clips, source.played), first[i], first[i + 1] - 1);
        }
        source.played = null;
        // Raised to y 3, the walker is above the ground box at the origin (10 by 1 by 10), so no
        // ground is found and nothing plays.
        walker.transform.position = new Vector3(3, 3, 3);
        walker.SendMessage("Run");
        Assert.Null(source.played);
    }

    [Fact]
    public void CameraReset()
    {
        CinemachineFreeLook freeLook = Add<CinemachineFreeLook>();
        freeLook.m_YAxisRecentering.m_enabled = true;
        freeLook.gameObject.AddComponent<CameraReset>();
        Host.Step();
        // Start turns height recentering off. Pressing CameraReset turns both recenterings on for
        // the next frame, and they are off again within 0.3 seconds.
        Assert.False(freeLook.m_YAxisRecentering.m_enabled);
        Host.Press("CameraReset");
        Host.Step();
        Assert.True(freeLook.m_YAxisRecentering.m_enabled && freeLook.m_RecenterToTargetHeading.m_enabled);
        Host.Run(0.3f);
        Assert.False(freeLook.m_YAxisRecentering.m_enabled || freeLook.m_RecenterToTargetHeading.m_enabled);
    }

    [Fact]
    public void ScrollingImage()
    {
        Image image = Add<Image>();
        Set(image.gameObject.AddComponent<ImageScroll>(), "speed", new Vector2(0.5f, 0.25f));
        Host.Step(4);
        // Speed (0.5, 0.25) over 4 frames gives offset (2, 1), so the offset grows by speed once
        // per frame, not per second.
        Assert.Equal((2f, 1f), (image.material.mainTextureOffset.x, image.material.mainTextureOffset.y));
    }

    [Fact]
    public void LifeGauge()
    {
        LifeGauge gauge = Set(Add<LifeGauge>(), "lifeObj", Host.Prefab("Life"));
        // Each call rebuilds the gauge's children to match the life count: 3, then 5, then 2.
        // Taking 1 damage from 2 leaves 1.
        foreach (int life in new[] { 3, 5, 2 })
        {
            gauge.SetLifeGauge(life);
            Host.Step();
            Assert.Equal(life, gauge.transform.childCount);
        }
        gauge.SetLifeDamage(1);
        Host.Step();
        Assert.Equal(1, gauge.transform.childCount);
    }

    [Fact]
    public void CollectionPanel()
    {
        EventSystem eventSystem = Add<EventSystem>();
        CollectionPanel panel = Add<CollectionPanel>();
        Button back = Add<Button>(), see = Add<Button>();
        back.transform.SetParent(panel.transform);
        Set(panel, "backButton", back, "seeButton", see);
        Host.Step();
        // The panel hides itself at start. Opening it selects the back button, and closing it
        // returns the selection to the see button.
        Assert.False(panel.gameObject.activeSelf);
        panel.OnPushSeeButton();
        Assert.True(panel.gameObject.activeSelf);
        Assert.Same(back.gameObject, eventSystem.currentSelectedGameObject);
        panel.OnPushBackButton();
        Assert.False(panel.gameObject.activeSelf);
        Assert.Same(see.gameObject, eventSystem.currentSelectedGameObject);
    }

    [Fact]
    public void ClickSound()
    {
        Button button = Add<Button>();
        AudioSource audio = button.gameObject.AddComponent<AudioSource>();
        audio.clip = new AudioClip();
        button.onClick.AddListener(button.gameObject.AddComponent<UIAudio>().OnClick);
        Host.Step();
        button.onClick.Invoke();
        Assert.Same(audio.clip, audio.played);
    }

    [Fact]
    public void KeysOnlyUi()
    {
        EventSystem eventSystem = Add<EventSystem>();
        eventSystem.gameObject.AddComponent<IgnoreMouseInputModule>();
        Button button = Add<Button>();
        int clicks = 0;
        button.onClick.AddListener(() => clicks++);
        button.Select();
        Host.Press("Submit");
        Host.Step();
        eventSystem.sendNavigationEvents = false;
        Host.Press("Submit");
        Host.Step();
        // Only the first Submit clicks; after navigation events are switched off, the second press
        // does nothing.
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void ShelterData()
    {
        // Gives the shelters hp 40 and 41 in order, so the Easy shelter has 40.
        Shelter[] shelters = new[] { "Easy", "Hard" }.Select((name, i) => Set(ScriptableObject.CreateInstance<Shelter>(), "shelterName", name, "hp", 40 + i)).ToArray();
        ShelterDataBase data = ScriptableObject.CreateInstance<ShelterDataBase>();
        data.GetShelterLists().AddRange(shelters);
        ShelterManager manager = Set(Add<ShelterManager>(), "shelterData", data);
        Assert.Same(shelters[1], manager.GetShelter("Hard"));
        Assert.Null(manager.GetShelter("Normal"));
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Host.Step();
        // Start must print only the Easy shelter's hp, 40; output is captured because the stub's
        // Debug.Log writes to the console.
        Assert.Equal("40", log.ToString().Trim());
    }

    [Fact]
    public void EffectAutoDestruct()
    {
        ParticleSystem[] effects = { Add<ParticleSystem>(), Add<ParticleSystem>() };
        effects[0].gameObject.AddComponent<CFX_AutoDestructShuriken>();
        effects[1].gameObject.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Host.Run(1);
        // While playing, both effects stay alive and active. After Stop, within 0.5 seconds the
        // first is destroyed, while the second with OnlyDeactivate is only switched off.
        Assert.All(effects, e => Assert.True(e.gameObject.activeSelf && e != null));
        foreach (ParticleSystem e in effects) e.Stop(true);
        Host.Run(0.5f);
        Assert.True(effects[0] == null);
        Assert.False(effects[1] == null || effects[1].gameObject.activeSelf);
    }

    [Fact]
    public void EffectAutoStop()
    {
        ParticleSystem effect = Add<ParticleSystem>();
        CFX_Demo_Translate translate = effect.gameObject.AddComponent<CFX_Demo_Translate>();
        effect.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
        Host.Run(2.4f);
        // The looped effect stops between 2.4 and 2.6 seconds, and the translate component is
        // disabled at the same time.
        Assert.True(effect.IsAlive(true) && translate.enabled);
        Host.Run(0.2f);
        Assert.False(effect.IsAlive(true) || translate.enabled);
    }

    [Fact]
    public void AutoRotate()
    {
        CFX_AutoRotate rotate = Add<CFX_AutoRotate>();
        rotate.rotation = new Vector3(0, 90, 0);
        Host.Run(0.5f);
        // A rate of 90 degrees per second for 0.5 seconds gives 45 degrees about y.
        Assert.Equal(45, rotate.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void RandomDirection()
    {
        CFX_Demo_RandomDir dir = Add<CFX_Demo_RandomDir>();
        (dir.min, dir.max) = (new Vector3(10, 20, 30), new Vector3(20, 40, 60));
        Host.Step();
        Vector3 angles = dir.transform.eulerAngles;
        // The ranges are padded by 0.01 because the angles come back from a quaternion and may
        // carry float error.
        Assert.InRange(angles.x, 9.99f, 20.01f);
        Assert.InRange(angles.y, 19.99f, 40.01f);
        Assert.InRange(angles.z, 29.99f, 60.01f);
    }

    [Fact]
    public void RandomTranslate()
    {
        CFX_Demo_RandomDirectionTranslate move = Add<CFX_Demo_RandomDirectionTranslate>();
        (move.speed, move.axis, move.gravity) = (10, Vector3.one, true);
        Host.Run(1);
        // Speed 10 for 1 second leaves a displacement that, less Physics.gravity, is 10 long.
        Assert.Equal(10, (move.transform.position - Physics.gravity).magnitude, 2);
    }

    [Fact]
    public void DemoTranslate()
    {
        CFX_Demo_Translate move = Add<CFX_Demo_Translate>();
        Host.Run(1);
        // With its defaults the effect moves 30 along z in one second.
        Assert.Equal(0, (move.transform.position - new Vector3(0, 0, 30)).magnitude, 2);
    }

    [Fact]
    public void OrbitCamera()
    {
        CFX_Demo_RotateCamera camera = Add<CFX_Demo_RotateCamera>();
        (camera.speed, camera.rotationCenter) = (90, new GameObject("Centre").transform);
        camera.transform.position = new Vector3(10, 0, 0);
        Host.Run(1);
        // Speed 90 for 1 second is a quarter turn about the centre at the origin, taking (10, 0,
        // 0) to (0, 0, -10).
        Assert.Equal(0, (camera.transform.position - new Vector3(0, 0, -10)).magnitude, 2);
        // The flag is static, so it is set back to true before the assert; the next second must
        // leave the camera where it was.
        CFX_Demo_RotateCamera.rotating = false;
        Host.Run(1);
        CFX_Demo_RotateCamera.rotating = true;
        Assert.Equal(0, (camera.transform.position - new Vector3(0, 0, -10)).magnitude, 2);
    }
}
