/*
 * Drives one step cell of a program: it holds the step's number, its duration in hundredths of a
 * second and its move, and updates the labels and sprites that show them in English and Chinese.
 * Set_Number, Set_Time and SetMoveArrow each keep a field and its display in step. SelectMark
 * works with the ProgramManager to track the selected cell. Choosing the same move twice toggles
 * the step between press and release instead of replacing it.
 */
using System.Windows.Forms;
using UnityEngine;
using UnityEngine.UI;
using OpenSaveWinForm;

public class Each_Cell : MonoBehaviour
{
  public ProgramManager _ProgramManager;
  public UIDragDropItem _UIDragDropItem;
  public UISprite _sprCell;
  public UISprite _sprSelectMark;
  public int _nNumber;
  public UILabel _lblNumber;
  public int _nTime;
  public UILabel _lblTime;
  public BoxCollider _colCell;

  public bool _bIsOn = true;
  public EMove _eCurMove;
  public UISprite _sprArrow_U;
  public UISprite _sprArrow_D;
  public UISprite _sprArrow_L;
  public UISprite _sprArrow_R;
  public UISprite _sprArrow_F;
  public UISprite _sprArrow_B;
  public UISprite _sprArrow_LT;
  public UISprite _sprArrow_RT;
  public UISprite _sprArrow_RY;
  public UISprite _sprArrow_TO;
  public UISprite _sprArrow_LD;

  public UILabel _lblMoveName;
  public GameObject _goGrpOnOffSet;
  public UISprite _sprOn;
  public UILabel _lblOnOff;

  public UISprite _sprCN_ArrowName;
  public UISprite _sprCN_ResetYaw;
  public UISprite _sprCN_OnOff;

  public Each_Language[] _each_Language = new Each_Language[3];

  void Start()
  {
  }

  public void Set_Number(int p_Number)
  {
    _nNumber = p_Number;
    _lblNumber.text = p_Number.ToString();
    // Using the number as the sprite depth makes later-numbered cells draw above earlier ones
    // where they overlap.
    _sprCell.depth = p_Number;
  }

  public void Set_Time(int p_Time)
  {
    _nTime = p_Time;
    // The time is stored in hundredths of a second, so 150 is shown as 1.50.
    _lblTime.text = string.Format("{0:f2}", p_Time * 0.01f);
  }

