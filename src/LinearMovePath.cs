/*
 * Defines a straight path from this position to that position plus delta, which GetPos
 * interpolates and the editor gizmo draws.
 */
using UnityEngine;

public class LinearMovePath : MonoBehaviour {

	public Vector2 delta;


	public Vector2 GetPos(float alfa) {
		Vector2 pos0=this.transform.position;
		Vector2 pos1=pos0+delta;

		return Vector2.Lerp(pos0,pos1,alfa);
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Vector2 pos1=new Vector2(
			this.transform.position.x+delta.x, this.transform.position.y+delta.y
		);
    	Gizmos.DrawLine(this.transform.position, pos1);

	}	
}
