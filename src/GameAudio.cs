/*
 * Holds the game's sound sources, each played by its own method, and other components locate it
 * through Instance.
 */
using UnityEngine;

public class GameAudio : MonoBehaviour {

	public AudioSource jump;

	public AudioSource die;
	public AudioSource pickup;
    public AudioSource end;
	public AudioSource music;

    /// <summary>
    /// Searches for the scene object named "audio" on each call and returns null when it is absent.
    /// </summary>
    public static GameAudio Instance() {
        GameObject audio=GameObject.Find("audio");
        if (audio!=null) {
            return audio.GetComponent<GameAudio>();
        }
        return null;
    }

	public void PlayPickup() {
		pickup.Play();
	}

	public void PlayDie() {
		die.Play();
	}
    public void PlayEnd()
    {
        end.Play();
    }

    public void PlayJump() {
        jump.Play();
    }

	public void StartMusic() {
		music.Play();
	}
}
