using UnityEngine;

[System.Serializable]
public class CameraSmoothFollow : MonoBehaviour
{
	// The normal view; GameGUI's camera button cycles these.
	public float height = 5;
	public float distance = 10;
	public float TransformPosZ = 0;
	private Transform target;

	public virtual void Start ()
	{
		target = GameObject.Find(GameControl.PlayerBike).transform;
	}

	// Runs after the bike has moved in Update: height above and distance behind the rider,
	// looking at the point TransformPosZ ahead of it.
	public virtual void LateUpdate ()
	{
		this.transform.position = target.position + new Vector3(0, height, -distance);
		this.transform.LookAt(target.position + new Vector3(0, 0, TransformPosZ));
	}
}
