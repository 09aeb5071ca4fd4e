using UnityEngine;

// Fades the widget on its object in or out, or flashes it up and lets it fade away.
public class AutoAlpha : MonoBehaviour
{
	public float	_fSpeed		= 2f;
	float			_fTarget	= 1f;
	float			_fCurSpeed;
	UIWidget		_widget;

	UIWidget Widget
	{
		get
		{
			if (_widget == null)
				_widget = GetComponent<UIWidget>();
			return _widget;
		}
	}

	public void ShowIMG()
	{
		_fTarget = 1f;
		_fCurSpeed = _fSpeed;
	}

	public void HideIMG()
	{
		_fTarget = 0f;
		_fCurSpeed = _fSpeed;
	}

	public void FlashIcon()
	{
		Widget.alpha = 1f;
		_fTarget = 0f;
		_fCurSpeed = _fSpeed * 0.5f;
	}

	public void FlashIcon2()
	{
		Widget.alpha = 1f;
		_fTarget = 0f;
		_fCurSpeed = _fSpeed * 2f;
	}

	void Update()
	{
		float fStep = _fCurSpeed * Time.deltaTime;

		if (Widget.alpha < _fTarget)
			Widget.alpha = Mathf.Min(Widget.alpha + fStep, _fTarget);
		else if (Widget.alpha > _fTarget)
			Widget.alpha = Mathf.Max(Widget.alpha - fStep, _fTarget);
	}
}
