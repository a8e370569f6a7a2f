/*
 * On Awake, loads the scene whose build index is stored under key "L" while that value is below
 * 60. From 60 on, it loads a random index from 0 to 59, once per time the random flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSetting : MonoBehaviour
{
    public static bool random = true;
    static int lastPlayLevel;
    void Awake()
    {
        int saveLevel = PlayerPrefs.GetInt("L", 0);
        if (saveLevel < 60)
        {
            if (SceneManager.GetActiveScene().buildIndex != saveLevel)
            {
                SceneManager.LoadScene(saveLevel);
            }

        }
        else if (random)
        {
            int r = UnityEngine.Random.Range(0, 60);
            // Clearing the flag before loading stops the new scene's Awake from picking again.
            random = false;
            SceneManager.LoadScene(r);
        }
    }
}
