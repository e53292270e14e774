/*
 * Hides every child object when the scene starts and shows them all again once any 2D trigger
 * enters this object.
 */
using UnityEngine;

public class Aparecer : MonoBehaviour {
    private void Start()
    {
        foreach (Transform child in transform) {
            child.gameObject.active = false;
        }
    }

    
    public void OnTriggerEnter2D(Collider2D col)
    {
        foreach (Transform child in transform) {
            child.gameObject.active = true;
        }
    }

}
