using UnityEngine;

// Makes _spr blink: its alpha follows |sin| of _fRadian, which grows every frame.
public class AutoFlicker : MonoBehaviour
{
	public UISprite	_spr;
	public float	_fRadian;
	public float	_fSpeed		= 5f;

	void Update()
	{
		_fRadian = _fRadian + Time.deltaTime * _fSpeed;
		_spr.alpha = Mathf.Abs(Mathf.Sin(_fRadian));
	}
}
