using UnityEngine;

// A shot of game 3, fired from the drone (SimulationManager.UpdateShot): flies straight on and scores when it meets a black ball.
public class Bullet : MonoBehaviour
{
	public SimulationManager	_SimulationManager;
	public float				_fSpeed		= 600f;

	void Update()
	{
		transform.Translate(Vector3.forward * _fSpeed * Time.deltaTime, Space.Self);

		if (IsOutOfArena(transform.localPosition))
			Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "BlackBall")
		{
			_SimulationManager.Game3GetPoint();
			Destroy(other.gameObject);
			Destroy(gameObject);
		}
	}

	// The arena of the simulator: x -500..500, y 0..1000, z 0..1000 (Each_SimDrone.LateUpdate_LimitPos).
	public static bool IsOutOfArena(Vector3 p_v3Pos)
	{
		return p_v3Pos.x < -500 || p_v3Pos.x > 500 || p_v3Pos.y < 0 || p_v3Pos.y > 1000 || p_v3Pos.z < 0 || p_v3Pos.z > 1000;
	}
}
