/*
 * Base class for the xUnit game tests; its constructor resets the host's static world, so each
 * test builds its own objects through these helpers. Add makes one object per component. Set and
 * Get write and read fields by name. Saved and Save round-trip data through SaveManager. Stage
 * wires a player, the UI texts and a master object carrying Master, Tutorial and TalkEvent.
 * Parallel runs are turned off because every test shares the static host state.
 */
using System.Reflection;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new scene and clock, with a new save folder.
public abstract class GameTest
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this reset runs before each one.
    /// </summary>
    protected GameTest() => Host.Reset();

    /// <summary>
    /// The object starts active, so the component's Awake and OnEnable run inside AddComponent,
    /// before the caller can set any field.
    /// </summary>
    protected static T Add<T>(string tag = "Untagged") where T : Component, new() => new GameObject(typeof(T).Name) { tag = tag }.AddComponent<T>();

    // Sets fields by name, as a scene file does: name, value, name, value ...
    protected static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2) Host.Set(target, (string)fields[i], fields[i + 1]);
        return target;
    }

    /// <summary>
    /// Finds only non-public fields declared on the target's own type. A public field, or a private
    /// field of a base class, gives null here, and reading it then throws.
    /// </summary>
    protected static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    /// <summary>
    /// Loads afresh on every read, so it reflects the last Save.
    /// </summary>
    protected static SaveData Saved => SaveManager.instance.Load();

    /// <summary>
    /// Loads, lets the caller edit, then writes back, so a test can seed saved progress before the
    /// code under test reads it.
    /// </summary>
    protected static void Save(System.Action<SaveData> change)
    {
        SaveData data = Saved;
        change(data);
        SaveManager.instance.Save(data);
    }

    // A character with its quest number set before Awake, as a scene file sets it.
    protected static NonPlayerCharacter Npc(int questNum)
    {
        GameObject obj = new GameObject("Npc");
        // AddComponent on an inactive object skips activation, so Awake waits for SetActive(true)
        // two steps later, after questNum is set.
        obj.SetActive(false);
        NonPlayerCharacter npc = obj.AddComponent<NonPlayerCharacter>();
        npc.questNum = questNum;
        obj.SetActive(true);
        return npc;
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static Story Line(string character, string text, string function = "", Sprite sprite = null) =>
        Set(new Story(), "character", character, "text", text, "function", function, "sprite", sprite);

    protected static StoryShelter Talk(string name, string endFunction, params Story[] lines)
    {
        StoryShelter shelter = Set(ScriptableObject.CreateInstance<StoryShelter>(), "storyName", name, "endFunction", endFunction);
        shelter.storyList.AddRange(lines);
        return shelter;
    }

    // The player, and the master object that holds Master, Tutorial and TalkEvent with their panels.
    protected Player player;
    protected Collider playerCollider;
    protected GameObject ui, chatPanel, tutorialPanel, chooseSystem, feather;
    protected Text chat, character, hint;
    protected Image charaImage;
    protected TalkEvent talk;
    protected Tutorial tutorial;

    protected void Stage(PlayableDirector[] directors, params StoryShelter[] stories)
    {
        player = Add<Player>("Player");
        player.gameObject.AddComponent<Rigidbody>();
        playerCollider = player.gameObject.AddComponent<Collider>();
        ui = new GameObject("UI");
        Set(player, "ui", ui);
        chatPanel = new GameObject("ChatPanel");
        (chat, character, hint) = (Add<Text>(), Add<Text>(), Add<Text>());
        charaImage = Add<Image>();
        // The tutorial panel is the hint text's own object, so showing or hiding the panel toggles
        // that text.
        tutorialPanel = hint.gameObject;
        chooseSystem = new GameObject("ChooseSystem");
        feather = new GameObject("Feather");
        StoryDataBase dataBase = ScriptableObject.CreateInstance<StoryDataBase>();
        dataBase.GetStoryLists().AddRange(stories);
        GameObject master = new GameObject("Master");
        master.AddComponent<Master>();
        tutorial = Set(master.AddComponent<Tutorial>(), "directors", directors, "tutorialPanel", tutorialPanel, "turorialText", hint, "owlFeather", feather);
        talk = Set(master.AddComponent<TalkEvent>(), "dataBase", dataBase, "chatPanel", chatPanel, "chatText", chat, "character", character,
            "charaImage", charaImage, "player", player, "chooseSystem", chooseSystem);
    }
}
