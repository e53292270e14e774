using UnityEngine;

public class CamFollow : MonoBehaviour {

	public GameObject target;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) {
			Vector3 pos=this.transform.position;
			Vector2 postarget=target.transform.position;
			
			// Follows the target's x only. Height and depth stay as placed.
			this.transform.position=new Vector3(postarget.x, pos.y, pos.z);
		}
	}
}
