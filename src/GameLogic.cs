/*
 * Keeps one game object alive across scene loads and picks the next scene from the current level's
 * number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLogic : MonoBehaviour {
    public static GameLogic thegame;

    private LevelLogic level;

    public static string[] nextscenename = new  string[]{ "1_uno", "2_dos", "3_tres", "4_cuatro", "5_cinco", "z_final" };

    public static string endnextscene = "0_intro";

    public static GameLogic Instance()
    {
        return thegame;
    }

    private void Awake()
    {
        Debug.Log("awaken");

        // The first instance survives scene loads. A later copy from a reloaded scene tells the
        // survivor to bind the new level, then destroys itself.
        if (thegame == null)
        {
            DontDestroyOnLoad(this.gameObject);
            thegame = this;

            StartLevel();

        }
        else if (thegame != this)
        {
            thegame.StartLevel();
            Destroy(this.gameObject);
        }
    }

    public void StartLevel()
    {
        level = LevelLogic.Instance();
        Debug.Log("este es el nivel " + level.levelnum);
    }

    public void LoadNextLevel()
    {
        string scenename;

        int levelnum=level.levelnum;
        // levelnum indexes the scene list, so level 2 loads "3_tres", while 1000 or more loads the
        // intro scene.
        if (levelnum < 1000) {
            scenename = nextscenename[levelnum]; 
        } else {
            scenename = endnextscene;
        }
        SceneManager.LoadScene(scenename);
    }

}
