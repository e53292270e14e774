/*
 * Runs one level: it spawns the player prefab at the object named "respawn" and points the follow
 * camera at it. It answers pickup, death and win events with sounds and delayed scene changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLogic : MonoBehaviour {

	public int levelnum;

	private GameAudio audio;

	private GameObject respawn;

	public GameObject playerPrefab;

	public  GameObject player;

	public GameObject camera;

	
    public static LevelLogic Instance() {
        GameObject level=GameObject.Find("level");
        if (level!=null) {
            return level.GetComponent<LevelLogic>();
        }
        return null;
    }

    void Start() {
        audio = GameAudio.Instance();

        camera = GameObject.FindWithTag("MainCamera");

	    respawn = GameObject.Find("respawn");
	    if (respawn!=null) {
		    player=Instantiate(playerPrefab, respawn.transform.position, Quaternion.identity);
		    
	    } else {
		    Debug.Log("No respawn object");
	    }
	    // Without a respawn object no player is spawned, and the camera is given whatever player
	    // already holds.
	    CamFollow c=camera.GetComponent<CamFollow>();
	    if (c!=null) {
		    c.target=player;
	    }

    }

	public void PlayerPickMail() {
		audio.PlayPickup();
	    audio.StartMusic();
	}
	public void PlayerDied() {
		audio.PlayDie();
		// Invoke calls RestartLevel by name after 2 seconds, so the death sound plays before the
		// scene reloads.
		Invoke("RestartLevel",2f);
	}

	public void PlayerWin() {
        audio.PlayEnd();
		Invoke("LoadNextLevel",2f);
	}

	private void LoadNextLevel() {
		GameLogic.thegame.LoadNextLevel();
	}

	private void RestartLevel()
    {
        Scene scene=SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name,LoadSceneMode.Single);
    }
}
