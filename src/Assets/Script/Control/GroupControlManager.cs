/*
 * Drives the multi-drone control screen by switching between three layouts (normal, group and
 * twin) and turning keyboard input into per-drone selections and on-screen feedback. Each mode
 * method sets the two mode flags, slides five panels on or off screen, resets the shared state in
 * main and the program editor, and reselects drone 1. Update reads those flags every frame. In
 * group mode it polls the digit and back-quote keys to toggle which connected drones are in use.
 * In twin mode it polls the C key to cycle the sync setting and redraws both drones' height
 * readouts. All drone slots are addressed by a zero-based index into main's per-drone arrays,
 * while callers pass one-based numbers.
 */
using UnityEngine;

public class GroupControlManager : MonoBehaviour {

	public main _main;
	public CoDronSensorManager _CoDronSensorManager;

	public bool					_bIsGroupControl;
	public bool					_bIsTwinControl;

	public UISprite				_sprUseDroneAll;
	public bool					_bIsUseDroneAll;

	/// <summary>
	/// One-based number of the drone slot picked in the connect panel; the matching array index is
	/// this value minus one.
	/// </summary>
	public int					_nCurConnectDrone = 1;
	public GameObject[]			_goSelectConnectDroneMark = new GameObject[10];
	public GameObject[]			_goSelectConnectDroneMark2 = new GameObject[2];
	public UISprite[]			_sprLinlMark = new UISprite[10];
	public UILabel[]			_UILblPortName = new UILabel[10];
	public UISprite[]			_sprLinlMark2 = new UISprite[2];
	public UILabel[]			_UILblPortNameTwin = new UILabel[2];

	public GameObject[]			_goUseBox = new GameObject[10];
	public UISprite[]			_sprUseDrone = new UISprite[10];
	/// <summary>
	/// Use flags per drone slot, indexed 0..9; they change only for slots whose main._bIsConnecting
	/// entry is true.
	/// </summary>
	public bool[]				_bIsUseDrone = new bool[10];
	public UISprite				_sprApostropheBtn;
	public UISprite				_spr1Btn;
	public UISprite				_spr2Btn;
	public UISprite				_spr3Btn;
	public UISprite				_spr4Btn;
	public UISprite				_spr5Btn;
	public UISprite				_spr6Btn;
	public UISprite				_spr7Btn;
	public UISprite				_spr8Btn;
	public UISprite				_spr9Btn;
	public UISprite				_spr0Btn;
	public UISprite				_sprCBtn;
	public Transform[]			_trUseDroneBattery = new Transform[10];
	public Transform[]			_trUseDroneBatteryTwin = new Transform[2];
	public UISprite[]			_UISprBatteryTwinEF = new UISprite[2];

	public AutoMove				_autoMoveGroupConnect;
	public AutoMove				_autoMoveTwinConnect;
	public AutoMove				_autoMoveGame;
	public AutoMove				_autoMoveGControl;
	public AutoMove				_autoTwinControl;

	public GameObject			_goDivide;

	/// <summary>
	/// Twin sync state, cycled 0 → 1 → 2 → 0 by ChangeTwinSync; each value shows exactly one of the
	/// E, L and R sprites.
	/// </summary>
	public int					_nTwinSync;
	public UISprite				_sprTwinSynk_E;
	public UISprite				_sprTwinSynk_L;
	public UISprite				_sprTwinSynk_R;

	public UILabel				_lblHight_D1;
	public UILabel				_lblHight_D2;
	public Transform			_trHight_D1;
	public Transform			_trHight_D2;

	public float _fHight_D1;
	public float	_fHight_D2;
	public float	_fUIHight_D1;
	public float	_fUIHight_D2;

