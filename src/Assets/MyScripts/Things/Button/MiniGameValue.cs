/*
 * At start, reads the saved mini-game (default BALL) and the moving flag (true only when stored as
 * 1) from PlayerPrefs.
 */
using UnityEngine;

public class MiniGameValue : MonoBehaviour {

    public EMiniGame miniGameValue;
    public bool isMoving;

    void Start()
    {
        miniGameValue = (EMiniGame)PlayerPrefs.GetInt("miniGameValue", (int)EMiniGame.BALL);
        isMoving = PlayerPrefs.GetInt("isMoving", 0) == 1;
    }
}
