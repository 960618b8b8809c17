/*
 * Makes a coin spin and get picked up by the bike named in GameControl.PlayerBike. When the bike
 * comes within gap units on both x and z, the coin credits coins and 50 score and plays its sound.
 * It then deactivates after half a second. It also deactivates once the bike has passed it.
 */
using UnityEngine;
using System.Collections;



[System.Serializable]
public class CoinCollisionDetection : MonoBehaviour
{

	private Transform target;
	private int gap = 5;
	public  bool Collected;

	public virtual void Start ()
	{
		target = GameObject.Find(GameControl.PlayerBike).transform;
		this.transform.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
	}

	public virtual void Update ()
	{
		this.transform.Rotate(Vector3.right, Space.World);
		// The bike and coin must lie in a square of side 2*gap on x and z. For a coin at x=10 and
		// gap 5, bike x must be 5 to 15; Collected stops a second award while waiting to
		// deactivate.
		if(!(target.position.x > this.transform.position.x + gap)
			&& !(target.position.x < this.transform.position.x - gap)
			&& !(target.position.z > this.transform.position.z + gap)
			&& !(target.position.z < this.transform.position.z - gap)
			&& !Collected){
			Collected = true;
			GameControl.GetInstance().AddCoins();
			this.audio.Play();
			GameControl.GetInstance().AddScore(50);
			StartCoroutine("DestroyObject");
			return;
		}
		// The coin deactivates once the bike's z reaches the coin's z plus 25, meaning the bike
		// has gone past it.
		if(!(target.position.z < this.transform.position.z + 25)){
			this.gameObject.SetActive(false);
		}
	}

	public virtual void OnEnable ()
	{
		// Clearing the flag on enable lets a deactivated coin be reactivated and collected again.
		Collected = false;
	}

	public virtual IEnumerator DestroyObject ()
	{
		yield return new WaitForSeconds(0.500f);
		this.gameObject.SetActive(false);
	}
}