	// Use this for initialization
	void Start () {
		// Hides every selection mark first, then shows only the first one, so the screen opens
		// with drone 1 selected in both the group and twin panels.
		foreach ( GameObject _go in _goSelectConnectDroneMark)
		{
			_go.SetActive(false);
		}

		_goSelectConnectDroneMark2[0].SetActive(true);
		_goSelectConnectDroneMark2[1].SetActive(false);

		_goSelectConnectDroneMark[0].SetActive(true);

		foreach ( UISprite _spr in _sprLinlMark)
		{
			_spr.enabled = false;
		}
		_sprLinlMark2[0].enabled = false;
		_sprLinlMark2[1].enabled = false;


		foreach ( GameObject _go in _goUseBox)
		{
			_go.SetActive(false);
		}

		foreach ( UISprite _spr in _sprUseDrone)
		{
			_spr.enabled = false;
		}

		_sprUseDroneAll.enabled = false;


		_goDivide.SetActive(false);

		// "_" is the placeholder port text shown until a port is assigned.
		foreach ( UILabel _lbl in _UILblPortName)
		{
			_lbl.text = "_";
		}

		_UILblPortNameTwin[0].text = "_";
		_UILblPortNameTwin[1].text = "_";

		_sprTwinSynk_L.enabled = false;
		_sprTwinSynk_R.enabled = false;


	}

	public void Mode_GroupControl()
	{
		_bIsGroupControl = true;
		_bIsTwinControl = false;


		// Each mode puts one connect panel at (20, -70) and its own control panel at (0, 0). The
		// other panels are parked off screen at x = -800 or y = -400, so exactly one layout is
		// visible at a time.
		_autoMoveGroupConnect._v3Destination = new Vector3(20, -70, 0);
		_autoMoveGroupConnect.StartMove();

		_autoMoveTwinConnect._v3Destination = new Vector3(-800, -70, 0);
		_autoMoveTwinConnect.StartMove();

		_autoMoveGame._v3Destination = new Vector3(0, -400, 0);
		_autoMoveGame.StartMove();

		_autoMoveGControl._v3Destination = new Vector3(0, 0, 0);
		_autoMoveGControl.StartMove();

		_autoTwinControl._v3Destination = new Vector3(0, -400, 0);
		_autoTwinControl.StartMove();

		_goDivide.SetActive(false);

		// Every mode switch also lands the drone and stops program recording, so no flight or
		// recording carries over into the new layout.
		_main.Return_ControlMode();
		_main.Landing();
		_main._ProgramManager.REC_Stop ();

		if( _main._ProgramManager._lstCell.Count == 0 )
		{
			_main._ProgramManager._goCellEdit.SetActive(false);
		}
		
		Select_ConnectDron_1();
	}

	public void Mode_normal()
	{
		_bIsGroupControl = false;
		_bIsTwinControl = false;

		_autoMoveGroupConnect._v3Destination = new Vector3(-800, -70, 0);
		_autoMoveGroupConnect.StartMove();

		_autoMoveTwinConnect._v3Destination = new Vector3(-800, -70, 0);
		_autoMoveTwinConnect.StartMove();

		_autoMoveGame._v3Destination = new Vector3(0, 0, 0);
		_autoMoveGame.StartMove();

		_autoMoveGControl._v3Destination = new Vector3(0, -400, 0);
		_autoMoveGControl.StartMove();

		_autoTwinControl._v3Destination = new Vector3(0, -400, 0);
		_autoTwinControl.StartMove();

		_goDivide.SetActive(false);

		_main.Return_ControlMode();
		_main.Landing();
		_main._ProgramManager.REC_Stop ();

		if( _main._ProgramManager._lstCell.Count == 0 )
		{
			_main._ProgramManager._goCellEdit.SetActive(false);
		}
		
		
		// Normal mode resets the selection through the twin selector, which updates the two-entry
		// twin marks rather than the ten group marks.
		Select_ConnectDron_1_Twin();
		
	}

