/*
 * Holds a button's display name, key string and click flag. The constructor sets all three, and
 * each property reads or replaces its field without checks, so null strings pass through.
 */
using UnityEngine;

public class BtnValue{

    private string name;
    private string myKey;
    private bool isClick;

	public BtnValue(string name, string myKey, bool isClick)
    {
        this.name = name;
        this.myKey = myKey;
        this.isClick = isClick;
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string MyKey
    {
        get { return myKey; }
        set { myKey = value; }
    }

    public bool IsClick
    {
        get { return isClick; }
        set { isClick = value; }
    }
}
