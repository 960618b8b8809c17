/*
 * Draws a sphere of radius 1 in the Scene view at this object's position and at each child
 * position.
 */
using UnityEngine;



[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public virtual void OnDrawGizmos ()
	{
		var points = this.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform point in points)
		{
			Gizmos.DrawSphere(point.position, 1.0f);
		}
	}
}