  public void SetMoveArrow(EMove p_Move)
  {
    // Picking the current move again flips press/release instead of rebuilding the cell; RESET_YAW
    // is excluded so it always runs the full setup.
    if (_eCurMove == p_Move && p_Move != EMove.RESET_YAW)
    {
      Set_OnOffToggle();
      return;
    }
    // A new move always starts in the pressed state.
    Set_OnOff(true);

    _eCurMove = p_Move;

    // All arrows are hidden first so no arrow from the previous move stays visible.
    _sprArrow_U.enabled = false;
    _sprArrow_D.enabled = false;
    _sprArrow_L.enabled = false;
    _sprArrow_R.enabled = false;
    _sprArrow_F.enabled = false;
    _sprArrow_B.enabled = false;
    _sprArrow_LT.enabled = false;
    _sprArrow_RT.enabled = false;
    _sprArrow_RY.enabled = false;
    _sprArrow_TO.enabled = false;
    _sprArrow_LD.enabled = false;
    _sprCN_ArrowName.enabled = true;
    _sprCN_ResetYaw.enabled = false;

    _goGrpOnOffSet.SetActive(true);

    switch (p_Move)
    {
      case EMove.UP:
        _sprArrow_U.enabled = true;
        _lblMoveName.text = "Up";
        _sprCN_ArrowName.spriteName = "CN_Up";
        break;
      case EMove.DOWN:
        _sprArrow_D.enabled = true;
        _lblMoveName.text = "Down";
        _sprCN_ArrowName.spriteName = "CN_Down";
        break;
      case EMove.LEFT:
        _sprArrow_L.enabled = true;
        _lblMoveName.text = "Left";
        _sprCN_ArrowName.spriteName = "CN_Left";
        break;
      case EMove.RIGHT:
        _sprArrow_R.enabled = true;
        _lblMoveName.text = "Right";
        _sprCN_ArrowName.spriteName = "CN_right";
        break;
      case EMove.FORWARD:
        _sprArrow_F.enabled = true;
        _lblMoveName.text = "Forward";
        _sprCN_ArrowName.spriteName = "CN_Forward";
        break;
      case EMove.BACKWARD:
        _sprArrow_B.enabled = true;
        _lblMoveName.text = "Backward";
        _sprCN_ArrowName.spriteName = "CN_Backward";
        break;
      case EMove.LEFT_TURN:
        _sprArrow_LT.enabled = true;
        _lblMoveName.text = "Left\nTurn";
        _sprCN_ArrowName.spriteName = "CN_Left Turn";
        break;
      case EMove.RIGHT_TURN:
        _sprArrow_RT.enabled = true;
        _lblMoveName.text = "Right\nTurn";
        _sprCN_ArrowName.spriteName = "CN_Right Turn";
        break;
      case EMove.RESET_YAW:
        // Only the first entry of the drone type array decides the look: a fighter shows reset
        // yaw, CoDrone models show take off, and any other type enables no arrow.
        if (_ProgramManager._main._eCurDroneType[0] == EDroneType.DRONE_FIGHTER)
        {
          _sprArrow_RY.enabled = true;
          _lblMoveName.text = "Reset Yaw /\nSensor Update";
          _sprCN_ArrowName.enabled = false;
          _sprCN_ResetYaw.enabled = true;
        }
        else if (_ProgramManager._main._eCurDroneType[0] == EDroneType.CODRONE || _ProgramManager._main._eCurDroneType[0] == EDroneType.CODRONE2)
        {
          _sprArrow_TO.enabled = true;
          _lblMoveName.text = "Take Off";
          _sprCN_ArrowName.enabled = true;
          _sprCN_ResetYaw.enabled = false;
          _sprCN_ArrowName.spriteName = "CN_Take Off";
        }
        // The press/release group is hidden for this move and for landing.
        _goGrpOnOffSet.SetActive(false);
        break;
      case EMove.LANDING:
        _sprArrow_LD.enabled = true;
        _lblMoveName.text = "Landing";
        _sprCN_ArrowName.enabled = true;
        _sprCN_ResetYaw.enabled = false;
        _sprCN_ArrowName.spriteName = "CN_Landing";
        _goGrpOnOffSet.SetActive(false);
        break;
      // Unlisted moves get the Up visuals, while _eCurMove keeps the value that was passed in.
      default:
        _sprArrow_U.enabled = true;
        _lblMoveName.text = "Up";
        _sprCN_ArrowName.spriteName = "CN_Up";
        break;
    }
  }

  /// <summary>
  /// Same display update as Set_OnOff, but driven by negating the current state.
  /// </summary>
  public void Set_OnOffToggle()
  {
    _bIsOn = !_bIsOn;
    _sprOn.enabled = _bIsOn;
    if (_bIsOn)
    {
      _lblOnOff.text = "Press";
      _sprCN_OnOff.spriteName = "CN_Press";
    }
    else
    {
      _lblOnOff.text = "Release";
      _sprCN_OnOff.spriteName = "CN_Release";
    }
  }

  public void Set_OnOff(bool p_On)
  {
    _bIsOn = p_On;
    _sprOn.enabled = p_On;
    if (_bIsOn)
    {
      _lblOnOff.text = "Press";
      _sprCN_OnOff.spriteName = "CN_Press";
    }
    else
    {
      _lblOnOff.text = "Release";
      _sprCN_OnOff.spriteName = "CN_Release";
    }
  }

  public void Visible_OnOffGrp()
  {
    _goGrpOnOffSet.SetActive(true);
  }

  public void Invisible_OnOffGrp()
  {
    _goGrpOnOffSet.SetActive(false);
  }

  public void SelectMark()
  {
    // Asks the manager to clear its current selection before this cell is marked and stored as the
    // selected one.
    if (_ProgramManager != null)
    {
      _ProgramManager.DeselectCurCell();
    }

    _sprSelectMark.enabled = true;
    _ProgramManager._scrSelectCell = this;

    // While recording, the cell is marked but the edit panel is left as it is; otherwise the panel
    // opens showing the raw time in hundredths.
    if (!_ProgramManager._bIsREC)
    {
      _ProgramManager._goCellEdit.SetActive(true);
      _ProgramManager._lblTimeBox.text = _nTime.ToString();
    }
  }

  /// <summary>
  /// Only hides the mark; the manager's selected-cell reference is left unchanged.
  /// </summary>
  public void DeselectMark()
  {
    _sprSelectMark.enabled = false;
  }
}
