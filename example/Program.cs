// The start: does the host's part that a Unity scene and the player loop would do. It builds the first
// talk's scene from the game's own classes and plays it through the stand-in's frames. The stand-in's
// save folder is a new temporary folder, so each run is a new game.
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

class Program
{
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static void Main()
    {
        Player player = Add<Player>("Player");
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<Rigidbody>();
        Collider playerCollider = player.gameObject.AddComponent<Collider>();
        Host.Set(player, "ui", new GameObject("PlayerUI"));

        StoryShelter story = ScriptableObject.CreateInstance<StoryShelter>();
        Host.Set(story, "storyName", "Stage1-1");
        Host.Set(story, "endFunction", "Tutorial0End");
        foreach (string text in new[] { "Good morning, little one.", "Try walking over to the tree." })
        {
            Story line = new Story();
            Host.Set(line, "character", "Owl");
            Host.Set(line, "text", text);
            Host.Set(line, "function", "");
            story.storyList.Add(line);
        }
        StoryDataBase dataBase = ScriptableObject.CreateInstance<StoryDataBase>();
        dataBase.GetStoryLists().Add(story);

        Text chat = Add<Text>("ChatText"), character = Add<Text>("CharacterName"), hint = Add<Text>("TutorialText");
        GameObject master = new GameObject("Master");
        master.AddComponent<Master>();
        Tutorial tutorial = master.AddComponent<Tutorial>();
        Host.Set(tutorial, "directors", new UnityEngine.Playables.PlayableDirector[0]);
        Host.Set(tutorial, "tutorialPanel", hint.gameObject);
        Host.Set(tutorial, "turorialText", hint);
        TalkEvent talk = master.AddComponent<TalkEvent>();
        Host.Set(talk, "dataBase", dataBase);
        Host.Set(talk, "chatPanel", new GameObject("ChatPanel"));
        Host.Set(talk, "chatText", chat);
        Host.Set(talk, "character", character);
        Host.Set(talk, "charaImage", Add<Image>("CharacterImage"));
        Host.Set(talk, "player", player);
        Host.Set(talk, "chooseSystem", new GameObject("ChooseSystem"));

        TalkableChara owl = Add<TalkableChara>("Owl");
        owl.gameObject.AddComponent<Collider>();
        Host.Set(owl, "storyName", new[] { "Stage1-1" });
        Host.Set(owl, "talkEvent", talk);

        // The player stands at the owl and presses Jump.
        Host.Step();
        Host.Press("Jump");
        owl.SendMessage("OnTriggerStay", playerCollider);
        while (talk.isPlaying)
        {
            // Each line is printed as it is typed out; a Jump partway shows the whole line, the next
            // Jump goes on.
            Console.Write(character.text + ": ");
            string shown = "";
            for (int frame = 0; frame < 60; frame++)
            {
                if (frame == 50) Host.Press("Jump");
                Host.Step();
                Console.Write(chat.text.Substring(shown.Length));
                shown = chat.text;
            }
            Console.WriteLine();
            Host.Press("Jump");
            Host.Step();
        }
        Console.WriteLine("Hint: " + hint.text);
        Console.WriteLine("mainStory " + SaveManager.instance.Load().mainStory);
    }
}
