/*
 * Calls the manager's car point handler each time a MiniGameBall-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class MiniGame_CarCol : MonoBehaviour
{
    public MiniGameManager _MiniGameManager;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MiniGameBall")
        {
            _MiniGameManager.GetPoint_Car();
        }
    }
}