	public void Mode_Twin()
	{

		// Entering twin mode turns off the detailed sensor view, then sets drone 2's connector
		// flags so that only its detail-sensor flag is on.
		_CoDronSensorManager._bIsDetailSensor = false;
		_CoDronSensorManager.OnOffDetailSensor();

		_main._RobotConnector2[1]._bIsDetailImageFlow = false;
		_main._RobotConnector2[1]._bIsDetailRange = false;
		_main._RobotConnector2[1]._bIsDetailAxis = false;
		_main._RobotConnector2[1]._bIsDetailSensor = true;
		_main._RobotConnector2[1]._bIsAllSensor = false;

		_bIsGroupControl = false;
		_bIsTwinControl = true;

		_autoMoveGroupConnect._v3Destination = new Vector3(-800, -70, 0);
		_autoMoveGroupConnect.StartMove();

		_autoMoveTwinConnect._v3Destination = new Vector3(20, -70, 0);
		_autoMoveTwinConnect.StartMove();

		_autoMoveGame._v3Destination = new Vector3(0, -400, 0);
		_autoMoveGame.StartMove();

		_autoMoveGControl._v3Destination = new Vector3(0, -400, 0);
		_autoMoveGControl.StartMove();

		_autoTwinControl._v3Destination = new Vector3(0, 0, 0);
		_autoTwinControl.StartMove();

		_goDivide.SetActive(true);

		_main.Change_ControlMode_Twin();
		_main.Landing();
		_main._ProgramManager.REC_Stop ();

		if( _main._ProgramManager._lstCell.Count == 0 )
		{
			_main._ProgramManager._goCellEdit.SetActive(false);
		}
		
		
		Select_ConnectDron_1_Twin();
	}
	
	public void Select_ConnectDron_1_Twin()
	{
		_goSelectConnectDroneMark2[0].SetActive(true);
		_goSelectConnectDroneMark2[1].SetActive(false);

		_nCurConnectDrone = 1;
		
		// The connect button is passed the negation of the slot's connection state. For example,
		// selecting an unconnected drone 1 passes true.
		_main.ToggleConnectingBtn( !_main._bIsConnecting[0] );
	}
	
	public void Select_ConnectDron_2_Twin()
	{
		_goSelectConnectDroneMark2[0].SetActive(false);
		_goSelectConnectDroneMark2[1].SetActive(true);
		
		_nCurConnectDrone = 2;
		
		_main.ToggleConnectingBtn( !_main._bIsConnecting[1] );
	}

	public void Select_ConnectDron_1()
	{
		Select_ConnectDron(1);
	}
	public void Select_ConnectDron_2()
	{
		Select_ConnectDron(2);
	}
	public void Select_ConnectDron_3()
	{
		Select_ConnectDron(3);
	}
	public void Select_ConnectDron_4()
	{
		Select_ConnectDron(4);
	}
	public void Select_ConnectDron_5()
	{
		Select_ConnectDron(5);
	}
	public void Select_ConnectDron_6()
	{
		Select_ConnectDron(6);
	}
	public void Select_ConnectDron_7()
	{
		Select_ConnectDron(7);
	}
	public void Select_ConnectDron_8()
	{
		Select_ConnectDron(8);
	}
	public void Select_ConnectDron_9()
	{
		Select_ConnectDron(9);
	}
	public void Select_ConnectDron_10()
	{
		Select_ConnectDron(10);
	}

	/// <summary>
	/// Shared body of the ten one-based selectors. p_Num must be 1..10, because p_Num-1 indexes
	/// ten-element arrays. Selecting 3 activates mark [2] and reads connection and type entries
	/// [2].
	/// </summary>
	void Select_ConnectDron(int p_Num)
	{
		foreach ( GameObject _go in _goSelectConnectDroneMark)
		{
			_go.SetActive(false);
		}
		
		_goSelectConnectDroneMark[p_Num-1].SetActive(true);

		_nCurConnectDrone = p_Num;



		_main.ToggleConnectingBtn( !_main._bIsConnecting[p_Num-1] );

		// Only the two listed drone types change the drone dropdown. Any other type, CODRONE2 for
		// example, leaves its current value unchanged.
		if ( _main._eCurDroneType[p_Num-1] == EDroneType.DRONE_FIGHTER)
		{
			_main._UIDroneList.value = "Rokit Drone";
		}
		else if(_main._eCurDroneType[p_Num-1] == EDroneType.CODRONE )
		{
			_main._UIDroneList.value = "CoDrone";
		}


		_main.UI_Hide_DeviceManager();


		_main.ShowDisconnectPortNum( p_Num-1 );
	}

