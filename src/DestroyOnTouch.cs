/*
 * Reports a mail pickup to the level on any trigger entry, then destroys itself.
 */
using UnityEngine;

public class DestroyOnTouch : MonoBehaviour {
    
    public void OnTriggerEnter2D(Collider2D col)
    {
        Debug.Log("pick");
        LevelLogic.Instance().PlayerPickMail();
        Destroy(this.gameObject);
    }
}
