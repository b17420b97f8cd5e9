/*
 * Drives the story side of the game through a simulated host: saving and reloading progress,
 * fading between scenes, title, credit and thanks screens, talks and choices, tutorial steps,
 * objects that change with story progress, quests, mini games and the boss fight. Each test builds
 * components with Add, fills private fields by name with Set, then advances time with Host.Step or
 * Host.Run and checks components, the save data read through Saved and the current Scene number.
 * Save edits stored progress through a callback, and tests call it before the Step, trigger or
 * collision that must see the new value. Stage and Talk build the talk UI that several tests
 * share.
 */
using Cinemachine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Saving, scenes, story, quests, mini games and the boss.
public class StoryTests : GameTest
{
    /// <summary>
    /// Searched again on every read rather than cached; First throws InvalidOperationException when
    /// no object named Fade exists yet.
    /// </summary>
    static Image Overlay => Host.objects.First(o => o.name == "Fade").GetComponent<Image>();

    /// <summary>
    /// Stage takes directors indexed by main story number, as TutorialSteps shows; this empty array
    /// gives it none.
    /// </summary>
    static readonly PlayableDirector[] none = new PlayableDirector[0];

    [Fact]
    public void SaveAndLoad()
    {
        // A fresh save starts at scene 1, and the final tuple checks that the callback below
        // leaves that default untouched.
        Assert.Equal(1, Saved.sceneNum);
        // All five edits go through one callback, and each must read back unchanged.
        Save(d =>
        {
            d.gotItem.Add(4);
            d.solvedQuest[3] = 1;
            d.readStories.Add("Stage6-2");
            d.crushCloudClear = true;
            d.mainStory = 7;
        });
        SaveData data = Saved;
        Assert.Equal((4, 1, "Stage6-2", true, 7, 1), (data.gotItem.Single(), data.solvedQuest[3], data.readStories.Single(), data.crushCloudClear, data.mainStory, data.sceneNum));
    }

    [Fact]
    public void FadeAndChangeScene()
    {
        // Created in the current scene; after the change it must be destroyed, and the == null
        // check uses Unity's overloaded equality for destroyed objects.
        GameObject old = new GameObject("Old");
        FadeManager.FadeOut(3);
        Image overlay = Overlay;
        // Steps one frame at a time until scene 3 has loaded, failing if that takes a second or
        // more of game time.
        while (Scene != 3)
        {
            Assert.True(Time.time < 1);
            Host.Step();
        }
        // At the moment of the switch the overlay is fully opaque, and it survives the load while
        // the old object does not.
        Assert.Equal(1, overlay.color.a);
        Assert.True(old == null && overlay != null);
        Canvas canvas = overlay.GetComponent<Canvas>();
        // The overlay must draw above the rest of the screen: screen-space overlay with a positive
        // sorting order.
        Assert.True(canvas.renderMode == RenderMode.ScreenSpaceOverlay && canvas.sortingOrder > 0);
        Host.Run(0.6f);
        Assert.Equal(0, overlay.color.a);
        // FadeIn alone jumps to alpha 1 at once and is back to 0 within 0.6 s.
        FadeManager.FadeIn();
        Assert.Equal(1, Overlay.color.a);
        Host.Run(0.6f);
        Assert.Equal(0, Overlay.color.a);
    }

    [Fact]
    public void TitleScreen()
    {
        PlayableDirector director = Add<PlayableDirector>();
        Animation intro = Add<Animation>();
        // Set takes name and value pairs, here the director and the intro animation.
        Title title = Set(Add<Title>(), "director", director, "animation", intro);
        Host.Step();
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // On the first frame the cursor is hidden and locked and the overlay is close to opaque,
        // between 0.9 and 1.
        Assert.InRange(Overlay.color.a, 0.9f, 1);
        // A second press must not start a second routine: only one routine owned by the title
        // exists afterwards.
        title.OnPushStartButton();
        title.OnPushStartButton();
        Assert.Single(Host.routines, r => r.owner == title);
        // The intro starts between 0.4 and 0.6 s after the press, together with the director.
        Host.Run(0.4f);
        Assert.False(intro.isPlaying);
        Host.Run(0.2f);
        Assert.True(intro.isPlaying);
        Assert.Equal(PlayState.Playing, director.state);
        // Quitting waits the same 0.4 to 0.6 s window before Host.quit is set.
        title.OnPushQuitButton();
        Host.Run(0.4f);
        Assert.False(Host.quit);
        Host.Run(0.2f);
        Assert.True(Host.quit);
    }

