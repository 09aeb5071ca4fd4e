using UnityEngine;

// Turns its object about its z axis at _Speed degrees a second.
public class AutoRotate : MonoBehaviour
{
	public float	_Speed;

	void Update()
	{
		transform.Rotate(0, 0, _Speed * Time.deltaTime);
	}
}
