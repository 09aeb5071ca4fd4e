/*
 * Keeps an ordered list of program cells and drives editing, recording and timed playback of them.
 * Each cell holds a move, an on/off flag and a duration in hundredths of a second. The cells sit
 * in a vertical grid, and a cell's 1-based number always matches its list index plus one.
 * Recording and playback exclude each other, and twin control blocks both. During playback, Update
 * waits out each cell's duration. It then writes the cell's on/off flag into one of main's click
 * flags, picked by move and control mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgramManager : MonoBehaviour {

	/// <summary>
	/// Vertical spacing between cell rows in grid local units: the cell at 0-based index n sits at
	/// y = n * -56, so the third cell is at -112.
	/// </summary>
	private float _fCellOffsetY = -56.0f;	
	
	public main _main;

	// Cell //
    // Cell = 하나의 Program 단위
	public Transform _trGrid;
	public GameObject _goCellTemp;
	//현재 저장된 Cell
	public List<Each_Cell>	_lstCell;
	//현재 선택한 Cell
	public Each_Cell		_scrSelectCell;
	// Cell Edit Panel
	public GameObject		_goCellEdit;

	
	// Cell Edit //
	public UILabel	_lblTimeBox;
	public UIScrollBar	_scrollCell;
	public BoxCollider	_colScrollBox;
	public BoxCollider	_colScrollThumb;
	// Record Button //
	public UISprite	_spr_REC;
	public bool		_bIsREC;
	public UILabel	_lblREC;
	public UISprite	_sprCN_REC;
	public float	_fREC_Time;

	// Play Button //
	// 현재 Program 실행중인지
	public bool		_bIsProgramPlay;
	/// <summary>
	/// Duration of the cell being waited on, copied from its _nTime in hundredths of a second; it
	/// is multiplied by 0.01 wherever it is compared with seconds.
	/// </summary>
	public float	_fPlayTimeCheck;

	// 현재 program 재생 시간
	public float	_fCurPlayTime;
	
	/// <summary>
	/// 1-based index of the cell whose duration is running during playback; once it passes the list
	/// count, the next Update ends playback.
	/// </summary>
	public int		_nPlayCellNumber = 1;

	public UISprite	_spr_Play;
	public UILabel	_lblPlay;
	public UISprite	_sprCN_Play;
	
	// Gauge //
	public GameObject	_goTimeBar;
	/// <summary>
	/// Sum of all cell durations in seconds, used as the denominator of the overall gauge ratio.
	/// </summary>
	private float		_fTotalTime;
	private float		_fCurTime;
	public Transform	_trGauge;
	public UILabel		_lblCurNum;
	public UILabel		_lblTotalNum;

	public Transform	_trCellGrid;
	public GameObject	_goPlayMark;
	public Transform	_trEachGauge;
	
	// Cell_Start 표시
	public GameObject	_goCellStart;

	// Use this for initialization
	void Start () {
		_goCellEdit.SetActive(false);
	}

	

	public void Add_Cell()
	{
		// Hard cap of 300 cells; both Set_CellData overloads check the same limit before calling
		// here.
		if(_lstCell.Count >= 300)	return;
		
		GameObject goCur = (GameObject)Instantiate(_goCellTemp);
		
		Each_Cell CurData = goCur.GetComponent<Each_Cell>();
		goCur.transform.parent = _trGrid;
		goCur.transform.localScale = Vector3.one;
		
		// Uses the count before the add, so the new row lands one spacing below the current last
		// row.
		goCur.transform.localPosition = new Vector3(0, _lstCell.Count * _fCellOffsetY, 0);

		CurData._ProgramManager = this;

		// The number is taken before Add so that number - 1 equals the cell's list index, which
		// Delete_Cell uses to remove it.
		CurData.Set_Number(_lstCell.Count + 1);
		_lstCell.Add(CurData);

		// Set_CellData writes to _scrSelectCell straight after calling Add_Cell, so it depends on
		// this call leaving the new cell selected.
		CurData.SelectMark();
		// Up to five rows fit without scrolling; past that the list scrolls to the bottom after a
		// 0.1 s Invoke delay.
		if(_lstCell.Count <= 5) CellPosition_Top();
		else if(_lstCell.Count > 5) Invoke("CellPosition_Bottom", 0.1f);
		
	}

	public void Delete_Cell()
	{
		if(_scrSelectCell == null) return;
		
		// Removal by index is only correct while the cell numbers match list order, which
		// ResortingLogicCell restores.
		_lstCell.RemoveAt(_scrSelectCell._nNumber - 1);
		_scrSelectCell._UIDragDropItem.OnDragDropStart();
		Destroy(_scrSelectCell.gameObject);

		// Renumbers the remaining cells from their on-screen positions so numbers and indices
		// agree again.
		ResortingLogicCell();
		_scrSelectCell = null;
		
		_goCellEdit.SetActive(false);	
		
		if(_lstCell.Count <= 5) Invoke("CellPosition_Top", 0.2f);
	}
	
	public void Delete_AllCells()
	{
		for(int i = 0; i < _lstCell.Count; i++)
		{
			Destroy(_lstCell[i].gameObject);
		}
						
		_lstCell.Clear();
		_scrSelectCell = null;
		_goCellEdit.SetActive(false);
		
		Invoke("CellPosition_Top", 0.2f);

	}
	
	private void CellPosition_Top()
	{
		_scrollCell.value = 0;
	}
	
	private void CellPosition_Bottom()
	{
		_scrollCell.value = 1;
		

	}

	// listcell + cell number resorting
	public void ResortingLogicCell()
	{
		// compare sorts by ascending local y, which puts the lowest row first; Reverse makes it
		// top to bottom. Example: rows at y 0, -112, -56 sort to -112, -56, 0, reverse to 0, -56,
		// -112 and are numbered 1, 2, 3.
		_lstCell.Sort(compare);	
		
		_lstCell.Reverse();
		
		for(int i = 0; i < _lstCell.Count; i++)
		{
			_lstCell[i].Set_Number(i + 1);
		}
		
	}

	/// <summary>
	/// Returns negative when A sits lower than B, since CompareTo is called on A's y.
	/// </summary>
	public int compare(Each_Cell _pA, Each_Cell _pB)
	{
		Vector3	vPosA = _pA.gameObject.transform.localPosition;
		return vPosA.y.CompareTo(_pB.gameObject.transform.localPosition.y);
	}

	
	public void DeselectCurCell()
	{
		if(_scrSelectCell != null)
			_scrSelectCell.DeselectMark();
	}

	/// <summary>
	/// Each arrow handler dereferences _scrSelectCell with no null check, so it must only be
	/// reachable while a cell is selected.
	/// </summary>
	public void SetMoveArrow_Up()
	{
		_scrSelectCell.SetMoveArrow(EMove.UP);
	}
	
	public void SetMoveArrow_Down()
	{
		_scrSelectCell.SetMoveArrow(EMove.DOWN);
	}
	
	public void SetMoveArrow_Left()
	{
		_scrSelectCell.SetMoveArrow(EMove.LEFT);
	}
	
	public void SetMoveArrow_Right()
	{
		_scrSelectCell.SetMoveArrow(EMove.RIGHT);
	}
	
	public void SetMoveArrow_Forward()
	{
		_scrSelectCell.SetMoveArrow(EMove.FORWARD);
	}

	public void SetMoveArrow_Backward()
	{
		_scrSelectCell.SetMoveArrow(EMove.BACKWARD);
	}
	
	public void SetMoveArrow_LeftTurn()
	{
		_scrSelectCell.SetMoveArrow(EMove.LEFT_TURN);
	}
	
	public void SetMoveArrow_RightTurn()
	{
		_scrSelectCell.SetMoveArrow(EMove.RIGHT_TURN);
	}
	
	public void SetMoveArrow_ResetYaw()
	{
		_scrSelectCell.SetMoveArrow(EMove.RESET_YAW);
	}

	public void SetMoveArrow_Landing()
	{
		_scrSelectCell.SetMoveArrow(EMove.LANDING);
	}
	
	public void Set_OnOff()
	{
		_scrSelectCell.Set_OnOffToggle();
	}
	
	public void Set_Time()
	{
		// An empty box counts as 0; other text goes to int.Parse, which throws on non-numeric
		// input.
		if(_lblTimeBox.text == string.Empty)
		{
			_scrSelectCell.Set_Time(0);
		}
		else
			_scrSelectCell.Set_Time(int.Parse(_lblTimeBox.text));
	}
	
	
	
	#region RECORD /////////////////////////////////////////////////////////////

	/// <summary>
	/// Toggles recording, but does nothing while a program plays or twin control is on.
	/// </summary>
	public void REC()
	{
		if(_bIsProgramPlay) return;
		
		if(_main._GroupControlManager._bIsTwinControl) return;

		if(_bIsREC) REC_Stop();
		else		REC_Start();
	}

	public void REC_Start()
	{
		// While recording, the Play button, cell group and edit panel are hidden, and cell and
		// scroll colliders are off.
		_bIsREC = true;
		_spr_REC.enabled = true;
		_lblREC.text = "Stop";
		_sprCN_REC.spriteName = "CN_Stop";     
		
		_main._goBtn_Play.SetActive(false);
		_main._goGrp_Cell.SetActive(false);
		
		_goCellEdit.SetActive(false);
		
		DisableCell();
		
	}

	public void REC_Stop()
	{
		_bIsREC = false;
		_spr_REC.enabled = false;
		_lblREC.text = "Record";
		_sprCN_REC.spriteName = "CN_Record";
		_main._goBtn_Play.SetActive(true);
		_main._goGrp_Cell.SetActive(true);
		
		_goCellEdit.SetActive(true);
		
		EnableCell();
	}

	public void Set_CellData(EMove p_Move, bool p_On)
	{

		// Checked here as well as in Add_Cell, because after a rejected add the writes below would
		// otherwise hit the previously selected cell.
		if (_lstCell.Count >= 300) return;
		// Add Cell By & On/Off
		Add_Cell();
		// Converts the recorded seconds to hundredths with rounding, e.g. 1.234 s becomes 123.
		_scrSelectCell.Set_Time((int)Mathf.Round(_fREC_Time * 100f));
		_scrSelectCell.SetMoveArrow(p_Move);
		_scrSelectCell.Set_OnOff(p_On);
		// On Each_Cell Data Collider for Program Play, not for Editing 
		_scrSelectCell._colCell.enabled = false;
		
	}
	// 버튼 입력 값 받기
	public void Set_CellData(int p_Time, EMove p_Move, bool p_On)
	{
		if(_lstCell.Count >= 300) return;
		// Same flow as the recording overload, but the duration comes in already in hundredths.
		Add_Cell();
		_scrSelectCell.Set_Time(p_Time);
		_scrSelectCell.SetMoveArrow(p_Move);
		_scrSelectCell.Set_OnOff(p_On);
		// The new cell's collider stays off so it cannot be clicked during recording; EnableCell
		// turns it back on in REC_Stop.
		_scrSelectCell._colCell.enabled = false;
	}
	#endregion

	#region PROGRAMPLAY ////////////////////////////////////////////////////
	/// <summary>
	/// Twin control blocks both starting and stopping playback.
	/// </summary>
	public void ProgramPlayToggle()
	{
		if(_main._GroupControlManager._bIsTwinControl) return;

		if(_bIsProgramPlay)		Finish_ProgramPlay();
		else 				Start_ProgramPlay();
	}
	
	public void Start_ProgramPlay()
	{
		// With no cells there is nothing to play, so the UI stays unchanged.
		if(_lstCell.Count == 0) return; 
		
		DisableCell();
		
		CellPosition_Top();

		DeselectCurCell();
		
		_bIsProgramPlay = true;
		_nPlayCellNumber = 1;
		_fPlayTimeCheck = _lstCell[_nPlayCellNumber - 1]._nTime;
		_fCurPlayTime = 0;
		
		_spr_Play.enabled = true;
		_lblPlay.text = "Stop";
		_sprCN_Play.spriteName = "CN_Stop";     
		
		_main._goBtn_Record.SetActive(false);

		_main._goGrp_Cell.SetActive(false);
		
		_goCellEdit.SetActive(false);
		
		
		
		_goTimeBar.gameObject.SetActive(true);
		
		_fCurTime = 0;		
		_fTotalTime = 0;
		
		foreach(Each_Cell Cur in _lstCell)
		{
			// Durations are in hundredths: cells of 150 and 50 give a total of 2.0 s.
			_fTotalTime += Cur._nTime * 0.01f;
		}
				
		// Keeps the gauge ratio in Update_ProgramPlay from dividing by zero when every cell's
		// duration is 0.
		if(_fTotalTime <= 0) _fTotalTime = 0.000001f;
		_lblTotalNum.text = _lstCell.Count.ToString();

		_goPlayMark.SetActive(true);
		
		
		_goCellStart.SetActive(true);

	}

	public void Finish_ProgramPlay()
	{
		// Playback cannot be stopped from here while recording is active.
		if(_bIsREC) return;

		_bIsProgramPlay = false;
		
		EnableCell();
	
		
		
		// Clears all eight click flags so no input set by Play_NextCell stays held after playback
		// ends.
		_main._bIsUp_Click = false;
		_main._bIsDown_Click = false;
		_main._bIsLeft_Click = false;
		_main._bIsRight_Click = false;
		
		_main._bIsW_Click = false;
		_main._bIsS_Click = false;
		_main._bIsA_Click = false;
		_main._bIsD_Click = false;

		
		_spr_Play.enabled = false;
		_lblPlay.text = "Play";
		_sprCN_Play.spriteName = "CN_Play";     

		_main._goBtn_Record.SetActive(true);
		_main._goGrp_Cell.SetActive(true);
		
		_goTimeBar.gameObject.SetActive(false);
		
		// Returns the cell grid to its resting y of 117 after the scrolling done in
		// Update_ProgramPlay.
		_trCellGrid.localPosition = new Vector3(_trCellGrid.localPosition.x, 117, 0);

		_goPlayMark.SetActive(false);		
		_goCellStart.SetActive(false);
		
		
	}

	

	
	/// <summary>
	/// Turns off the collider of every cell, plus the scroll box and thumb, so the list cannot be
	/// clicked or dragged.
	/// </summary>
	public void DisableCell()
	{
		foreach(Each_Cell Cur in _lstCell)
		{
			Cur._colCell.enabled = false;
		}
		_colScrollBox.enabled = false;
		_colScrollThumb.enabled = false;
	}

	public void EnableCell()
	{
		foreach(Each_Cell Cur in _lstCell)
		{
			Cur._colCell.enabled = true;
		}
		_colScrollBox.enabled = true;
		_colScrollThumb.enabled = true;
	}
	#endregion
	// Update is called once per frame
	void Update () {
		// Playback advances before hotkeys are read in each frame.
		Update_ProgramPlay();
		Update_HotKey();
	}
	
	#region ProgramPlayLogic
	///////////////////// ProgramPlayLogic ///////////////////// 

	void Update_ProgramPlay()
	{
		if(_bIsProgramPlay == false) 	return;
		
		// Fires on the frame after the last cell's command ran, since _nPlayCellNumber was then
		// stepped past the count.
		if(_nPlayCellNumber > _lstCell.Count)
		{
			Finish_ProgramPlay();
			return;
		}
	
		// Gauge Update
		_fCurTime += Time.deltaTime;
		// Clamped to 1 because the overall gauge scale must not exceed full width.
		float fratio = _fCurTime / _fTotalTime;
		if(fratio >= 1) fratio = 1;
		_trGauge.localScale = new Vector3(fratio, 1, 1);		
		
		// Shows how many cells have already run, which is one less than the 1-based current index.
		_lblCurNum.text = (_nPlayCellNumber - 1).ToString();
	
		// Scrolls the grid one 56-unit row per cell: cell 1 gives y 86, cell 2 gives 142, cell 3
		// gives 198.
		_trCellGrid.localPosition = new Vector3(_trCellGrid.localPosition.x, 142 + (_nPlayCellNumber - 2) * 56, 0);
		
		float fEachPlayTime;
		// A zero-duration cell would divide by zero, so its gauge is simply left empty.
		if(_fPlayTimeCheck == 0)	fEachPlayTime = 0;
		else 	fEachPlayTime = _fCurPlayTime / (_fPlayTimeCheck * 0.01f);
		
		_trEachGauge.localScale = new Vector3(fEachPlayTime, 1, 1);
		
		_fCurPlayTime += Time.deltaTime;
		
		
		
		
		// A cell's command fires only after its own duration has elapsed, so each duration is a
		// wait that comes before its action.
		if(_fCurPlayTime >= _fPlayTimeCheck * 0.01f)
		{
			
			if(_nPlayCellNumber == 1)	_goCellStart.SetActive(false);
			
			// Adds the frame overshoot to the total so the overall gauge stays in step. Example: a
			// 0.5 s cell crossed at 0.52 s adds 0.02 s.
			_fTotalTime += (_fCurPlayTime - _fPlayTimeCheck * 0.01f);
			
			if(_nPlayCellNumber <= _lstCell.Count)
			{
				Play_NextCell();
		
				_nPlayCellNumber++;
				
				// After the last cell, no next duration exists, so the old value stays and the
				// check at the top ends playback next frame.
				if(_lstCell.Count > _nPlayCellNumber - 1)
					_fPlayTimeCheck = _lstCell[_nPlayCellNumber - 1]._nTime;
				
				_fCurPlayTime = 0;				
			}
		}
		
	}
	
	private void Play_NextCell()
	{
		// Maps the cell's move to one of main's eight click flags, chosen by control mode, and
		// sets it to the cell's _bIsOn. A and C send UP/DOWN to Up/Down, while B and D send them
		// to W/S. FORWARD/BACKWARD map the other way round. LEFT/RIGHT use Left/Right in A and B
		// and A/D in C and D, and the turns are the reverse. Each flag keeps its value until a
		// later cell or Finish_ProgramPlay changes it.
		switch(_lstCell[_nPlayCellNumber - 1]._eCurMove)
		{
			case EMove.UP:
				switch(_main._eControlMode)
				{
				case EMode.A:
					_main._bIsUp_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.B:
					_main._bIsW_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.C:
					_main._bIsUp_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.D:
					_main._bIsW_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				}
				break;
			case EMove.DOWN:
				switch(_main._eControlMode)
				{
				case EMode.A:
					_main._bIsDown_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.B:
					_main._bIsS_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.C:
					_main._bIsDown_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.D:
					_main._bIsS_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				}
				break;
			case EMove.LEFT:
				switch(_main._eControlMode)
				{
				case EMode.A:
					_main._bIsLeft_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.B:
					_main._bIsLeft_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.C:
					_main._bIsA_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.D:
					_main._bIsA_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				}
				break;
			case EMove.RIGHT:
				switch(_main._eControlMode)
				{
				case EMode.A:
					_main._bIsRight_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.B:
					_main._bIsRight_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.C:
					_main._bIsD_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.D:
					_main._bIsD_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				}
				break;
			case EMove.FORWARD:
				switch(_main._eControlMode)
				{
				case EMode.A:
					_main._bIsW_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.B:
					_main._bIsUp_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.C:
					_main._bIsW_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.D:
					_main._bIsUp_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				}
				break;
			case EMove.BACKWARD:	
				switch(_main._eControlMode)
				{
				case EMode.A:
					_main._bIsS_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.B:
					_main._bIsDown_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.C:
					_main._bIsS_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.D:
					_main._bIsDown_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				}
				break;
			case EMove.LEFT_TURN:
				switch(_main._eControlMode)
				{
				case EMode.A:
					_main._bIsA_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.B:
					_main._bIsA_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.C:
					_main._bIsLeft_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.D:
					_main._bIsLeft_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				}
				break;
			case EMove.RIGHT_TURN:	
				switch(_main._eControlMode)
				{
				case EMode.A:
					_main._bIsD_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.B:
					_main._bIsD_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.C:
					_main._bIsRight_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				case EMode.D:
					_main._bIsRight_Click = _lstCell[_nPlayCellNumber - 1]._bIsOn;
					break;
				}
				break;
				
			case EMove.RESET_YAW:
					// RESET_YAW and LANDING call main directly and ignore the cell's on/off flag.
					_main.ResetYaw();
				break;
			case EMove.LANDING:
					_main.ProgramLanding();
				break;
			
		}
	}
	
	
	#endregion

	

	///////////////////// HotKey Logic /////////////////////
	
	public void Update_HotKey()
	{
		// Insert adds a cell and Delete removes the selected one, on the frame each key goes down.
		if(Input.GetKeyDown(KeyCode.Insert))
			Add_Cell();
		
		if(Input.GetKeyDown(KeyCode.Delete))
			Delete_Cell();
	}
}
