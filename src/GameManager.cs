using UnityEngine;

/// <summary>
/// On the level's object: keeps the highest level completed on each map.
/// </summary>
public class GameManager : MonoBehaviour
{
    public void LevelCompleted(int level, bool city)
    {
        string key = city ? "CityLevelsCompleted" : "ForestLevelsCompleted";

        // Writes the key when it is missing, so a call with level 0 makes it exist
        if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key) < level)
        {
            PlayerPrefs.SetInt(key, level);
        }
    }
}
