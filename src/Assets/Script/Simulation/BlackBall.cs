using UnityEngine;

// A black ball of game 3, thrown from the launcher at _fSpeed (SimulationManager.SpawnBlackBall); the drone must not be hit by it.
public class BlackBall : MonoBehaviour
{
	public SimulationManager	_SimulationManager;
	public float				_fSpeed;

	void Update()
	{
		transform.Translate(Vector3.forward * _fSpeed * 30f * Time.deltaTime, Space.Self);

		if (Bullet.IsOutOfArena(transform.localPosition))
			Destroy(gameObject);
	}
}