	/// <summary>
	/// Pressing a slot whose drone is not connected does nothing, so the use flag and its sprite
	/// stay as they were.
	/// </summary>
	public void Toggle_Drone_1()
	{
		if ( _main._bIsConnecting[0] )
		{
			_bIsUseDrone[0] = !_bIsUseDrone[0];
			
			_sprUseDrone[0].enabled = _bIsUseDrone[0];
		}
	}
	public void Toggle_Drone_2()
	{
		if ( _main._bIsConnecting[1] )
		{
			_bIsUseDrone[1] = !_bIsUseDrone[1];
			
			_sprUseDrone[1].enabled = _bIsUseDrone[1];
		}
	}
	public void Toggle_Drone_3()
	{
		if ( _main._bIsConnecting[2] )
		{
			_bIsUseDrone[2] = !_bIsUseDrone[2];
			
			_sprUseDrone[2].enabled = _bIsUseDrone[2];
		}
	}
	public void Toggle_Drone_4()
	{
		if ( _main._bIsConnecting[3] )
		{
			_bIsUseDrone[3] = !_bIsUseDrone[3];
			
			_sprUseDrone[3].enabled = _bIsUseDrone[3];
		}
	}
	public void Toggle_Drone_5()
	{
		if ( _main._bIsConnecting[4] )
		{
			_bIsUseDrone[4] = !_bIsUseDrone[4];
			
			_sprUseDrone[4].enabled = _bIsUseDrone[4];
		}
	}
	public void Toggle_Drone_6()
	{
		if ( _main._bIsConnecting[5] )
		{
			_bIsUseDrone[5] = !_bIsUseDrone[5];
			
			_sprUseDrone[5].enabled = _bIsUseDrone[5];
		}
	}
	public void Toggle_Drone_7()
	{
		if ( _main._bIsConnecting[6] )
		{
			_bIsUseDrone[6] = !_bIsUseDrone[6];
			
			_sprUseDrone[6].enabled = _bIsUseDrone[6];
		}
	}
	public void Toggle_Drone_8()
	{
		if ( _main._bIsConnecting[7] )
		{
			_bIsUseDrone[7] = !_bIsUseDrone[7];
			
			_sprUseDrone[7].enabled = _bIsUseDrone[7];
		}
	}
	public void Toggle_Drone_9()
	{
		if ( _main._bIsConnecting[8] )
		{
			_bIsUseDrone[8] = !_bIsUseDrone[8];
			
			_sprUseDrone[8].enabled = _bIsUseDrone[8];
		}
	}
	public void Toggle_Drone_10()
	{
		if ( _main._bIsConnecting[9] )
		{
			_bIsUseDrone[9] = !_bIsUseDrone[9];
			
			_sprUseDrone[9].enabled = _bIsUseDrone[9];
		}
	}


	/// <summary>
	/// Flips the shared "all" flag and forces every connected slot to match it. Unconnected slots
	/// keep their old flags, so after two presses a slot that connected in between may differ from
	/// the "all" sprite.
	/// </summary>
	public void Toggle_Drone_All()
	{
		_bIsUseDroneAll = !_bIsUseDroneAll;
		_sprUseDroneAll.enabled = _bIsUseDroneAll;
		
		for(int i=0; i<10; i++)
		{
			if ( _main._bIsConnecting[i] )
			{
				_bIsUseDrone[i] = _bIsUseDroneAll;
				
				_sprUseDrone[i].enabled = _bIsUseDroneAll;
			}
		}
	}


