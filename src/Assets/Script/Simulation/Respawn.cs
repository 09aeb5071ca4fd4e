/*
 * Reactivates its own GameObject, first cancelling any pending RespawnBullet invoke in
 * ResetBullet.
 */
using UnityEngine;

public class Respawn : MonoBehaviour {
	public void RespawnBullet()
	{
		gameObject.SetActive(true);
	}
	
	public void ResetBullet()
	{
		CancelInvoke("RespawnBullet");
		gameObject.SetActive(true);
	}
}
