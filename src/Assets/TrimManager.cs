/*
 * Debounces trim changes so the trim is sent to the robot connector one second after the last
 * change, retrying every 0.1 seconds until ConnectOk equals 1.
 */
using UnityEngine;

public class TrimManager : MonoBehaviour
{
    public int _nConnectNumber;
    public main _main;
    public RobotConnector _RobotConnector;
    public string _strBLE_Name;
    public void LoadTrim(string p_Name)
    {
    }

    void SetTrim()
    {
        if (_RobotConnector.ConnectOk == 1)
        {
            _RobotConnector.SetTrim();
        }
        else
        {
            Invoke("SetTrim", 0.1f);
        }
    }
    public void Set_ChangeTrims()
    {
        // Cancelling first restarts the delay, so a burst of changes produces one save.
        CancelInvoke("SaveTrim");
        Invoke("SaveTrim", 1);
    }
    public void SaveTrim()
    {
        SetTrim();
    }
}