	public void ChangeTwinSync()
	{
		_sprTwinSynk_E.enabled = false;
		_sprTwinSynk_L.enabled = false;
		_sprTwinSynk_R.enabled = false;

		// Any value outside 0..2 matches no branch, which leaves all three sprites hidden and
		// _nTwinSync unchanged.
		if ( _nTwinSync == 0 )
		{
			_nTwinSync = 1;
			_sprTwinSynk_L.enabled = true;
		}
		else if ( _nTwinSync == 1)
		{
			_nTwinSync = 2;
			_sprTwinSynk_R.enabled = true;
		}
		else if ( _nTwinSync == 2)
		{
			_nTwinSync = 0;
			_sprTwinSynk_E.enabled = true;
		}	
	}
	// Update is called once per frame
	void Update () 
	{
		// Group control is checked first, so twin input is polled only while group mode is off.
		if ( _bIsGroupControl )
		{
			Update_KeyApostrophe();

			Update_Key1();
			Update_Key2();
			Update_Key3();
			Update_Key4();
			Update_Key5();
			Update_Key6();
			Update_Key7();
			Update_Key8();
			Update_Key9();
			Update_Key0();
		}
		else if ( _bIsTwinControl)
		{
			Update_KeyC();

			Update_TwineHight();
		}
	}

