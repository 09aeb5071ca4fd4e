// Stand-in for the NGUI widget library: the widgets keep their state; nothing draws.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public int width = 100;
	public int height = 100;
	public int depth;
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget { }

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

// Picking an item up starts its drag.
public class UIDragDropItem : MonoBehaviour
{
	public bool isDragging;

	public void OnDragDropStart() { isDragging = true; }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	// A click on the object, as the host reports it.
	public void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}
