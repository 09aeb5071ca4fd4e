using UnityEngine;

// Slides its object's localPosition to _v3Destination over the frames after StartMove.
public class AutoMove : MonoBehaviour
{
	public Vector3	_v3Destination;
	public float	_fSpeed		= 10f;
	bool			_bIsMove	= false;

	public void StartMove()
	{
		_bIsMove = true;
	}

	void Update()
	{
		if (_bIsMove == false)
			return;

		transform.localPosition = Vector3.Lerp(transform.localPosition, _v3Destination, Time.deltaTime * _fSpeed);

		if (Vector3.Distance(transform.localPosition, _v3Destination) < 1f)
		{
			transform.localPosition = _v3Destination;
			_bIsMove = false;
		}
	}
}
