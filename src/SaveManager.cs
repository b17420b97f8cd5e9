using System.IO;
using UnityEngine;

//セーブデータをファイルに書き込み、読み込むクラス
public class SaveManager
{
    public static SaveManager instance = new SaveManager();

    private string FilePath()
    {
        return Path.Combine(Application.persistentDataPath, "SaveData.json");
    }

    public SaveData Load()
    {
        //ファイルがなければ新しいゲーム(ステージ1-1から)
        if (!File.Exists(FilePath()))
        {
            SaveData saveData = new SaveData();
            saveData.sceneNum = 1;
            return saveData;
        }
        return JsonUtility.FromJson<SaveData>(File.ReadAllText(FilePath()));
    }

    public void Save(SaveData saveData)
    {
        File.WriteAllText(FilePath(), JsonUtility.ToJson(saveData));
    }
}
