/*
 * Forwards trigger contacts from MiniGameBall-tagged colliders to the assigned manager's
 * ball-position handler.
 */
using UnityEngine;

public class MiniGame_BarCol : MonoBehaviour
{
    public MiniGameManager _MiniGameManager;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MiniGameBall")
        {
            // Passes 1 once on entry.
            _MiniGameManager.Change_BallPos(1);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "MiniGameBall")
        {
            // Runs each physics step while the ball stays inside, passing 0.
            _MiniGameManager.Change_BallPos(0);
        }
    }
}
