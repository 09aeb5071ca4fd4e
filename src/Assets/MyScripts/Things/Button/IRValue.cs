/*
 * Holds a name, a key string and a click flag, all set by the constructor. Each property reads or
 * replaces its field without any checks.
 */
using UnityEngine;

public class IRValue {

    private string name;
    private string key;
    private bool isClick;

    public IRValue(string name, string key, bool isClick)
    {
        this.name = name;
        this.key = key;
        this.isClick = isClick;
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string Key
    {
        get { return key; }
        set { key = value; }
    }

    public bool IsClick
    {
        get { return isClick; }
        set { isClick = value; }
    }
}
