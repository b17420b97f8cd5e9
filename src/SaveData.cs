/*
 * Progress fields that SaveManager.instance Load returns and Save stores; SpecialEnemy reads and
 * updates solvedQuest this way.
 */
using System.Collections.Generic;
using UnityEngine;

//セーブするデータをまとめたクラス
public class SaveData
{
    public int level;
    public int maxHp;
    public int nowHp;
    public int gotGem;
    public int sceneNum;
    public List<int> meltObj = new List<int>();
    public List<int> gotItem = new List<int>();
    /// <summary>
    /// Indexed by an NPC questNum, so valid indices are 0 to 998; a nonzero entry marks that quest
    /// solved.
    /// </summary>
    public int[] solvedQuest = new int[999];
    public List<string> readStories = new List<string>();
    public int crowTime;
    public bool shereTrickClear;
    public bool crushCloudClear;
    public int mainStory;
}