	void Update_KeyApostrophe()
	{

		// GetKeyDown is true only on the frame the key goes down, so one press toggles once.
		// GetKey is true for as long as the key is held and drives the highlight sprite.
		if ( Input.GetKeyDown( KeyCode.BackQuote ) )
		{
			Toggle_Drone_All();
		}
		
		
		if ( Input.GetKey( KeyCode.BackQuote  ) )
		{
			_sprApostropheBtn.enabled = true;
		}
		else
		{
			_sprApostropheBtn.enabled = false;
		}
	}
	void Update_Key1()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha1 ) ||  Input.GetKeyDown( KeyCode.Keypad1 ) )
		{
			Toggle_Drone_1();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha1 )  || Input.GetKey( KeyCode.Keypad1 ))
		{
			_spr1Btn.enabled = true;
		}
		else
		{
			_spr1Btn.enabled = false;
		}
	}
	
	void Update_Key2()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha2 ) ||  Input.GetKeyDown( KeyCode.Keypad2 ) )
		{
			Toggle_Drone_2();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha2 )  || Input.GetKey( KeyCode.Keypad2 ))
		{
			_spr2Btn.enabled = true;
		}
		else
		{
			_spr2Btn.enabled = false;
		}
	}
	
	void Update_Key3()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha3 ) ||  Input.GetKeyDown( KeyCode.Keypad3 ) )
		{
			Toggle_Drone_3();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha3 )  || Input.GetKey( KeyCode.Keypad3 ))
		{
			_spr3Btn.enabled = true;
		}
		else
		{
			_spr3Btn.enabled = false;
		}
	}
	
	void Update_Key4()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha4 ) ||  Input.GetKeyDown( KeyCode.Keypad4 ) )
		{
			Toggle_Drone_4();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha4 )  || Input.GetKey( KeyCode.Keypad4 ))
		{
			_spr4Btn.enabled = true;
		}
		else
		{
			_spr4Btn.enabled = false;
		}
	}
	
	void Update_Key5()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha5 ) ||  Input.GetKeyDown( KeyCode.Keypad5 ) )
		{
			Toggle_Drone_5();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha5 )  || Input.GetKey( KeyCode.Keypad5 ))
		{
			_spr5Btn.enabled = true;
		}
		else
		{
			_spr5Btn.enabled = false;
		}
	}
	
	void Update_Key6()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha6 ) ||  Input.GetKeyDown( KeyCode.Keypad6 ) )
		{
			Toggle_Drone_6();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha6 )  || Input.GetKey( KeyCode.Keypad6 ))
		{
			_spr6Btn.enabled = true;
		}
		else
		{
			_spr6Btn.enabled = false;
		}
	}
	
	void Update_Key7()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha7 ) ||  Input.GetKeyDown( KeyCode.Keypad7 ) )
		{
			Toggle_Drone_7();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha7 )  || Input.GetKey( KeyCode.Keypad7 ))
		{
			_spr7Btn.enabled = true;
		}
		else
		{
			_spr7Btn.enabled = false;
		}
	}
	
	void Update_Key8()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha8 ) ||  Input.GetKeyDown( KeyCode.Keypad8 ) )
		{
			Toggle_Drone_8();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha8 )  || Input.GetKey( KeyCode.Keypad8 ))
		{
			_spr8Btn.enabled = true;
		}
		else
		{
			_spr8Btn.enabled = false;
		}
	}
	
	void Update_Key9()
	{
		
		if ( Input.GetKeyDown( KeyCode.Alpha9 ) ||  Input.GetKeyDown( KeyCode.Keypad9 ) )
		{
			Toggle_Drone_9();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha9 )  || Input.GetKey( KeyCode.Keypad9 ))
		{
			_spr9Btn.enabled = true;
		}
		else
		{
			_spr9Btn.enabled = false;
		}
	}
	
	void Update_Key0()
	{
		
		// The 0 key maps to the tenth drone slot, index 9.
		if ( Input.GetKeyDown( KeyCode.Alpha0 ) ||  Input.GetKeyDown( KeyCode.Keypad0 ) )
		{
			Toggle_Drone_10();
		}
		
		
		if ( Input.GetKey( KeyCode.Alpha0 )  || Input.GetKey( KeyCode.Keypad0 ))
		{
			_spr0Btn.enabled = true;
		}
		else
		{
			_spr0Btn.enabled = false;
		}
	}

	void Update_KeyC()
	{
		if ( Input.GetKeyDown( KeyCode.C ) )
		{
			ChangeTwinSync();
		}
		
		
		if ( Input.GetKey( KeyCode.C ) )
		{
			_sprCBtn.enabled = true;
		}
		else
		{
			_sprCBtn.enabled = false;
		}
	}

	/// <summary>
	/// Recomputes both drones' heights every frame, reading the source that matches each drone's
	/// type. It writes the value to a label with one decimal and moves each height marker.
	/// </summary>
	void Update_TwineHight()
	{

		if ( _main._eCurDroneType[0] == EDroneType.CODRONE2 )
		{
			// A CODRONE2 reports rangeHeight, scaled by 100; other types report RangeBottom,
			// scaled by 0.1. For example, a rangeHeight of 0.5 gives 50.0, and a RangeBottom of
			// 500 also gives 50.0.
			_fHight_D1 = _main._RobotConnector2[0].altitude.rangeHeight * 100;
		}
		else
		{
			_fHight_D1 = _main._RobotConnector[0].RangeBottom * 0.1f;
		}
		
		if ( _main._eCurDroneType[1] == EDroneType.CODRONE2 )
		{
			_fHight_D2 = _main._RobotConnector2[1].altitude.rangeHeight * 100;
		}
		else
		{
			_fHight_D2 = _main._RobotConnector[1].RangeBottom * 0.1f;
		}

		_lblHight_D1.text = string.Format("{0:f1}", _fHight_D1);
		_lblHight_D2.text = string.Format("{0:f1}", _fHight_D2);


		// Maps height to the marker's local y: floor(height × 0.36363637) + 0.5. For example, 50 →
		// floor(18.18) + 0.5 = 18.5.
		_fUIHight_D1 = Mathf.Floor ( _fHight_D1 * 0.36363637f ) + 0.5f;
		_fUIHight_D2 = Mathf.Floor ( _fHight_D2 * 0.36363637f ) + 0.5f;

		// Caps the marker at 80.5. For example, a height of 300 gives floor(109.09) + 0.5 = 109.5,
		// which is clamped to 80.5.
		if ( _fUIHight_D1 > 80 )
		{
			_fUIHight_D1 = 80+0.5f;
		}

		if ( _fUIHight_D2 > 80 )
		{
			_fUIHight_D2 = 80+0.5f;
		}


		_trHight_D1.localPosition = new Vector3(0, _fUIHight_D1, 0);
		_trHight_D2.localPosition = new Vector3(0, _fUIHight_D2, 0);
	}
}
