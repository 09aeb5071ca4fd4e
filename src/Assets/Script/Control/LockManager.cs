/*
 * Arms a three-second unlock window when F12 is pressed while _main._bIsSetUI is set. While armed
 * it shows _goLockUI and shrinks _trLockBar as time runs out. Each key press in that window is fed
 * to three independent arrow-key state machines in the same frame. Whichever one reaches its final
 * step first hides the UI, disarms, and switches _GroupControlManager into normal, group or twin
 * mode. The group and twin sequences only advance when the first drone type is CODRONE2. Pressing
 * F12 again, or letting the timer pass zero, disarms without changing mode.
 */
using UnityEngine;

public class LockManager : MonoBehaviour
{
    public main _main;
    public GroupControlManager _GroupControlManager;

    /// <summary>
    /// True only while the unlock window is open; every command check returns early when it is
    /// false, so finishing one sequence also stops the other two.
    /// </summary>
    public bool _bIsCommandReady;
    /// <summary>
    /// Seconds left in the window; reset to 3 on each arming and divided by 3 to get the bar's
    /// width.
    /// </summary>
    public float _fCommendTime = 3f;
    public GameObject _goLockUI;
    public Transform _trLockBar;
    /// <summary>
    /// Each command-state field counts the correct keys entered so far in its sequence. A value of
    /// -1 means a wrong key was pressed, and since no step matches -1 that sequence stays dead
    /// until F12 re-arms and resets it to 0.
    /// </summary>
    int _nCommandState_Normal;
    int _nCommandState_GControl;
    public int _nCommandState_TwinControl;

    void Start()
    {
        _goLockUI.SetActive(false);
    }

    /// <summary>
    /// The F12 handler runs before the checks, so the arming press reaches the checks with fresh 0
    /// states, where their own F12 guard keeps it from counting as a wrong key.
    /// </summary>
    void Update()
    {
        Update_Key_F12();
        Update_Countdown();
        Update_CommandCheck_GControl();
        Update_CommandCheck_NormalControl();
        Update_CommandCheck_TwinControl();
    }

    /// <summary>
    /// Toggles the window, and is ignored entirely until _main._bIsSetUI is true.
    /// </summary>
    void Update_Key_F12()
    {
        if (_main._bIsSetUI == false)
            return;

        if (Input.GetKeyDown(KeyCode.F12))
        {
            if(_bIsCommandReady == false)
            {
                _goLockUI.SetActive(true);
                _bIsCommandReady = true;
                _fCommendTime = 3f;
                _nCommandState_Normal = 0;
                _nCommandState_GControl = 0;
                _nCommandState_TwinControl = 0;
            }
            else
            {
                _goLockUI.SetActive(false);
                _bIsCommandReady = false;
            }
        }
    }

    /// <summary>
    /// Ticks the window down; with 1.5 s left the bar's x scale is 1.5 / 3 = 0.5. Once the time
    /// drops below zero the window closes with no mode change.
    /// </summary>
    void Update_Countdown()
    {
        if (_bIsCommandReady == false)
            return;

        _fCommendTime -= Time.deltaTime;
        _trLockBar.localScale = new Vector3(_fCommendTime/3f,1f,1f);

        if (_fCommendTime < 0f)
        {
            _bIsCommandReady = false;
            _goLockUI.SetActive(false);
        }
    }

    void Update_CommandCheck_NormalControl()
    {
        if (_bIsCommandReady == false)
            return;

        // Only frames where a key or mouse button was just pressed advance or break a sequence, so
        // holding a key counts once.
        if (Input.anyKeyDown == false)
            return;

        if (Input.GetKeyDown(KeyCode.F12))
            return;
        
        // Steps are tested from the highest state down, so a state advanced this frame is not
        // tested again against the same key. Tested upward, an Up that moves 0 to 1 would then
        // fail the DownArrow test for step 1 and drop to -1. Any key other than the expected one,
        // including a non-arrow key, sets -1.
        if(_nCommandState_Normal == 4)
        {
            if(Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_Normal = 5;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }
        
        if(_nCommandState_Normal == 3)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_Normal = 4;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }
        
        if(_nCommandState_Normal == 2)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_Normal = 3;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }

        if (_nCommandState_Normal == 1)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_Normal = 2;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }

        if (_nCommandState_Normal == 0)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_Normal = 1;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }

        // The full sequence is Up, Down, Left, Right, Down. Its fifth key differs from the fifth
        // key of both longer sequences, which share its first four. A player entering one of those
        // therefore breaks this one rather than triggering it early.
        if(_nCommandState_Normal == 5)
        {
            _goLockUI.SetActive(false);
            _bIsCommandReady = false;
            _GroupControlManager.Mode_normal();
        }
    }
    
    /// <summary>
    /// Recognises the twelve-key group-control sequence, using the same top-down step ordering as
    /// the normal check, from 11 down to 0.
    /// </summary>
    void Update_CommandCheck_GControl()
    {
        if (_bIsCommandReady == false)
            return;

        if (Input.anyKeyDown == false)
            return;

        if (Input.GetKeyDown(KeyCode.F12))
            return;

        // A non-CODRONE2 drone leaves the state where it is instead of setting -1, so this
        // sequence simply never progresses.
        if (_main._eCurDroneType[0] != EDroneType.CODRONE2)
            return;

        if(_nCommandState_GControl == 11)
        {
            if(Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_GControl = 12;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 10)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_GControl = 11;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 9)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_GControl = 10;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 8)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_GControl = 9;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 7)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_GControl = 8;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 6)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_GControl = 7;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 5)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_GControl = 6;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 4)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_GControl = 5;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 3)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_GControl = 4;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 2)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_GControl = 3;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 1)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_GControl = 2;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        if (_nCommandState_GControl == 0)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_GControl = 1;
            }
            else
            {
                _nCommandState_GControl = -1;
            }
        }

        // Sequence: Up, Down, Left, Right, Up, Up, Up, Left, Right, Left, Right, Down. It shares
        // only its first four keys with the twin sequence, so the two never both reach 12.
        if(_nCommandState_GControl == 12)
        {
            _goLockUI.SetActive(false);
            _bIsCommandReady = false;
            _GroupControlManager.Mode_GroupControl();
        }
    }

    /// <summary>
    /// Recognises the twin-control sequence under the same CODRONE2 gate and top-down ordering as
    /// the group check.
    /// </summary>
    void Update_CommandCheck_TwinControl()
    {
        if (_bIsCommandReady == false)
            return;

        if (Input.anyKeyDown == false)
            return;

        if (Input.GetKeyDown(KeyCode.F12))
            return;

        if (_main._eCurDroneType[0] != EDroneType.CODRONE2)
            return;

        if (_nCommandState_TwinControl == 11)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_TwinControl = 12;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 10)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_TwinControl = 11;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 9)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_TwinControl = 10;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 8)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_TwinControl = 9;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 7)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_TwinControl = 8;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 6)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_TwinControl = 7;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 5)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_TwinControl = 6;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 4)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_TwinControl = 5;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 3)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_TwinControl = 4;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 2)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_TwinControl = 3;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 1)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_TwinControl = 2;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        if (_nCommandState_TwinControl == 0)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_TwinControl = 1;
            }
            else
            {
                _nCommandState_TwinControl = -1;
            }
        }

        // Sequence: Up, Down, Left, Right, Left, Up, Left, Up, Right, Right, Right, Down.
        if (_nCommandState_TwinControl == 12)
        {
            _goLockUI.SetActive(false);
            _bIsCommandReady = false;
            _GroupControlManager.Mode_Twin();
        }
    }
}
