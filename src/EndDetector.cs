/*
 * Fires the Animator's "done" trigger whenever any 2D collider enters this object's trigger.
 */
using UnityEngine;

[RequireComponent (typeof(Animator))]
public class EndDetector : MonoBehaviour {

	public Animator anim;
	
	// Use this for initialization
	void Start () {
		// Replaces any inspector-assigned Animator with this GameObject's own.
		anim = GetComponent<Animator>();
	}
	
	public void OnTriggerEnter2D(Collider2D col) {
		anim.SetTrigger("done");
	}
}