    [Fact]
    public void TitleStart()
    {
        TitleStart start = Add<TitleStart>();
        AudioSource wind = start.gameObject.AddComponent<AudioSource>();
        Host.Step();
        // Wind is called by name and must start the AudioSource on the same object.
        start.SendMessage("Wind");
        Assert.True(wind.isPlaying);
        // With the default save, NextScene loads scene 1 within 0.6 s.
        start.NextScene();
        Host.Run(0.6f);
        Assert.Equal(1, Scene);
        // With sceneNum saved as 3, a new TitleStart loads scene 3 instead, checked after 1.2 s.
        Save(d => d.sceneNum = 3);
        Add<TitleStart>().NextScene();
        Host.Run(1.2f);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void SceneTitleText()
    {
        Text text = Add<Text>();
        // At changeSpeed 2 the alpha after 0.3 s is near 0.3 × 2 = 0.6, hence the 0.5 to 0.7
        // range; it holds at 1 by 1.4 s, is fading at 1.7 s and the object is inactive by 2.2 s.
        Set(text.gameObject.AddComponent<SceneTitleText>(), "changeSpeed", 2f, "waitTime", 1f);
        Host.Run(0.3f);
        Assert.InRange(text.color.a, 0.5f, 0.7f);
        Host.Run(1.1f);
        Assert.Equal(1, text.color.a);
        Host.Run(0.3f);
        Assert.InRange(text.color.a, 0.1f, 0.9f);
        Host.Run(0.5f);
        Assert.False(text.gameObject.activeSelf);
    }

    [Fact]
    public void StaffRoll()
    {
        // The roll runs inside scene 8 so the later scene checks show whether it left.
        SceneManager.LoadScene(8);
        Host.Step();
        // At speed 4 the roll is at y = 4 × 0.8 = 3.2 after 0.8 s even though Jump was pressed at
        // the start, so the early press does not skip it.
        StuffRoll roll = Set(Add<StuffRoll>(), "speed", 4f, "stopTime", 1f);
        Host.Press("Jump");
        Host.Run(0.8f);
        Assert.Equal(3.2f, roll.transform.position.y, 2);
        Host.Run(0.6f);
        Assert.Equal(8, Scene);
        // By 1.4 s it has stopped at 4 × stopTime 1 = 4 and the scene is still 8; only a press
        // after the stop returns to scene 0.
        Assert.Equal(4, roll.transform.position.y, 1);
        Host.Press("Jump");
        Host.Run(0.6f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void ThanksScene()
    {
        // sceneNum is set to 6 first so that the reset to 1 on the Jump press is visible, before
        // scene 0 loads within 0.6 s.
        Save(d => d.sceneNum = 6);
        SceneManager.LoadScene(9);
        Host.Step();
        Add<ThanksScene>();
        Host.Step();
        Host.Press("Jump");
        Host.Step();
        Assert.Equal(1, Saved.sceneNum);
        Host.Run(0.6f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void ScenePortal()
    {
        // The portal leads to scene 4 but opens only once mainStory reaches showMainStoryNum 5.
        ChangeScene portal = Set(Add<ChangeScene>(), "nextSceneNum", 4, "showMainStoryNum", 5);
        // The collision only needs an object tagged Player.
        Collision touch = new Collision(new GameObject("Player") { tag = "Player" });
        Save(d => d.mainStory = 4);
        Host.Step();
        portal.SendMessage("OnCollisionEnter", touch);
        Host.Run(0.6f);
        // At story 4 nothing happens: the scene stays 0 and the saved sceneNum keeps 1.
        Assert.Equal((0, 1), (Scene, Saved.sceneNum));
        Save(d => d.mainStory = 5);
        portal.SendMessage("OnCollisionEnter", touch);
        Host.Run(0.6f);
        // At story 5 the portal loads scene 4 and also stores it as sceneNum.
        Assert.Equal((4, 4), (Scene, Saved.sceneNum));
    }

    [Fact]
    public void GameOver()
    {
        // Tuple assignment saves max HP 5, current HP 0 and scene 3 in one callback.
        Save(d => (d.maxHp, d.nowHp, d.sceneNum) = (5, 0, 3));
        GameOverText text = Add<GameOverText>();
        Animator animator = text.gameObject.AddComponent<Animator>();
        Host.Step();
        // The coroutine is started by name; after 1.1 s the animator is in the GameOver state.
        text.StartCoroutine("GameOverAnim");
        Host.Run(1.1f);
        Assert.Equal("GameOver", animator.state);
        Host.Run(5);
        // By 6.1 s HP is restored to the maximum 5, and by 6.7 s scene 3 has loaded again.
        Assert.Equal(5, Saved.nowHp);
        Host.Run(0.6f);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void TalkWithACharacter()
    {
        Sprite owl = new Sprite();
        // One talk named A with end event Tutorial1End; its first line carries the owl sprite and
        // the ChooseSystemShow event, its second has an empty speaker.
        Stage(none, Talk("A", "Tutorial1End", Line("Owl", "Hello", "ChooseSystemShow", owl), Line("", "Bye")));
        // storyName is indexed by mainStory: entry 0 is empty and entry 1 names talk A, so the
        // press with the starting save opens nothing.
        TalkableChara chara = Set(Add<TalkableChara>(), "storyName", new[] { "", "A" }, "talkEvent", talk);
        Rigidbody body = player.GetComponent<Rigidbody>();
        Host.Step();
        Host.Press("Jump");
        chara.SendMessage("OnTriggerStay", playerCollider);
        Assert.False(talk.isPlaying);
        TalkableChara past = Set(Add<TalkableChara>(), "storyName", new[] { "A", "" }, "talkEvent", talk);
        Save(d => d.mainStory = 2); // past the end, whose entry is empty
        Host.Step();
        Host.Press("Jump");
        past.SendMessage("OnTriggerStay", playerCollider);
        Assert.False(talk.isPlaying);

        Save(d => d.mainStory = 1);
        Host.Step();
        // Zeroed so the later velocity check shows that the Jump press ending the talk does not
        // also make the player jump.
        body.velocity = Vector3.zero;
        Host.Press("Jump");
        chara.SendMessage("OnTriggerStay", playerCollider);
        // An opened talk shows chat panel, choices and portrait and hides the main UI.
        Assert.True(talk.isPlaying && chatPanel.activeSelf && chooseSystem.activeSelf && charaImage.enabled);
        Assert.False(ui.activeSelf);
        Assert.Equal(("Owl", owl), (character.text, charaImage.sprite));
        // Text is typed out: after 0.22 s only the two letters He are shown.
        Host.Run(0.22f);
        Assert.Equal("He", chat.text);
        // A press while the line is still typing, with the trigger still firing, must not start
        // another talk: one routine remains and the line completes.
        Host.Press("Jump");
        chara.SendMessage("OnTriggerStay", playerCollider);
        Host.Step();
        Assert.Single(Host.routines);
        Host.Run(0.2f);
        Assert.Equal("Hello", chat.text);
        // The next line has an empty speaker, which hides the portrait.
        Host.Press("Jump");
        Host.Step();
        Assert.False(charaImage.enabled);
        Host.Run(0.5f);
        Assert.Equal("Bye", chat.text);
        // The last press closes the talk, shows the UI and tutorial panel, raises mainStory from 1
        // to 2 and leaves vertical velocity at 0.
        Host.Press("Jump");
        Host.Step();
        Assert.False(talk.isPlaying || chatPanel.activeSelf || chooseSystem.activeSelf);
        Assert.True(ui.activeSelf && tutorialPanel.activeSelf);
        Assert.Equal((2, 0f), (Saved.mainStory, body.velocity.y));

        // Once the talk is over, Jump makes the player jump again.
        Host.Press("Jump");
        Host.Step();
        Assert.True(body.velocity.y > 0);
        Host.Press("Jump");
        chara.SendMessage("OnTriggerStay", playerCollider);
        Assert.Equal("Owl", character.text);
    }

    [Fact]
    public void ChoiceInATalk()
    {
        Stage(none);
        EventSystem eventSystem = Add<EventSystem>();
        Host.Step();
        Button first = Add<Button>();
        first.transform.SetParent(chooseSystem.transform);
        Add<Button>().transform.SetParent(chooseSystem.transform);
        Set(chooseSystem.AddComponent<Choice>(), "eventSystem", eventSystem);
        // The first child button is selected one frame after the choices are shown, not at once.
        talk.ChooseSystemShow();
        Assert.Null(eventSystem.currentSelectedGameObject);
        Host.Step();
        Assert.Same(first.gameObject, eventSystem.currentSelectedGameObject);
        talk.ChooseSystemClose();
        Assert.False(chooseSystem.activeSelf);
        Sprite sprite = new Sprite();
        // ShowDecideEvent writes text, speaker and sprite immediately, without typing.
        talk.ShowDecideEvent("Go?", "Owl", sprite);
        Assert.Equal(("Go?", "Owl", sprite), (chat.text, character.text, charaImage.sprite));
    }

    [Fact]
    public void TutorialSteps()
    {
        // 29 directors so that every story number from 0 to 28 has one.
        PlayableDirector[] directors = Enumerable.Range(0, 29).Select(_ => Add<PlayableDirector>()).ToArray();
        // Builds a tutorial child with a step number, parented under the tutorial object.
        TutorialChild Child(int num)
        {
            TutorialChild child = Set(Add<TutorialChild>(), "num", num);
            child.transform.SetParent(tutorial.transform);
            return child;
        }
        // At story 6 the staged director 6 plays and the feather is shown.
        Save(d => d.mainStory = 6);
        Stage(directors);
        Host.Step();
        Assert.Equal(PlayState.Playing, directors[6].state);
        Assert.True(feather.activeSelf);
        // Tutorial8End raises mainStory to 9 and shows the tutorial panel with a hint.
        Master.instance.SendMessage("Tutorial8End");
        Assert.Equal(9, Saved.mainStory);
        Assert.True(tutorialPanel.activeSelf);
        Assert.NotEmpty(hint.text);

        // A child numbered below the current story deactivates on the next frame; the child for 9
        // plays director 9 on touch and hides itself and the panel.
        TutorialChild passed = Child(8), next = Child(9);
        Host.Step();
        Assert.False(passed.gameObject.activeSelf);
        next.SendMessage("OnTriggerEnter", playerCollider);
        Assert.Equal(PlayState.Playing, directors[9].state);
        Assert.False(next.gameObject.activeSelf || tutorialPanel.activeSelf);

        // At the last story number 28 the director is paused and the feather hidden.
        Save(d => d.mainStory = 28);
        Stage(directors);
        Host.Step();
        Assert.Equal(PlayState.Paused, directors[28].state);
        Assert.False(feather.activeSelf);
        tutorial.GotoStaffRoll();
        Host.Run(0.6f);
        Assert.Equal(8, Scene);
    }

    [Fact]
    public void AthleticCourse()
    {
        Stage(none);
        // Sets the story, adds a manager with the given item list and runs one frame.
        void Course(int mainStory, params int[] items)
        {
            Save(d => d.mainStory = mainStory);
            Set(Add<AthleticManager>(), "itemsNum", items);
            Host.Step();
        }
        // The player owns items 1 to 4 for every course below.
        Save(d => d.gotItem.AddRange(new[] { 1, 2, 3, 4 }));
        Course(18, 1, 2, 5);
        // With items 1 to 4 owned, a list of 1 to 4 leaves story 18 as it is, 1, 2, 3, 5 raises it
        // to 19, and at 19 the list 1 to 3 keeps 19.
        Course(18, 1, 2, 3, 4);
        Assert.Equal(18, Saved.mainStory);
        Course(18, 1, 2, 3, 5);
        Assert.Equal(19, Saved.mainStory);
        Course(19, 1, 2, 3);
        Assert.Equal(19, Saved.mainStory);
    }

    [Fact]
    public void ModelByStory()
    {
        GameObject[] objects = Enumerable.Range(0, 4).Select(i => new GameObject("Model")).ToArray();
        Save(d => d.mainStory = 3);
        // Type 0 and type 1 each get an original and a replacement, switching at story 2 while the
        // save is at 3.
        for (int type = 0; type < 2; type++)
        {
            Set(Add<ModelChange>(), "type", type, "originalObj", objects[type * 2], "changeObj", objects[type * 2 + 1], "changeStoryNum", 2);
        }
        Host.Step();
        // Type 0 hides its original and shows its replacement; type 1 does the opposite.
        Assert.Equal(new[] { false, true, true, false }, objects.Select(o => o.activeSelf));
    }

    [Fact]
    public void TextByStory()
    {
        Save(d => d.mainStory = 4);
        // At story 4 the text switching at 4 shows its after text and the one switching at 5 still
        // shows before.
        Text[] texts = new[] { 4, 5 }.Select(num => Set(Add<Text>().gameObject.AddComponent<SwichText>(), "swichNum", num, "beforeText", "before", "afterText", "after").GetComponent<Text>()).ToArray();
        Host.Step();
        Assert.Equal(new[] { "after", "before" }, texts.Select(t => t.text));
    }

    [Fact]
    public void StoneEvent()
    {
        StoneEvent stone = Add<StoneEvent>();
        AudioSource audio = stone.gameObject.AddComponent<AudioSource>();
        PlayableDirector director = stone.gameObject.AddComponent<PlayableDirector>();
        MeshRenderer renderer = stone.gameObject.AddComponent<MeshRenderer>();
        Material lit = new Material();
        AudioClip[] clips = { new AudioClip() };
        Set(stone, "material", lit, "clips", clips);
        Collider fire = Add<Collider>("Fire");
        // At story 8 fire neither applies the lit material nor starts the director.
        Save(d => d.mainStory = 8);
        Host.Step();
        stone.SendMessage("OnTriggerEnter", fire);
        Host.Run(1.2f);
        Assert.NotSame(lit, renderer.material);
        Assert.Equal(PlayState.Paused, director.state);
        Save(d => d.mainStory = 9);
        // At story 9 fire applies the material and plays the first clip at once, and the director
        // starts between 0.9 and 1.1 s later.
        stone.SendMessage("OnTriggerEnter", fire);
        Assert.Same(lit, renderer.material);
        Assert.Same(clips[0], audio.played);
        Host.Run(0.9f);
        Assert.Equal(PlayState.Paused, director.state);
        Host.Run(0.2f);
        Assert.Equal(PlayState.Playing, director.state);
    }

    [Fact]
    public void WaterWheels()
    {
        Stage(none, Talk("Stage5-3", "", Line("Wheel", "Turning")), Talk("Stage5-4", "", Line("Gate", "Open")));
        GameObject ice = new GameObject("Ice"), gate = new GameObject("Gate");
        // The wheel depends on its ice and starts talk Stage5-3.
        WaterWheel wheel = Set(Add<WaterWheel>(), "keyIces", new[] { ice }, "gate", gate, "callStoryName", "Stage5-3", "talkEvent", talk);
        Set(Add<WheelManager>(), "talkEvent", talk, "wheels", new[] { wheel });
        Save(d => d.mainStory = 21);
        Host.Step();
        // While the ice is active the wheel stays inactive.
        Assert.False(wheel.active);
        // With the ice gone, within 1.6 s the wheel turns 70 to 90 degrees, the gate moves and
        // talk Stage5-3 is shown.
        ice.SetActive(false);
        Host.Run(1.6f);
        Assert.True(wheel.active);
        Assert.InRange(wheel.transform.eulerAngles.y, 70, 90);
        Assert.InRange(gate.transform.localPosition.z, 0.01f, 3.3f);
        Assert.Equal("Wheel", character.text);
        Host.Run(3);
        // After 4.6 s the gate has come to rest near z = 3.329.
        Assert.Equal(3.329095f, gate.transform.localPosition.z, 3);
        Host.Press("Jump");
        Host.Step();
        Assert.False(talk.isPlaying);
        // Raising the story to 24 shows talk Stage5-4 on the next frame.
        Save(d => d.mainStory = 24);
        Host.Step();
        Assert.Equal("Gate", character.text);
    }

    [Fact]
    public void SphereTrick()
    {
        Stage(none);
        // Four spheres: three expect white, the last red.
        SphereTrick[] spheres = new[] { Color.white, Color.white, Color.white, Color.red }
            .Select(c => Set(Add<MeshRenderer>().gameObject.AddComponent<SphereTrick>(), "trueColor", c)).ToArray();
        AudioClip[] clips = { new AudioClip(), new AudioClip() };
        CinemachineVirtualCamera camera = Add<CinemachineVirtualCamera>();
        SphereTrickMaster Master()
        {
            SphereTrickMaster master = Set(Add<SphereTrickMaster>(), "player", player, "virtualCamera", camera, "spheres", spheres, "clips", clips);
            master.gameObject.AddComponent<Animation>();
            master.gameObject.AddComponent<AudioSource>();
            return master;
        }
        SphereTrickMaster trick = Master();
        Host.Step();
        // After one touch sphere 0 is red and the puzzle is not solved; a second touch on it
        // solves it.
        spheres[3].SendMessage("OnTriggerEnter", playerCollider);
        spheres[0].SendMessage("OnTriggerEnter", playerCollider);
        Host.Step(2);
        Assert.Equal(Color.red, spheres[0].mesh.material.color);
        Assert.False(trick.sphereSuccess || Saved.shereTrickClear);
        spheres[0].SendMessage("OnTriggerEnter", playerCollider);
        Host.Step(2);
        // Solving saves the clear flag, plays the animation and the first clip.
        Assert.True(Saved.shereTrickClear && trick.GetComponent<Animation>().isPlaying);
        Assert.Same(clips[0], trick.GetComponent<AudioSource>().played);
        // During the cutscene the UI is hidden and the camera enabled; after five more seconds
        // both are back.
        Host.Run(0.6f);
        Assert.False(ui.activeSelf);
        Assert.True(camera.enabled);
        Host.Run(5);
        Assert.True(ui.activeSelf);
        Assert.False(camera.enabled);

        // A master created when the clear flag is already saved plays its animation on the first
        // frame.
        SphereTrickMaster cleared = Master();
        Host.Step();
        Assert.True(cleared.GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void Maze()
    {
        Stage(none);
        // Builds a maze manager bound to the NPC of quest 3.
        MazeManager Edge() => Set(Add<MazeManager>(), "npc", Npc(3));
        MazeGoal goal = Add<MazeGoal>();
        MazeManager edge = Edge();
        Collision fall = new Collision(player.gameObject);
        Host.Step();
        // In the maze Jump is blocked: cannotJump is set and no upward velocity appears.
        Host.Press("Jump");
        Host.Step();
        Assert.True(player.cannotJump);
        Assert.Equal(0, player.GetComponent<Rigidbody>().velocity.y);
        // Reaching the goal marks quest 3 solved.
        goal.SendMessage("OnCollisionEnter", fall);
        Assert.Equal(1, Saved.solvedQuest[3]);
        // A manager made after the quest is solved sends the player to scene 0, while edge, made
        // before, still sends to scene 5.
        MazeManager cleared = Edge();
        Host.Step();
        cleared.SendMessage("OnCollisionEnter", fall);
        Host.Run(0.6f);
        Assert.Equal(0, Scene);
        edge.SendMessage("OnCollisionEnter", fall);
        Host.Run(0.6f);
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void SpecialEnemyQuest()
    {
        NonPlayerCharacter npc = Npc(7);
        EnemyBird Enemy()
        {
            // Each enemy is a special enemy bound to the NPC of quest 7, with 2 HP.
            EnemyBird bird = Set(Add<SpecialEnemy>(), "npc", npc).gameObject.AddComponent<EnemyBird>();
            bird.hp = 2;
            return bird;
        }
        EnemyBird enemy = Enemy();
        Collider fire = Add<Collider>("Fire");
        Host.Step();
        enemy.SendMessage("OnTriggerEnter", fire);
        Assert.True(enemy.gameObject.activeSelf);
        // The second fire hit kills it, sets the NPC state to 1 and solves quest 7.
        enemy.SendMessage("OnTriggerEnter", fire);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal((1, 1), (npc.state, Saved.solvedQuest[7]));
        // An enemy made after the quest is solved deactivates on its first frame.
        enemy = Enemy();
        Host.Step();
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void CrushClouds()
    {
        CrushCloudGame game = Set(Add<CrushCloudGame>(), "cloudNum", 2);
        AudioSource audio = game.gameObject.AddComponent<AudioSource>();
        audio.clip = new AudioClip();
        GameObject particle = Host.Prefab("Particle");
        particle.tag = "Respawn";
        GameObject end = new GameObject("End");
        end.transform.position = new Vector3(10, 0, 0);
        MoveCloud Cloud(params object[] fields)
        {
            MoveCloud cloud = Set(Add<MoveCloud>(), fields);
            cloud.transform.SetParent(game.transform);
            return cloud;
        }
        // Moves along a path ending at x = 10 in 1 s, so after 0.5 s it is near x = 5.
        MoveCloud moving = Cloud("moveType", MoveCloud.MoveType.path, "path", new[] { end }, "time", 1f);
        MoveCloud plain = Cloud();
        MoveCloud[] attackable = { Cloud("attackable", true, "destroyParticle", particle), Cloud("attackable", true, "destroyParticle", particle) };
        Collider touch = Add<Collider>("Player");
        Host.Run(0.5f);
        Assert.Equal(5, moving.transform.position.x, 0);
        // A plain cloud survives a touch; an attackable one spawns its particle, counts one crush
        // and plays the sound, and is destroyed on the next frame.
        plain.SendMessage("OnTriggerEnter", touch);
        attackable[0].SendMessage("OnTriggerEnter", touch);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Respawn"));
        Assert.Equal(1, game.crushedCloudNum);
        Assert.True(audio.isPlaying);
        Host.Step();
        Assert.True(attackable[0] == null);
        Assert.False(plain == null || Saved.crushCloudClear);
        // The second crush reaches cloudNum 2 and saves the clear flag.
        attackable[1].SendMessage("OnTriggerEnter", touch);
        Host.Step();
        Assert.True(Saved.crushCloudClear);
    }

    [Fact]
    public void BossFight()
    {
        Stage(none, Talk("Stage6-3", "", Line("Owl", "Well done")));
        Random.InitState(1); // the first attack is FallIce
        GameObject shot = Host.Prefab("IceBall"), wall = new GameObject("Wall");
        Set(shot.AddComponent<IceBall>(), "lifeTime", 0.5f);
        wall.transform.localScale = new Vector3(1, 0, 1);
        AudioSource[] audio = Enumerable.Range(0, 4).Select(_ => Add<AudioSource>()).ToArray();
        // Places the player far from the owl.
        player.transform.position = new Vector3(20, 0, -20);
        WhiteOwl owl = Set(Add<WhiteOwl>(), "hp", 110, "target", player.gameObject, "iceShot_normal", shot, "shotPoint", new GameObject("ShotPoint"),
            "iceBird", Host.Prefab("IceBird"), "barrir", new GameObject("Barrier"), "circlePath", new[] { Vector3.up, Vector3.forward }, "damageCoolTime", 1f,
            "normalAudio", audio[0], "voiceAudio", audio[1], "normalBgmAudio", audio[2], "fightBgmAudio", audio[3], "secondWater", new GameObject("Water"),
            "clips", Enumerable.Range(0, 7).Select(_ => new AudioClip()).ToArray(), "bigWallIce", wall, "hitParticle", Host.Prefab("Hit"),
            "clearCamera", Add<CinemachineVirtualCamera>(), "talkEvent", talk);
        owl.gameObject.AddComponent<Animator>();
        Collider fire = Add<Collider>("Fire");
        // Runs time, hits the owl with fire, steps one frame and checks its HP.
        void Hit(float after, int hp)
        {
            Host.Run(after);
            owl.SendMessage("OnTriggerEnter", fire);
            Host.Step();
            Assert.Equal(hp, Get<int>(owl, "hp"));
        }
        // A hit in the first 0.1 s does no damage.
        Hit(0.1f, 110);
        // After forcing state 0, within 1.5 s the fight music plays, the wall grows and 1 to 14
        // ice shots exist, at least one active below y 23.
        owl.nowState = 0;
        Host.Run(1.5f);
        Assert.True(audio[3].isPlaying && wall.transform.localScale.y > 0);
        Transform shots = Get<Transform>(owl, "iceShots");
        Assert.InRange(shots.childCount, 1, 14);
        Assert.Contains(shots.Cast<Transform>(), s => s.gameObject.activeSelf && s.position.y < 23);
        Assert.Equal(1, owl.nowState);
        // A hit in state 1 takes 10 HP and moves the owl to state 2.
        Hit(0, 100);
        Assert.Equal(2, owl.nowState);
        // An immediate hit and one 1.5 s later leave 100; one 2.5 s after that takes 10 more.
        Hit(0, 100);
        Hit(1.5f, 100);
        Hit(2.5f, 90);
        // HP is forced to 10 so the next hit ends the fight: state 3, Stage6-2 marked read, and
        // six seconds later the Owl talk shows.
        Host.Set(owl, "hp", 10);
        Hit(3.1f, 0);
        Assert.Equal(3, owl.nowState);
        Assert.Contains("Stage6-2", Saved.readStories);
        Host.Run(6);
        Assert.Equal("Owl", character.text);
    }
}
