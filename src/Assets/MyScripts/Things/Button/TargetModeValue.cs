/*
 * At Start, loads the saved target mode from PlayerPrefs, falling back to MOVE.
 */
using UnityEngine;

public class TargetModeValue : MonoBehaviour {

    public ETargetMode value;

    private void Start () {
        value = (ETargetMode)PlayerPrefs.GetInt("targetModeValue", (int)ETargetMode.MOVE);
    }
}
