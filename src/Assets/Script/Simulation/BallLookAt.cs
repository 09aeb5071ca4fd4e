using UnityEngine;

// The point the moving training target heads for (SimulationManager._trAutoPositionBall): a new place in the arena each time the target is hit.
public class BallLookAt : MonoBehaviour
{
	public void ChangePosition()
	{
		transform.localPosition = new Vector3(Random.Range(-400f, 400f), Random.Range(100f, 900f), Random.Range(100f, 900f));
	}
}
