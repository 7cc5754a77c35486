/*
 * Draws a yellow sphere of radius 1 at this object's position in the editor.
 */
using UnityEngine;

public class DrawGizmozz : MonoBehaviour {

	void  OnDrawGizmos (){
		Gizmos.color = Color.yellow;
		
		Gizmos.DrawSphere (this.transform.position, 1f);
	}
}
