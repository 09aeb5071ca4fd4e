/*
 * Runs the drone flight simulator's per-frame logic: keyboard and on-screen input, control UI,
 * camera and scene switching, and four mini-games plus a soccer mode. Update calls a fixed list of
 * Update_* helpers each frame. Keyboard input first becomes held-key flags, then ramped stick
 * values written into drone 1's _fControl_* fields. When a control board is connected
 * (_SimulationConnect_1._bIsConnectingBoard), the keyboard paths return early and only the
 * joystick display helpers run. _nBG picks the scene (1 target training, 2 mini-games, 3 soccer);
 * Update_ChangeBG, Change_View and ResetSimulation must keep cameras, audio listeners and UI
 * groups consistent with it.
 */
using UnityEngine;
using System.IO.Ports;

public class SimulationManager : MonoBehaviour {

	/// <summary>
	/// Supplies the current drone type list (_eCurDroneType[0]), the DIY/MINI flags used for the
	/// drone label, and the mini-game UI root that Update_ChangeBG shows only in scene 2.
	/// </summary>
	public main _main;

	public RobotConnectorBoard _RobotConnectorBoard;
	/// <summary>
	/// Its _bIsConnectingBoard flag is the single switch between keyboard steering and board
	/// steering; most input helpers test it first and return early.
	/// </summary>
	public SimulationConnect _SimulationConnect_1;

	public SimulationConnect _SimulationConnect_2;
	public SimulationConnect _SimulationConnect_3;
	public SimulationConnect _SimulationConnect_4;

	/// <summary>
	/// Drone 1 is the one keyboard input, takeoff, landing and the mini-games act on; drones 2 to 4
	/// are hidden by ResetSimulation and shown only by ResetSoccer.
	/// </summary>
	public Each_SimDrone _Each_SimDrone1;
	public Each_SimDrone _Each_SimDrone2;
	public Each_SimDrone _Each_SimDrone3;
	public Each_SimDrone _Each_SimDrone4;

	/// <summary>
	/// Toggled by Change_RCMode; Update_UI reads it with the view mode to choose how the power
	/// indicator cover is rotated.
	/// </summary>
	public bool _bIsRC = true;


	public EViewMode _eViewMode;
	public UILabel _lblViewModeText;

	public EMode _eControlMode;
	public UILabel _lblControlModeText;

	public UILabel _lblRCAbsoluteText;

	public UISprite _sprCN_RCAbsolute;

	public UISprite _sprModeL_U;
	public UISprite _sprModeL_D;
	public UISprite _sprModeL_L;
	public UISprite _sprModeL_R;
	public UISprite _sprModeL_F;
	public UISprite _sprModeL_B;
	public UISprite _sprModeL_LT;
	public UISprite _sprModeL_RT;

	public UISprite _sprModeR_U;
	public UISprite _sprModeR_D;
	public UISprite _sprModeR_L;
	public UISprite _sprModeR_R;
	public UISprite _sprModeR_F;
	public UISprite _sprModeR_B;
	public UISprite _sprModeR_LT;
	public UISprite _sprModeR_RT;

	public UILabel _lblKeyName_LU;
	public UILabel _lblKeyName_LD;
	public UILabel _lblKeyName_LL;
	public UILabel _lblKeyName_LR;

	public UILabel _lblKeyName_RU;
	public UILabel _lblKeyName_RD;
	public UILabel _lblKeyName_RL;
	public UILabel _lblKeyName_RR;

	public UISprite _sprCN_KeyName_LU;
	public UISprite _sprCN_KeyName_LD;
	public UISprite _sprCN_KeyName_LL;
	public UISprite _sprCN_KeyName_LR;

	public UISprite _sprCN_KeyName_RU;
	public UISprite _sprCN_KeyName_RD;
	public UISprite _sprCN_KeyName_RL;
	public UISprite _sprCN_KeyName_RR;


	/// <summary>
	/// Stick ramp setting, 0 to 10. At 0 a key jumps the stick straight to its limit; otherwise the
	/// stick moves (11 - _nDelay) * 100 units per second.
	/// </summary>
	public int _nDelay;
	public UILabel _lblDelay;

	public UISprite _sprDelayBtn_M;
	public UISprite _sprDelayBtn_P;

	/// <summary>
	/// Kept in 1..9 by Force_Minus and Force_Plus; this class only displays it.
	/// </summary>
	public int _nForce;
	public UILabel _lblForce;

	public UISprite _sprForceBtn_7;
	public UISprite _sprForceBtn_8;

	/// <summary>
	/// Kept in 1..9; Drag_Minus and Drag_Plus turn it into rigidbody drag for all four drones.
	/// </summary>
	public int _nDrag;
	public UILabel _lblDrag;

	public UISprite _sprDragBtn_9;
	public UISprite _sprDragBtn_0;


	/// <summary>
	/// Trim offsets changed in steps of 2 by the J/L, I/K, U/O and P/; keys, and set randomly or
	/// zeroed by Shaky_OnOff.
	/// </summary>
	public int _nOffsetX;
	public int _nOffsetY;
	public int _nOffsetRoll;
	public int _nOffsetZ;

	public UISprite _sprOffsetBtn_XM;
	public UISprite _sprOffsetBtn_XP;
	public UISprite _sprOffsetBtn_YM;
	public UISprite _sprOffsetBtn_YP;
	public UISprite _sprOffsetBtn_RollM;
	public UISprite _sprOffsetBtn_RollP;
	public UISprite _sprOffsetBtn_ZM;
	public UISprite _sprOffsetBtn_ZP;

	public GameObject _goTrimBtn_U;
	public GameObject _goTrimBtn_O;
	public GameObject _goTrimBtn_P;
	public GameObject _goTrimBtn_Colon;


	public UISprite _sprFunction_T;
	public UISprite _sprFunction_G;


	public UISprite _sprLeftBtn_W;
	public UISprite _sprLeftBtn_S;
	public UISprite _sprLeftBtn_A;
	public UISprite _sprLeftBtn_D;

	public Transform _trValuePoint_L;

	public UISprite _sprRightBtn_Up;
	public UISprite _sprRightBtn_Down;
	public UISprite _sprRightBtn_Left;
	public UISprite _sprRightBtn_Right;

	public Transform _trValuePoint_R;


	public UISprite _sprShiftBtn;
	public UISprite _sprSpaceBtn;

	public Transform _trDelayBar;


	public int _nSelectAxis = 0;

	public UISprite _UISprPowerArea_L;
	public UISprite _UISprPowerArea_R;

	public Transform _trKeyLeftBox;
	public Transform _trKeyRightBox;

	/// <summary>
	/// Set while an on-screen power area is being dragged; Update_EditPower then follows the mouse.
	/// The left flag wins if both are set.
	/// </summary>
	public bool _bIsEditPower_L = false;
	public bool _bIsEditPower_R = false;

	public int _nAreaL_MousePosX = 0;
	public int _nAreaL_MousePosY = 0;

	public int _nAreaR_MousePosX = 0;
	public int _nAreaR_MousePosY = 0;


	/// <summary>
	/// Half-range of each stick axis. Stick values are clamped to plus or minus this, and the power
	/// area sprite is drawn twice this size. Editing keeps it between 10 and 50.
	/// </summary>
	public int _nLim_L_X = 50;
	public int _nLim_L_Y = 50;
	public int _nLim_R_X = 50;
	public int _nLim_R_Y = 50;


	public TrailRenderer _trL;
	public TrailRenderer _trR;


	/// <summary>
	/// Combined held state of a direction, true when either the keyboard key or the on-screen
	/// button is down; the Update_Coltrol_* helpers read these.
	/// </summary>
	public bool _bIsW;
	public bool _bIsS;
	public bool _bIsA;
	public bool _bIsD;

	/// <summary>
	/// Set and cleared by the on-screen button handlers PressKey_* and ReleaseKey_*.
	/// </summary>
	public bool _bIsW_Click;
	public bool _bIsS_Click;
	public bool _bIsA_Click; 
	public bool _bIsD_Click;

	public bool _bIsW_Old;
	public bool _bIsS_Old;
	public bool _bIsA_Old;
	public bool _bIsD_Old;



	public bool _bIsUp;
	public bool _bIsDown;
	public bool _bIsLeft;
	public bool _bIsRight;

	public bool _bIsUp_Click;
	public bool _bIsDown_Click;
	public bool _bIsLeft_Click;
	public bool _bIsRight_Click;

	public bool _bIsUp_Old;
	public bool _bIsDown_Old;
	public bool _bIsLeft_Old;
	public bool _bIsRight_Old;



	public UILabel _lblValueLX;
	public UILabel _lblValueLY;
	public UILabel _lblValueRX;
	public UILabel _lblValueRY;


	/// <summary>
	/// Dead zone widths shown for the board joysticks, changed in steps of 4 and kept between 8 and
	/// 40 by Update_EditDeadZoneKey.
	/// </summary>
	public int _nDeadZoneXL = 12;
	public int _nDeadZoneYL = 12;
	public int _nDeadZoneXR = 12;
	public int _nDeadZoneYR = 12;


	public Transform _trPower;
	public Transform _trPowerCover;
	public Transform _trPowerCone;

	public Transform _trUI_Dir;
	public Transform _trUI_PosX;
	public Transform _trUI_PosY;
	public Transform _trUI_PosZ;


	public UnityEngine.Camera _camMainCam1;
	public UnityEngine.Camera _camMainCam2;
	public UnityEngine.Camera _camMainCam3;
	public UnityEngine.Camera _camMainCam4;

	public UnityEngine.Camera _camDroneCam1;
	public UnityEngine.Camera _camDroneCam2;
	public UnityEngine.Camera _camDroneCam3;
	public UnityEngine.Camera _camDroneCam4;

	/// <summary>
	/// Whichever of main camera 1 or drone camera 1 is not on the full screen renders into this
	/// texture; Change_View swaps the two.
	/// </summary>
	public RenderTexture _renSubView;

	public GameObject _goGrpCamUI;


	public Transform _trDirectionArrow = null;


	public GameObject _grpKey_Left;
	public GameObject _grpKey_Right;
	public GameObject _grpKey_Space;

	public Transform _trJoyBarXL;
	public Transform _trJoyBarYL;

	public Transform _trJoyBarXR;
	public Transform _trJoyBarYR;

	public UISprite _sprDeadZoneLineXL1;
	public UISprite _sprDeadZoneLineXL2;
	public UISprite _sprDeadZoneLineYL1;
	public UISprite _sprDeadZoneLineYL2;
	public UISprite _sprDeadZoneBoxL;

	public UISprite _sprDeadZoneLineXR1;
	public UISprite _sprDeadZoneLineXR2;
	public UISprite _sprDeadZoneLineYR1;
	public UISprite _sprDeadZoneLineYR2;
	public UISprite _sprDeadZoneBoxR;


	/// <summary>
	/// STATE keeps the target ball still; MOVE lets Update_TargetControl drift it. Each mode keeps
	/// its own hit counter.
	/// </summary>
	public ETargetMode _eTargetMode = ETargetMode.STATE;

	public int _nCount_State = 0;
	public int _nCount_Move = 0;

	/// <summary>
	/// Distance from drone 1 to the target ball minus 35, recomputed every frame.
	/// </summary>
	public int _nDistance_Target = 0;

	public GameObject _goTargetBall;

	public Transform _trTargetBall;
	public Transform _trAutoPositionBall;
	public BallLookAt _ballLookAt;
	public Transform _trLookAt;


	public UILabel _lblMode;
	public UILabel _lblCount;
	public UILabel _lblDistance;


	public AudioSource _audContact;


	public Transform _trLight;


	public AutoAlpha _alpWall_F = null;
	public AutoAlpha _alpWall_B = null;
	public AutoAlpha _alpWall_L = null;
	public AutoAlpha _alpWall_R = null;


	public AudioListener _lisMain;
	public AudioListener _lisDrone;
	public AudioListener _lisSoccer;


	public Transform _trLandingPoint;


	public UILabel _lblDrone;


	/// <summary>
	/// When on, Shaky_OnOff has put random trim offsets in place; turning it off zeroes all four
	/// offsets.
	/// </summary>
	public bool _bIsShaky = false;

	public UISprite _sprCheckShaky;

	public bool _bIsWind = false;

	public UISprite _sprCheckWind;
	
	/// <summary>
	/// _fWindTime is the length of the current gust and _fCurWindTime the time spent in it.
	/// _fWindPower is the gust's peak strength and _fWindPowerControl its 0..1 ramp factor.
	/// </summary>
	public float _fWindTime = 0f;
	public float _fCurWindTime = 0f;
	public float _fWindPower = 0f;
	public float _fWindPowerControl = 0f;

	public Vector3 _v3WindDir = Vector3.zero;
	public Vector3 _v3WindPower = Vector3.zero;


	public GameObject _goBG1;
	public GameObject _goBG2;
	public GameObject _goBG3;


	/// <summary>
	/// True while a mini-game run is going; the game clock, the end-time labels and black ball
	/// spawning advance only then.
	/// </summary>
	public bool _bGameMode = false;

	public float _fGameMainTime = 0f;

	public UILabel _lblGameMainTime;


	public AudioSource _audHitObj;
	public AudioSource _audReload;
	public AudioSource _audFire;
	public AudioSource _audWet;


	/// <summary>
	/// Balls collected in game 1, 0 to 4; at 4 the game 1 end-time label stops following the clock.
	/// </summary>
	public int _nGame1Ball = 0;

	public UILabel _lblGame1EndTime;


	/// <summary>
	/// Game 2 progress code: 0, 1000, 1200, 1230 and 1234 for correct picks in order 1-2-3-4, and
	/// 9999, 1999, 1299 or 1239 after a wrong pick at that stage.
	/// </summary>
	public int _nGame2Step = 0;

	public UILabel _lblGame2EndTime;


	/// <summary>
	/// Difficulty stage 1 to 10 set from the game clock by Update_SpawnBlackBall; it drives spawn
	/// interval, aiming chance and ball speed.
	/// </summary>
	public int _nGame3Step = 0;
	public bool _bIsGame3Over = false;
	/// <summary>
	/// Shots left. GetBullet sets it to 100, and UpdateShot fires one every 0.2 seconds while it is
	/// above zero.
	/// </summary>
	public int _nCurBullet = 0;


	public UILabel _lblGame3EndTime;

	public int _Game3GetPoint = 0;

	public UILabel _lblGame3GetPoint;

	public UILabel _lblGame3GetBullet;



	/// <summary>
	/// Sets default settings and hides the optional UI. Rigidbody drag is not written here; it
	/// changes only when a Drag button or key is used.
	/// </summary>
	void Start() {
		_nDelay = 8;
		_lblDelay.text = _nDelay.ToString();

		_nForce = 5;
		_lblForce.text = _nForce.ToString();

		_nDrag = 6;
		_lblDrag.text = _nDrag.ToString();


		// Puts each of the four drones into its ready state before any input is read.
		_Each_SimDrone1.DroneState_Ready();
		_Each_SimDrone2.DroneState_Ready();
		_Each_SimDrone3.DroneState_Ready();
		_Each_SimDrone4.DroneState_Ready();


		// Change_ControlMode advances the mode one step, so the layout shown at launch is the one
		// after the serialized _eControlMode.
		Change_ControlMode();

		TrailRenderer_Off();

		// A zero x scale collapses the delay bar so it starts empty.
		_trDelayBar.localScale = new Vector3(0f, 1f, 1f);

		_goTrimBtn_U.SetActive(false);
		_goTrimBtn_O.SetActive(false);
		_goTrimBtn_P.SetActive(false);
		_goTrimBtn_Colon.SetActive(false);


		_goYellowBall.SetActive(false);


		_goHighScore1.SetActive(false);
		_goHighScore2.SetActive(false);
		_goHighScore3.SetActive(false);
		_goHighScore4.SetActive(false);


		_goSoccerUI.SetActive(false);

		// Only main camera 1 starts enabled; the other three are used for the scene 3 split
		// screen.
		_camMainCam2.enabled = false;
		_camMainCam3.enabled = false;
		_camMainCam4.enabled = false;
	}

	/// <summary>
	/// The trails are switched on only after a 0.6 second delay, so a reset drone is not seen
	/// drawing a trail from its old position.
	/// </summary>
	public void Init() {
		Invoke("TrailRenderer_On", 0.6f);

		_trLight.localEulerAngles = Vector3.zero;
	}

	public void TrailRenderer_On() {
		_trL.enabled = true;
		_trR.enabled = true;
	}

	public void TrailRenderer_Off() {
		_trL.enabled = false;
		_trR.enabled = false;
	}


	/// <summary>
	/// Delay is kept in 0..10. The label is refreshed even when the bound stops the change.
	/// </summary>
	public void Delay_Minus() {
		if (_nDelay > 0) {
			_nDelay = _nDelay - 1;
		}

		_lblDelay.text = _nDelay.ToString();
	}

	public void Delay_Plus() {
		if (_nDelay < 10) {
			_nDelay = _nDelay + 1;
		}

		_lblDelay.text = _nDelay.ToString();
	}


	/// <summary>
	/// Force is kept in 1..9; at a bound the call only refreshes the label.
	/// </summary>
	public void Force_Minus() {
		if (_nForce > 1) {
			_nForce = _nForce - 1;
		}

		_lblForce.text = _nForce.ToString();
	}

	public void Force_Plus() {
		if (_nForce < 9) {
			_nForce = _nForce + 1;
		}

		_lblForce.text = _nForce.ToString();
	}


	/// <summary>
	/// Drag is kept in 1..9. The new value is then applied to all four drones, so they always share
	/// the same drag.
	/// </summary>
	public void Drag_Minus() {
		if (_nDrag > 1) {
			_nDrag = _nDrag - 1;
		}

		// Linear and angular drag are both (10 - _nDrag) * 2 + 2. For example, _nDrag 6 gives 10,
		// 1 gives 20 and 9 gives 4, so a higher setting means less drag.
		_Each_SimDrone1._rbDrone.drag = (10 - _nDrag) * 2 + 2f;
		_Each_SimDrone1._rbDrone.angularDrag = (10 - _nDrag) * 2 + 2f;

		_Each_SimDrone2._rbDrone.drag = (10 - _nDrag) * 2 + 2f;
		_Each_SimDrone2._rbDrone.angularDrag = (10 - _nDrag) * 2 + 2f;

		_Each_SimDrone3._rbDrone.drag = (10 - _nDrag) * 2 + 2f;
		_Each_SimDrone3._rbDrone.angularDrag = (10 - _nDrag) * 2 + 2f;

		_Each_SimDrone4._rbDrone.drag = (10 - _nDrag) * 2 + 2f;
		_Each_SimDrone4._rbDrone.angularDrag = (10 - _nDrag) * 2 + 2f;

		_lblDrag.text = _nDrag.ToString();
	}

	/// <summary>
	/// Mirror of Drag_Minus with an upper bound of 9. It recomputes the same drag formula for all
	/// four drones.
	/// </summary>
	public void Drag_Plus() {
		if (_nDrag < 9) {
			_nDrag = _nDrag + 1;
		}

		_Each_SimDrone1._rbDrone.drag = (10 - _nDrag) * 2 + 2f;
		_Each_SimDrone1._rbDrone.angularDrag = (10 - _nDrag) * 2 + 2f;

		_Each_SimDrone2._rbDrone.drag = (10 - _nDrag) * 2 + 2f;
		_Each_SimDrone2._rbDrone.angularDrag = (10 - _nDrag) * 2 + 2f;

		_Each_SimDrone3._rbDrone.drag = (10 - _nDrag) * 2 + 2f;
		_Each_SimDrone3._rbDrone.angularDrag = (10 - _nDrag) * 2 + 2f;

		_Each_SimDrone4._rbDrone.drag = (10 - _nDrag) * 2 + 2f;
		_Each_SimDrone4._rbDrone.angularDrag = (10 - _nDrag) * 2 + 2f;

		_lblDrag.text = _nDrag.ToString();
	}


	/// <summary>
	/// The bound is checked before each step of 2, so an even offset stays within -100..100.
	/// </summary>
	public void OffsetX_Minus() {
		if (_nOffsetX > -100) {
			_nOffsetX = _nOffsetX - 2; 
		}
	}

	public void OffsetX_Plus() {
		if (_nOffsetX < 100) {
			_nOffsetX = _nOffsetX + 2; 
		}
	}


	public void OffsetY_Minus() {
		if (_nOffsetY > -100) {
			_nOffsetY = _nOffsetY - 2; 
		}
	}

	public void OffsetY_Plus() {
		if (_nOffsetY < 100) {
			_nOffsetY = _nOffsetY + 2;
		}
	}


	public void OffsetRoll_Minus() {
		if (_nOffsetRoll > -100) {
			_nOffsetRoll = _nOffsetRoll - 2; 
		}
	}

	public void OffsetRoll_Plus() {
		if (_nOffsetRoll < 100) {
			_nOffsetRoll = _nOffsetRoll + 2; 
		}
	}


	public void OffsetZ_Minus() {
		if (_nOffsetZ > -100) {
			_nOffsetZ = _nOffsetZ - 2; 
		}
	}

	public void OffsetZ_Plus() {
		if (_nOffsetZ < 100) {
			_nOffsetZ = _nOffsetZ + 2;
		}
	}


	/// <summary>
	/// Start and end hooks for dragging the power areas. While a flag is set, Update_EditPower
	/// resizes that area from the mouse every frame.
	/// </summary>
	public void Start_PowerEdit_L() {
		_bIsEditPower_L = true;
	}

	public void Start_PowerEdit_R() {
		_bIsEditPower_R = true;
	}


	public void End_PowerEdit_L() {
		_bIsEditPower_L = false;
	}

	public void End_PowerEdit_R() {
		_bIsEditPower_R = false;
	}


	/// <summary>
	/// On-screen button handlers only set the _Click flags. The Update_Key_* helpers merge them
	/// with the keyboard into _bIsW and the others on the next frame.
	/// </summary>
	public void PressKey_W() {
		_bIsW_Click = true;
	}

	public void ReleaseKey_W() {
		_bIsW_Click = false;
	}

	public void PressKey_S() {
		_bIsS_Click = true;
	}

	public void ReleaseKey_S() {
		_bIsS_Click = false;
	}

	public void PressKey_A() {
		_bIsA_Click = true;
	}

	public void ReleaseKey_A() {
		_bIsA_Click = false;
	}

	public void PressKey_D() {
		_bIsD_Click = true;
	}

	public void ReleaseKey_D() {
		_bIsD_Click = false;
	}



	public void PressKey_Up() {
		_bIsUp_Click = true;
	}

	public void ReleaseKey_Up() {
		_bIsUp_Click = false;
	}

	public void PressKey_Down() {
		_bIsDown_Click = true;
	}

	public void ReleaseKey_Down() {
		_bIsDown_Click = false;
	}

	public void PressKey_Left() {
		_bIsLeft_Click = true;
	}

	public void ReleaseKey_Left() {
		_bIsLeft_Click = false;
	}

	public void PressKey_Right() {
		_bIsRight_Click = true;
	}

	public void ReleaseKey_Right() {
		_bIsRight_Click = false;
	}



	/// <summary>
	/// Swaps between the overview camera (NORMAL, label A) and the drone camera (DRONE, label B).
	/// The camera sent to _renSubView is swapped, then the scene 3 camera set and the audio
	/// listener are updated.
	/// </summary>
	public void Change_View() {
		if (_eViewMode == EViewMode.NORMAL) {
			_eViewMode = EViewMode.DRONE;
			_lblViewModeText.text = "B";

			// In drone view the main camera feeds the sub-view texture, and the drone camera
			// renders to the screen.
			_camMainCam1.targetTexture = _renSubView;
			_camDroneCam1.targetTexture = null;

			_goGrpCamUI.SetActive(false);


			// Scene 3 shows the four drone cameras as screen quadrants, so all main cameras are
			// turned off, and drone camera 1 gets the top-left quarter.
			if (_nBG == 3) {
				_camMainCam1.enabled = false;

				_camMainCam2.enabled = false;
				_camMainCam3.enabled = false;
				_camMainCam4.enabled = false;

				_camDroneCam1.rect = new Rect(0, 0.5f, 0.5f, 0.5f);
				_camDroneCam1.enabled = true;
				_camDroneCam2.enabled = true;
				_camDroneCam3.enabled = true;
				_camDroneCam4.enabled = true;
			}
			else {
				_camMainCam1.enabled = true;
				_camDroneCam1.enabled = true;
			}
				
			// Keeps exactly one audio listener active for the new view and scene.
			Change_Listener();


			// If game 3 has ended, the ink overlay is shown again in drone view; leaving drone
			// view always hides it.
			if (_bIsGame3Over == true) {
				_goViewB_Ink.SetActive(true);
			}
		}
		else if (_eViewMode == EViewMode.DRONE) {
			_eViewMode = EViewMode.NORMAL;
			_lblViewModeText.text = "A";

			_camMainCam1.targetTexture = null;
			_camDroneCam1.targetTexture = _renSubView;

			_goGrpCamUI.SetActive(true);


			// Back in scene 3 overview, the four main cameras take the quadrants and every drone
			// camera is turned off.
			if (_nBG == 3) {
				_camMainCam1.enabled = true;

				_camMainCam2.enabled = true;
				_camMainCam3.enabled = true;
				_camMainCam4.enabled = true;

				_camDroneCam1.enabled = false;
				_camDroneCam2.enabled = false;
				_camDroneCam3.enabled = false;
				_camDroneCam4.enabled = false;
			}
			else {
				// Outside scene 3 both cameras get the full rect again, since scene 3 may have
				// left quarter-size rects on them.
				_camMainCam1.rect = new Rect(0, 0, 1, 1);
				_camDroneCam1.rect = new Rect(0, 0, 1, 1);
				_camMainCam1.enabled = true;
				_camDroneCam1.enabled = true;
			}
				
			Change_Listener();


			_goViewB_Ink.SetActive(false);
		}
	}

	/// <summary>
	/// Flips between the "Normal" and "Absolute" control labels. Update_UI reads _bIsRC for the
	/// indicator rotation.
	/// </summary>
	public void Change_RCMode() {
		_bIsRC = !_bIsRC;

		if (_bIsRC == true) {
			_lblRCAbsoluteText.text = "Normal";
			_sprCN_RCAbsolute.spriteName = "CN_Normal";
		}
		else {
			_lblRCAbsoluteText.text = "Absolute";
			_sprCN_RCAbsolute.spriteName = "CN_Absolut";
		}
	}

	/// <summary>
	/// Cycles A to B to C to D and back to A. Each step rebuilds the key legend through one
	/// Change_ControlMode_* method.
	/// </summary>
	public void Change_ControlMode() {
		if (_eControlMode == EMode.A) {
			Change_ControlMode_B();
		}
		else if (_eControlMode == EMode.B) {
			Change_ControlMode_C();
		}
		else if (_eControlMode == EMode.C) {
			Change_ControlMode_D();
		}
		else if (_eControlMode == EMode.D) {
			Change_ControlMode_A();
		}
	}


	/// <summary>
	/// Mode 1 legend: left keys move forward, back and turn; right keys move up, down and sideways.
	/// </summary>
	private void Change_ControlMode_A() {
		_eControlMode = EMode.A;
		_lblControlModeText.text = "1";

		Clear_ControlModeUI();


		_sprModeL_F.enabled = true;
		_lblKeyName_LU.text = "Forward";
		_sprCN_KeyName_LU.spriteName = "CN_Forward";

		_sprModeL_B.enabled = true;
		_lblKeyName_LD.text = "Backward";
		_sprCN_KeyName_LD.spriteName = "CN_Backward";

		_sprModeL_LT.enabled = true;
		_lblKeyName_LL.text = "Left\nTurn";
		_sprCN_KeyName_LL.spriteName = "CN_Left Turn";

		_sprModeL_RT.enabled = true;
		_lblKeyName_LR.text = "Right\nTurn";
		_sprCN_KeyName_LR.spriteName = "CN_Right Turn";

		_sprModeR_U.enabled = true;
		_lblKeyName_RU.text = "Up";
		_sprCN_KeyName_RU.spriteName = "CN_Up";

		_sprModeR_D.enabled = true;
		_lblKeyName_RD.text = "Down";
		_sprCN_KeyName_RD.spriteName = "CN_Down";

		_sprModeR_L.enabled = true;
		_lblKeyName_RL.text = "Left";
		_sprCN_KeyName_RL.spriteName = "CN_Left";

		_sprModeR_R.enabled = true;
		_lblKeyName_RR.text = "Right";
		_sprCN_KeyName_RR.spriteName = "CN_right";
	}

	/// <summary>
	/// Mode 2 legend: left keys go up, down and turn; right keys go forward, back and sideways.
	/// </summary>
	private void Change_ControlMode_B() {
		_eControlMode = EMode.B;
		_lblControlModeText.text = "2";

		Clear_ControlModeUI();


		_sprModeL_U.enabled = true;
		_lblKeyName_LU.text = "Up";
		_sprCN_KeyName_LU.spriteName = "CN_Up";

		_sprModeL_D.enabled = true;
		_lblKeyName_LD.text = "Down";
		_sprCN_KeyName_LD.spriteName = "CN_Down";

		_sprModeL_LT.enabled = true;
		_lblKeyName_LL.text = "Left\nTurn";
		_sprCN_KeyName_LL.spriteName = "CN_Left Turn";

		_sprModeL_RT.enabled = true;
		_lblKeyName_LR.text = "Right\nTurn";
		_sprCN_KeyName_LR.spriteName = "CN_Right Turn";

		_sprModeR_F.enabled = true;
		_lblKeyName_RU.text = "Forward";
		_sprCN_KeyName_RU.spriteName = "CN_Forward";

		_sprModeR_B.enabled = true;
		_lblKeyName_RD.text = "Backward";
		_sprCN_KeyName_RD.spriteName = "CN_Backward";

		_sprModeR_L.enabled = true;
		_lblKeyName_RL.text = "Left";
		_sprCN_KeyName_RL.spriteName = "CN_Left";

		_sprModeR_R.enabled = true;
		_lblKeyName_RR.text = "Right";
		_sprCN_KeyName_RR.spriteName = "CN_right";
	}

	/// <summary>
	/// Mode 3 legend: left keys go forward, back and sideways; right keys go up, down and turn.
	/// </summary>
	private void Change_ControlMode_C() {
		_eControlMode = EMode.C;
		_lblControlModeText.text = "3";

		Clear_ControlModeUI();


		_sprModeL_F.enabled = true;
		_lblKeyName_LU.text = "Forward";
		_sprCN_KeyName_LU.spriteName = "CN_Forward";

		_sprModeL_B.enabled = true;
		_lblKeyName_LD.text = "Backward";
		_sprCN_KeyName_LD.spriteName = "CN_Backward";

		_sprModeL_L.enabled = true;
		_lblKeyName_LL.text = "Left";
		_sprCN_KeyName_LL.spriteName = "CN_Left";

		_sprModeL_R.enabled = true;
		_lblKeyName_LR.text = "Right";
		_sprCN_KeyName_LR.spriteName = "CN_right";

		_sprModeR_U.enabled = true;
		_lblKeyName_RU.text = "Up";
		_sprCN_KeyName_RU.spriteName = "CN_Up";

		_sprModeR_D.enabled = true;
		_lblKeyName_RD.text = "Down";
		_sprCN_KeyName_RD.spriteName = "CN_Down";

		_sprModeR_LT.enabled = true;
		_lblKeyName_RL.text = "Left\nTurn";
		_sprCN_KeyName_RL.spriteName = "CN_Left Turn";

		_sprModeR_RT.enabled = true;
		_lblKeyName_RR.text = "Right\nTurn";
		_sprCN_KeyName_RR.spriteName = "CN_Right Turn";
	}

	/// <summary>
	/// Mode 4 legend: left keys go up, down and sideways; right keys go forward, back and turn.
	/// </summary>
	private void Change_ControlMode_D() {
		_eControlMode = EMode.D;
		_lblControlModeText.text = "4";

		Clear_ControlModeUI();


		_sprModeL_U.enabled = true;
		_lblKeyName_LU.text = "Up";
		_sprCN_KeyName_LU.spriteName = "CN_Up";

		_sprModeL_D.enabled = true;
		_lblKeyName_LD.text = "Down";
		_sprCN_KeyName_LD.spriteName = "CN_Down";

		_sprModeL_L.enabled = true;
		_lblKeyName_LL.text = "Left";
		_sprCN_KeyName_LL.spriteName = "CN_Left";

		_sprModeL_R.enabled = true;
		_lblKeyName_LR.text = "Right";
		_sprCN_KeyName_LR.spriteName = "CN_right";

		_sprModeR_F.enabled = true;
		_lblKeyName_RU.text = "Forward";
		_sprCN_KeyName_RU.spriteName = "CN_Forward";

		_sprModeR_B.enabled = true;
		_lblKeyName_RD.text = "Backward";
		_sprCN_KeyName_RD.spriteName = "CN_Backward";

		_sprModeR_LT.enabled = true;
		_lblKeyName_RL.text = "Left\nTurn";
		_sprCN_KeyName_RL.spriteName = "CN_Left Turn";

		_sprModeR_RT.enabled = true;
		_lblKeyName_RR.text = "Right\nTurn";
		_sprCN_KeyName_RR.spriteName = "CN_Right Turn";
	}

	/// <summary>
	/// Turns off all sixteen direction sprites, so that after a mode change only the ones that mode
	/// enables are visible.
	/// </summary>
	private void Clear_ControlModeUI() {
		_sprModeL_U.enabled = false;
		_sprModeL_D.enabled = false;
		_sprModeL_L.enabled = false;
		_sprModeL_R.enabled = false;
		_sprModeL_F.enabled = false;
		_sprModeL_B.enabled = false;
		_sprModeL_LT.enabled = false;
		_sprModeL_RT.enabled = false;

		_sprModeR_U.enabled = false;
		_sprModeR_D.enabled = false;
		_sprModeR_L.enabled = false;
		_sprModeR_R.enabled = false;
		_sprModeR_F.enabled = false;
		_sprModeR_B.enabled = false;
		_sprModeR_LT.enabled = false;
		_sprModeR_RT.enabled = false;
	}


	/// <summary>
	/// Order matters: key flags are updated before the stick ramps that read them, and the stick
	/// values are final before Update_UI and the game helpers run.
	/// </summary>
	void Update() {
		Update_DirectionArrow();


		Update_Delay_Minus();
		Update_Delay_Plus();

		Update_OffsetX_Minus();
		Update_OffsetX_Plus();

		Update_OffsetY_Minus();
		Update_OffsetY_Plus();

		Update_OffsetRoll_Minus();
		Update_OffsetRoll_Plus();

		Update_OffsetZ_Minus();
		Update_OffsetZ_Plus();

		Update_Force_Minus();
		Update_Force_Plus();

		Update_Drag_Minus();
		Update_Drag_Plus();

		Update_Key_T();
		Update_Key_G();

		// While Ctrl is held, W/A/S/D and the arrows resize the power areas in Update_EditPowerKey
		// instead of steering, so the held-key flags keep their last values.
		if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
		}
		else {
			Update_Key_W();
			Update_Key_S();
			Update_Key_A();
			Update_Key_D();

			Update_Key_Up();
			Update_Key_Down();
			Update_Key_Left();
			Update_Key_Right();
		}

		// Keyboard-driven stick ramps; both return at once when a board is connected.
		Update_Coltrol_L();
		Update_Coltrol_R();

		Update_Key_Shift();
		Update_Key_Space();
		// Board-driven joystick display; both return at once when no board is connected.
		Update_JoyColtrol_UI_L();
		Update_JoyColtrol_UI_R();

		Update_EditPower();
		Update_EditPowerKey();
		Update_EditDeadZoneKey();

		Update_UI();
		Update_TargetControl();


		Update_Wind();


		Update_ChangeBG();


		Update_GameMainTime();

		UpdateShot();
		Update_SpawnBlackBall();


		Update_YellowBall();
	}



	/// <summary>
	/// The same pattern is used for each setting key: a key-down event changes the value once per
	/// press, and the held state lights the matching button sprite. Minus and keypad minus lower
	/// the delay.
	/// </summary>
	private void Update_Delay_Minus() {
		if (Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus)) {
			Delay_Minus();
		}

		if (Input.GetKey(KeyCode.Minus) || Input.GetKey(KeyCode.KeypadMinus)) {
			_sprDelayBtn_M.enabled = true;
		}
		else {
			_sprDelayBtn_M.enabled = false;
		}
	}

	/// <summary>
	/// Equals (the unshifted plus key) and keypad plus raise the delay.
	/// </summary>
	private void Update_Delay_Plus() {
		if (Input.GetKeyDown(KeyCode.Equals) || Input.GetKeyDown(KeyCode.KeypadPlus)) {
			Delay_Plus();
		}

		if (Input.GetKey(KeyCode.Equals) || Input.GetKey(KeyCode.KeypadPlus)) {
			_sprDelayBtn_P.enabled = true;
		}
		else {
			_sprDelayBtn_P.enabled = false;
		}
	}

	/// <summary>
	/// Keys 7 and 8 lower and raise force.
	/// </summary>
	private void Update_Force_Minus() {
		if (Input.GetKeyDown(KeyCode.Alpha7)) {
			Force_Minus();
		}

		if (Input.GetKey(KeyCode.Alpha7)) {
			_sprForceBtn_7.enabled = true;
		}
		else {
			_sprForceBtn_7.enabled = false;
		}
	}

	private void Update_Force_Plus() {
		if (Input.GetKeyDown(KeyCode.Alpha8)) {
			Force_Plus();
		}

		if (Input.GetKey(KeyCode.Alpha8)) {
			_sprForceBtn_8.enabled = true;
		}
		else {
			_sprForceBtn_8.enabled = false;
		}
	}

	/// <summary>
	/// Keys 9 and 0 lower and raise drag. Each press also rewrites the drag on all four drones.
	/// </summary>
	private void Update_Drag_Minus() {
		if (Input.GetKeyDown(KeyCode.Alpha9)) {
			Drag_Minus();
		}

		if (Input.GetKey(KeyCode.Alpha9)) {
			_sprDragBtn_9.enabled = true;
		}
		else {
			_sprDragBtn_9.enabled = false;
		}
	}

	private void Update_Drag_Plus() {
		if (Input.GetKeyDown(KeyCode.Alpha0)) {
			Drag_Plus();
		}

		if (Input.GetKey(KeyCode.Alpha0)) {
			_sprDragBtn_0.enabled = true;
		}
		else {
			_sprDragBtn_0.enabled = false;
		}
	}

	/// <summary>
	/// Trim keys: J/L for X, I/K for Y, U/O for roll, and P/; for Z.
	/// </summary>
	private void Update_OffsetX_Minus() {
		if (Input.GetKeyDown(KeyCode.J)) {
			OffsetX_Minus();
		}

		if (Input.GetKey(KeyCode.J)) {
			_sprOffsetBtn_XM.enabled = true;
		}
		else {
			_sprOffsetBtn_XM.enabled = false;
		}
	}

	private void Update_OffsetX_Plus() {
		if (Input.GetKeyDown(KeyCode.L)) {
			OffsetX_Plus();
		}

		if (Input.GetKey(KeyCode.L)) {
			_sprOffsetBtn_XP.enabled = true;
		}
		else {
			_sprOffsetBtn_XP.enabled = false;
		}
	}

	private void Update_OffsetY_Minus() {
		if (Input.GetKeyDown(KeyCode.I)) {
			OffsetY_Minus();
		}

		if (Input.GetKey(KeyCode.I)) {
			_sprOffsetBtn_YM.enabled = true;
		}
		else {
			_sprOffsetBtn_YM.enabled = false;
		}
	}

	private void Update_OffsetY_Plus() {
		if (Input.GetKeyDown(KeyCode.K)) {
			OffsetY_Plus();
		}

		if (Input.GetKey(KeyCode.K)) {
			_sprOffsetBtn_YP.enabled = true;
		}
		else {
			_sprOffsetBtn_YP.enabled = false;
		}
	}

	private void Update_OffsetRoll_Minus() {
		if (Input.GetKeyDown(KeyCode.U)) {
			OffsetRoll_Minus();
		}

		if (Input.GetKey(KeyCode.U)) {
			_sprOffsetBtn_RollM.enabled = true;
		}
		else {
			_sprOffsetBtn_RollM.enabled = false;
		}
	}

	private void Update_OffsetRoll_Plus() {
		if (Input.GetKeyDown(KeyCode.O)) {
			OffsetRoll_Plus();
		}

		if (Input.GetKey(KeyCode.O)) {
			_sprOffsetBtn_RollP.enabled = true;
		}
		else {
			_sprOffsetBtn_RollP.enabled = false;
		}
	}

	private void Update_OffsetZ_Minus() {
		if (Input.GetKeyDown(KeyCode.P)) {
			OffsetZ_Minus();
		}

		if (Input.GetKey(KeyCode.P)) {
			_sprOffsetBtn_ZM.enabled = true;
		}
		else {
			_sprOffsetBtn_ZM.enabled = false;
		}
	}

	private void Update_OffsetZ_Plus() {
		if (Input.GetKeyDown(KeyCode.Semicolon)) {
			OffsetZ_Plus();
		}

		if (Input.GetKey(KeyCode.Semicolon)) {
			_sprOffsetBtn_ZP.enabled = true;
		}
		else {
			_sprOffsetBtn_ZP.enabled = false;
		}
	}




	/// <summary>
	/// The keyboard key or the on-screen button sets _bIsW. The sprite lights only for the physical
	/// key, since the on-screen button shows its own pressed state.
	/// </summary>
	private void Update_Key_W() {
		if (Input.GetKey(KeyCode.W)) {
			_bIsW = true;
			_sprLeftBtn_W.enabled = true;
		}
		else {
			if (_bIsW_Click == false) {
				_bIsW = false;
			}
			else {
				_bIsW = true;
			}

			_sprLeftBtn_W.enabled = false;
		}
	}

	private void Update_Key_S() {
		if (Input.GetKey(KeyCode.S)) {
			_bIsS = true;
			_sprLeftBtn_S.enabled = true;
		}
		else {
			if (_bIsS_Click == false) {
				_bIsS = false;
			}
			else {
				_bIsS = true;
			}

			_sprLeftBtn_S.enabled = false;
		}
	}

	private void Update_Key_A() {
		if (Input.GetKey(KeyCode.A)) {
			_bIsA = true;
			_sprLeftBtn_A.enabled = true;
		}
		else {
			if (_bIsA_Click == false) {
				_bIsA = false;
			}
			else {
				_bIsA = true;
			}

			_sprLeftBtn_A.enabled = false;
		}
	}

	private void Update_Key_D() {
		if (Input.GetKey(KeyCode.D)) {
			_bIsD = true;
			_sprLeftBtn_D.enabled = true;
		}
		else {
			if (_bIsD_Click == false) {
				_bIsD = false;
			}
			else {
				_bIsD = true;
			}

			_sprLeftBtn_D.enabled = false;
		}
	}

	/// <summary>
	/// T toggles shaky trim offsets on a key-down event.
	/// </summary>
	private void Update_Key_T() {
		if (Input.GetKeyDown(KeyCode.T)) {
			Shaky_OnOff();
		}

		if (Input.GetKey(KeyCode.T)) {
			_sprFunction_T.enabled = true;
		}
		else {
			_sprFunction_T.enabled = false;
		}
	}

	/// <summary>
	/// G toggles wind on a key-down event.
	/// </summary>
	private void Update_Key_G() {
		if (Input.GetKeyDown(KeyCode.G)) {
			Wind_OnOff();
		}

		if (Input.GetKey(KeyCode.G)) {
			_sprFunction_G.enabled = true;
		}
		else {
			_sprFunction_G.enabled = false;
		}
	}


	/// <summary>
	/// Arrow keys feed the right stick in the same way as W/A/S/D feed the left.
	/// </summary>
	private void Update_Key_Up() {
		if (Input.GetKey(KeyCode.UpArrow)) {
			_bIsUp = true;
			_sprRightBtn_Up.enabled = true;
		}
		else {
			if (_bIsUp_Click == false) {
				_bIsUp = false;
			}
			else {
				_bIsUp = true;
			}

			_sprRightBtn_Up.enabled = false;
		}
	}

	private void Update_Key_Down() {
		if (Input.GetKey(KeyCode.DownArrow)) {
			_bIsDown = true;
			_sprRightBtn_Down.enabled = true;
		}
		else {
			if (_bIsDown_Click == false) {
				_bIsDown = false;
			}
			else {
				_bIsDown = true;
			}

			_sprRightBtn_Down.enabled = false;
		}
	}

	private void Update_Key_Left() {
		if (Input.GetKey(KeyCode.LeftArrow)) {
			_bIsLeft = true;
			_sprRightBtn_Left.enabled = true;
		}
		else {
			if (_bIsLeft_Click == false) {
				_bIsLeft = false;
			}
			else {
				_bIsLeft = true;
			}

			_sprRightBtn_Left.enabled = false;
		}
	}

	private void Update_Key_Right() {
		if (Input.GetKey(KeyCode.RightArrow)) {
			_bIsRight = true;
			_sprRightBtn_Right.enabled = true;
		}
		else {
			if (_bIsRight_Click == false) {
				_bIsRight = false;
			}
			else {
				_bIsRight = true;
			}

			_sprRightBtn_Right.enabled = false;
		}
	}



	/// <summary>
	/// Turns the A/D and W/S held flags into drone 1's left stick X and Y values. Each value ramps
	/// toward the pressed side, decays back to zero when neither or both keys are held, is clamped
	/// to the limits, and is then shown on the UI.
	/// </summary>
	private void Update_Coltrol_L() {
		if (_SimulationConnect_1._bIsConnectingBoard == true) {
			return;
		}


		// Only one side pressed drives the axis. Holding both opposite keys is treated like
		// holding none.
		if (_bIsA == true && _bIsD == false) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_L_X = -_nLim_L_X;
			}
			else {
				// Example: _nDelay 8 at 60 frames per second moves the value 300 * 1/60 = 5 units
				// per frame, so going from 0 to a limit of 50 takes about ten frames.
				_Each_SimDrone1._fControl_L_X = _Each_SimDrone1._fControl_L_X - Time.deltaTime * (11 - _nDelay) * 100f;
			}
		}
		else if (_bIsA == false && _bIsD == true) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_L_X = _nLim_L_X;
			}
			else {
				_Each_SimDrone1._fControl_L_X = _Each_SimDrone1._fControl_L_X + Time.deltaTime * (11 - _nDelay) * 100f;
			}
		}
		else if (_bIsA == _bIsD && _Each_SimDrone1._fControl_L_X != 0f) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_L_X = 0f;
			}
			else {
				// Decay works on the magnitude so that positive and negative values shrink toward
				// zero at the same rate; the sign is restored afterwards.
				float t_f = Mathf.Abs(_Each_SimDrone1._fControl_L_X);

				if (t_f > 0f) {
					t_f = t_f - Time.deltaTime * (11f - _nDelay) * 100f;
				}

				// If one frame's step would overshoot past zero, the value snaps to exactly zero
				// instead of flipping sign.
				if (t_f < 0f) {
					_Each_SimDrone1._fControl_L_X = 0f;
				}
				else {
					if (_Each_SimDrone1._fControl_L_X > 0f) {
						_Each_SimDrone1._fControl_L_X = t_f;
					}
					else {
						_Each_SimDrone1._fControl_L_X = -t_f;
					}
				}
			}
		}


		// The Y axis repeats the X logic with W as positive and S as negative.
		if (_bIsW == true && _bIsS == false) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_L_Y = _nLim_L_Y;
			}
			else {
				_Each_SimDrone1._fControl_L_Y = _Each_SimDrone1._fControl_L_Y + Time.deltaTime * (11 - _nDelay) * 100f;
			}
		}
		else if (_bIsW == false && _bIsS == true) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_L_Y = -_nLim_L_Y;
			}
			else {
				_Each_SimDrone1._fControl_L_Y = _Each_SimDrone1._fControl_L_Y - Time.deltaTime * (11 - _nDelay) * 100f;
			}
		}
		else if (_bIsW == _bIsS && _Each_SimDrone1._fControl_L_Y != 0f) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_L_Y = 0f;
			}
			else {
				float t_f = Mathf.Abs(_Each_SimDrone1._fControl_L_Y);

				if (t_f > 0f) {
					t_f = t_f - Time.deltaTime * (11 - _nDelay) * 100f;
				}

				if (t_f < 0) {
					_Each_SimDrone1._fControl_L_Y = 0f;
				}
				else {
					if (_Each_SimDrone1._fControl_L_Y > 0f) {
						_Each_SimDrone1._fControl_L_Y = t_f;
					}
					else {
						_Each_SimDrone1._fControl_L_Y = -t_f;
					}
				}
			}
		}


		// Ramping adds a step without checking the limit, so this clamp keeps the final value
		// within plus or minus _nLim_L_X and _nLim_L_Y.
		if (_Each_SimDrone1._fControl_L_X > _nLim_L_X) {
			_Each_SimDrone1._fControl_L_X = _nLim_L_X;
		}
		else if (_Each_SimDrone1._fControl_L_X < -_nLim_L_X) {
			_Each_SimDrone1._fControl_L_X = -_nLim_L_X;
		}

		if (_Each_SimDrone1._fControl_L_Y > _nLim_L_Y) {
			_Each_SimDrone1._fControl_L_Y = _nLim_L_Y;
		}
		else if (_Each_SimDrone1._fControl_L_Y < -_nLim_L_Y) {
			_Each_SimDrone1._fControl_L_Y = -_nLim_L_Y;
		}

		// The value dot is placed at the raw stick coordinates inside the key box. The z of -30
		// keeps it in front of the box.
		_trValuePoint_L.localPosition = new Vector3(_Each_SimDrone1._fControl_L_X, _Each_SimDrone1._fControl_L_Y, -30f);

		// Labels show twice the internal value; for example, a limit of 50 is displayed as 100.
		_lblValueLX.text = Mathf.Round(_Each_SimDrone1._fControl_L_X * 2f).ToString();
		_lblValueLY.text = Mathf.Round(_Each_SimDrone1._fControl_L_Y * 2f).ToString();
	}

	/// <summary>
	/// Right stick version of Update_Coltrol_L: Left/Right arrows drive X and Up/Down arrows drive
	/// Y, with the same ramp, decay and clamp.
	/// </summary>
	private void Update_Coltrol_R() {
		if (_SimulationConnect_1._bIsConnectingBoard == true) {
			return;
		}


		if (_bIsLeft == true && _bIsRight == false) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_R_X = -_nLim_R_X;
			}
			else {
				_Each_SimDrone1._fControl_R_X = _Each_SimDrone1._fControl_R_X - Time.deltaTime * (11 - _nDelay) * 100f;
			}
		}
		else if (_bIsLeft == false && _bIsRight == true) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_R_X = _nLim_R_X;
			}
			else {
				_Each_SimDrone1._fControl_R_X = _Each_SimDrone1._fControl_R_X + Time.deltaTime * (11 - _nDelay) * 100f;
			}
		}
		else if (_bIsLeft == _bIsRight && _Each_SimDrone1._fControl_R_X != 0f) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_R_X = 0f;
			}
			else {
				float t_f = Mathf.Abs(_Each_SimDrone1._fControl_R_X);

				if (t_f > 0f) {
					t_f = t_f - Time.deltaTime * (11f - _nDelay) * 100f;
				}

				if (t_f < 0f) {
					_Each_SimDrone1._fControl_R_X = 0f;
				}
				else {
					if (_Each_SimDrone1._fControl_R_X > 0f) {
						_Each_SimDrone1._fControl_R_X = t_f;
					}
					else {
						_Each_SimDrone1._fControl_R_X = -t_f;
					}
				}
			}
		}

		if (_bIsUp == true && _bIsDown == false) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_R_Y = _nLim_R_Y;
			}
			else {
				_Each_SimDrone1._fControl_R_Y = _Each_SimDrone1._fControl_R_Y + Time.deltaTime * (11 - _nDelay) * 100f;
			}
		}
		else if (_bIsUp == false && _bIsDown == true) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_R_Y = -_nLim_R_Y;
			}
			else {
				_Each_SimDrone1._fControl_R_Y = _Each_SimDrone1._fControl_R_Y - Time.deltaTime * (11 - _nDelay) * 100f;
			}
		}
		else if (_bIsUp == _bIsDown && _Each_SimDrone1._fControl_R_Y != 0f) {
			if (_nDelay == 0) {
				_Each_SimDrone1._fControl_R_Y = 0f;
			}
			else {
				float t_f = Mathf.Abs(_Each_SimDrone1._fControl_R_Y);

				if (t_f > 0f) {
					t_f = t_f - Time.deltaTime * (11 - _nDelay) * 100f;
				}

				if (t_f < 0) {
					_Each_SimDrone1._fControl_R_Y = 0f;
				}
				else {
					if (_Each_SimDrone1._fControl_R_Y > 0f) {
						_Each_SimDrone1._fControl_R_Y = t_f;
					}
					else {
						_Each_SimDrone1._fControl_R_Y = -t_f;
					}
				}
			}
		}


		if (_Each_SimDrone1._fControl_R_X > _nLim_R_X) {
			_Each_SimDrone1._fControl_R_X = _nLim_R_X;
		}
		else if (_Each_SimDrone1._fControl_R_X < -_nLim_R_X) {
			_Each_SimDrone1._fControl_R_X = -_nLim_R_X;
		}


		if (_Each_SimDrone1._fControl_R_Y > _nLim_R_Y) {
			_Each_SimDrone1._fControl_R_Y = _nLim_R_Y;
		}
		else if (_Each_SimDrone1._fControl_R_Y < -_nLim_R_Y) {
			_Each_SimDrone1._fControl_R_Y = -_nLim_R_Y;
		}


		_trValuePoint_R.localPosition = new Vector3(_Each_SimDrone1._fControl_R_X, _Each_SimDrone1._fControl_R_Y, -30f);

		_lblValueRX.text = Mathf.Round(_Each_SimDrone1._fControl_R_X * 2f).ToString();
		_lblValueRY.text = Mathf.Round(_Each_SimDrone1._fControl_R_Y * 2f).ToString();
	}


	/// <summary>
	/// Shift starts takeoff on a key-down event. While the key is up, a takeoff still in TAKEOFF_S
	/// is cancelled unless the left mouse button is down, which lets the on-screen button keep it
	/// going.
	/// </summary>
	private void Update_Key_Shift() {
		if (_SimulationConnect_1._bIsConnectingBoard == true) {
			return;
		}


		if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)) {
			_Each_SimDrone1.Start_Takeoff();
		}

		// Runs every frame, so releasing Shift during TAKEOFF_S cancels the takeoff on the next
		// frame.
		if (Input.GetKey(KeyCode.LeftShift) == false && Input.GetKey(KeyCode.RightShift) == false) {
			if (_Each_SimDrone1._eDroneState == EDroneState.TAKEOFF_S && Input.GetMouseButton(0) == false) {
				_Each_SimDrone1.Cancel_TakeOff();
			}
		}

		if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
			_sprShiftBtn.enabled = true;
		}
		else {
			_sprShiftBtn.enabled = false;
		}
	}

	/// <summary>
	/// Space handles landing in the same way as Shift handles takeoff: start on key-down, and
	/// cancel during LANDING_S once both the key and the left mouse button are up.
	/// </summary>
	private void Update_Key_Space() {
		if (_SimulationConnect_1._bIsConnectingBoard == true) {
			return;
		}


		if (Input.GetKeyDown(KeyCode.Space)) {
			_Each_SimDrone1.Start_Landing();
		}

		if (Input.GetKey(KeyCode.Space) == false) {
			if (_Each_SimDrone1._eDroneState == EDroneState.LANDING_S && Input.GetMouseButton(0) == false) {
				_Each_SimDrone1.Cancel_Landing();
			}
		}

		if (Input.GetKey(KeyCode.Space)) {
			_sprSpaceBtn.enabled = true;
		}
		else {
			_sprSpaceBtn.enabled = false;
		}
	}



	/// <summary>
	/// Public hooks for on-screen buttons that forward to drone 1 and skip the keyboard checks.
	/// </summary>
	public void Start_Takeoff() {
		_Each_SimDrone1.Start_Takeoff();
	}

	public void Cancel_TakeOff() {
		_Each_SimDrone1.Cancel_TakeOff();
	}

	public void Start_Landing() {
		_Each_SimDrone1.Start_Landing();
	}

	public void Cancel_Landing() {
		_Each_SimDrone1.Cancel_Landing();
	}




	/// <summary>
	/// With a board connected, the board code fills drone 1's joystick and control fields. This
	/// only moves the bars and the value dot to match them, floored to whole units.
	/// </summary>
	private void Update_JoyColtrol_UI_L() {
		if (_SimulationConnect_1._bIsConnectingBoard == false) {
			return;
		}


		// The X bar slides horizontally at y 50 and the Y bar vertically at x -50, framing the
		// stick box.
		_trJoyBarXL.localPosition = new Vector3(Mathf.Floor(_Each_SimDrone1._fJoyXL), 50f, 0f);
		_trJoyBarYL.localPosition = new Vector3(-50f, Mathf.Floor(_Each_SimDrone1._fJoyYL), 0f);
		_trValuePoint_L.localPosition = new Vector3(_Each_SimDrone1._fControl_L_X, _Each_SimDrone1._fControl_L_Y, -30f);

		_lblValueLX.text = Mathf.Round(_Each_SimDrone1._fControl_L_X * 2f).ToString();
		_lblValueLY.text = Mathf.Round(_Each_SimDrone1._fControl_L_Y * 2f).ToString();
	}

	private void Update_JoyColtrol_UI_R() {
		if (_SimulationConnect_1._bIsConnectingBoard == false) {
			return;
		}


		_trJoyBarXR.localPosition = new Vector3(Mathf.Floor(_Each_SimDrone1._fJoyXR), 50f, 0f);
		_trJoyBarYR.localPosition = new Vector3(-50f, Mathf.Floor(_Each_SimDrone1._fJoyYR), 0f);
		_trValuePoint_R.localPosition = new Vector3(_Each_SimDrone1._fControl_R_X, _Each_SimDrone1._fControl_R_Y, -30f);

		_lblValueRX.text = Mathf.Round(_Each_SimDrone1._fControl_R_X * 2f).ToString();
		_lblValueRY.text = Mathf.Round(_Each_SimDrone1._fControl_R_Y * 2f).ToString();
	}



	/// <summary>
	/// While a power area is being dragged, its half-size follows the mouse distance from the key
	/// box, clamped to 10..50. The sprite is then sized to twice that value.
	/// </summary>
	public void Update_EditPower() {
		if (_bIsEditPower_L == true) {
			// Example: with the box at x 272 and the mouse at x 300, the limit is 28 and the area
			// width is 56.
			_nLim_L_X = (int)Mathf.Abs(_trKeyLeftBox.localPosition.x - Input.mousePosition.x);

			if (_nLim_L_X < 10) {
				_nLim_L_X = 10;
			}
			else if (_nLim_L_X > 50) {
				_nLim_L_X = 50;
			}

			_UISprPowerArea_L.width = _nLim_L_X * 2;

			// The vertical distance adds 600 to the box y before subtracting the mouse y.
			_nLim_L_Y = (int)Mathf.Abs(600 + _trKeyLeftBox.localPosition.y - Input.mousePosition.y);

			if (_nLim_L_Y < 10) {
				_nLim_L_Y = 10;
			}
			else if (_nLim_L_Y > 50) {
				_nLim_L_Y = 50;
			}

			_UISprPowerArea_L.height = _nLim_L_Y * 2;
		}
		else if (_bIsEditPower_R == true) {
			_nLim_R_X = (int)Mathf.Abs(_trKeyRightBox.localPosition.x - Input.mousePosition.x);

			if (_nLim_R_X < 10) {
				_nLim_R_X = 10;
			}
			else if (_nLim_R_X > 50) {
				_nLim_R_X = 50;
			}

			_UISprPowerArea_R.width = _nLim_R_X * 2;


			_nLim_R_Y = (int)Mathf.Abs(600 + _trKeyRightBox.localPosition.y - Input.mousePosition.y);

			if (_nLim_R_Y < 10) {
				_nLim_R_Y = 10;
			}
			else if (_nLim_R_Y > 50) {
				_nLim_R_Y = 50;
			}

			_UISprPowerArea_R.height = _nLim_R_Y * 2;
		}
	}

	/// <summary>
	/// Ctrl plus W/A/S/D resizes the left power area, and Ctrl plus the arrows resizes the right
	/// one, in steps of 5 within 10..50.
	/// </summary>
	public void Update_EditPowerKey() {
		if (Input.GetKey(KeyCode.LeftControl) == false && Input.GetKey(KeyCode.RightControl) == false) {
			return;
		}


		// D and W grow the left area and A and S shrink it. Example: from 50, three presses of A
		// give 45, 40 and 35.
		if (Input.GetKeyDown(KeyCode.D)) {
			_nLim_L_X = _nLim_L_X + 5;

			if (_nLim_L_X > 50) {
				_nLim_L_X = 50;
			}

			_UISprPowerArea_L.width = _nLim_L_X * 2;
		}

		if (Input.GetKeyDown(KeyCode.A)) {
			_nLim_L_X = _nLim_L_X - 5;

			if (_nLim_L_X < 10) {
				_nLim_L_X = 10;
			}

			_UISprPowerArea_L.width = _nLim_L_X * 2;
		}

		if (Input.GetKeyDown(KeyCode.W)) {
			_nLim_L_Y = _nLim_L_Y + 5;

			if (_nLim_L_Y > 50) {
				_nLim_L_Y = 50;
			}

			_UISprPowerArea_L.height = _nLim_L_Y * 2;
		}

		if (Input.GetKeyDown(KeyCode.S)) {
			_nLim_L_Y = _nLim_L_Y - 5;

			if (_nLim_L_Y < 10) {
				_nLim_L_Y = 10;
			}

			_UISprPowerArea_L.height = _nLim_L_Y * 2;
		}



		// Arrow keys resize the right area in the same way.
		if (Input.GetKeyDown(KeyCode.RightArrow)) {
			_nLim_R_X = _nLim_R_X + 5;

			if (_nLim_R_X > 50) {
				_nLim_R_X = 50;
			}

			_UISprPowerArea_R.width = _nLim_R_X * 2;
		}

		if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			_nLim_R_X = _nLim_R_X - 5;

			if (_nLim_R_X < 10) {
				_nLim_R_X = 10;
			}

			_UISprPowerArea_R.width = _nLim_R_X * 2;
		}

		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			_nLim_R_Y = _nLim_R_Y + 5;

			if (_nLim_R_Y > 50) {
				_nLim_R_Y = 50;
			}

			_UISprPowerArea_R.height = _nLim_R_Y * 2;
		}

		if (Input.GetKeyDown(KeyCode.DownArrow)) {
			_nLim_R_Y = _nLim_R_Y - 5;

			if (_nLim_R_Y < 10) {
				_nLim_R_Y = 10;
			}

			_UISprPowerArea_R.height = _nLim_R_Y * 2;
		}
	}

	/// <summary>
	/// With a board connected and Ctrl not held, W/A/S/D and the arrows change the left and right
	/// dead zones in steps of 4 within 8..40. Every change redraws the dead zone UI.
	/// </summary>
	public void Update_EditDeadZoneKey() {
		if (_SimulationConnect_1._bIsConnectingBoard == false) {
			return;
		}


		// Ctrl combinations belong to Update_EditPowerKey, so they are ignored here to avoid
		// changing two settings with one press.
		if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
			return;
		}


		// The bound is tested before the step. Starting from 12, D gives 16, 20, and so on up to
		// 40; A goes down to 8.
		if (Input.GetKeyDown(KeyCode.D) && _nDeadZoneXL < 40) {
			_nDeadZoneXL = _nDeadZoneXL + 4;
			DeadZoneUI();
		}

		if (Input.GetKeyDown(KeyCode.A) && _nDeadZoneXL > 8) {
			_nDeadZoneXL = _nDeadZoneXL - 4;
			DeadZoneUI();
		}

		if (Input.GetKeyDown(KeyCode.W) && _nDeadZoneYL < 40) {
			_nDeadZoneYL = _nDeadZoneYL + 4;
			DeadZoneUI();
		}

		if (Input.GetKeyDown(KeyCode.S) && _nDeadZoneYL > 8) {
			_nDeadZoneYL = _nDeadZoneYL - 4;
			DeadZoneUI();
		}



		if (Input.GetKeyDown(KeyCode.RightArrow) && _nDeadZoneXR < 40) {
			_nDeadZoneXR = _nDeadZoneXR + 4;
			DeadZoneUI();
		}

		if (Input.GetKeyDown(KeyCode.LeftArrow) && _nDeadZoneXR > 8) {
			_nDeadZoneXR = _nDeadZoneXR - 4;
			DeadZoneUI();
		}

		if (Input.GetKeyDown(KeyCode.UpArrow) && _nDeadZoneYR < 40) {
			_nDeadZoneYR = _nDeadZoneYR + 4;
			DeadZoneUI();
		}

		if (Input.GetKeyDown(KeyCode.DownArrow) && _nDeadZoneYR > 8) {
			_nDeadZoneYR = _nDeadZoneYR - 4;
			DeadZoneUI();
		}
	}



	/// <summary>
	/// Updates the heading dial, the power vector cone and the three position bars from drone 1's
	/// transform and its _fLR, _fUpDn and _fFwBw power values.
	/// </summary>
	private void Update_UI() {
		// The dial turns opposite to the drone's yaw, so it stays aligned with the drone's heading
		// on screen.
		_trUI_Dir.localEulerAngles = new Vector3(0f, 0f, -_Each_SimDrone1._trDrone.localEulerAngles.y);


		// This tests the power position from the previous frame, before it is refreshed below.
		// When that was zero, the cone is parked 1000 units up so that no arrow is drawn.
		if (_trPower.localPosition == Vector3.zero) {
			_trPowerCone.localPosition = new Vector3(0f, 1000f, 0f);
		}
		else {
			_trPowerCone.localPosition = Vector3.zero;
		}
		_trPower.localPosition = new Vector3(_Each_SimDrone1._fLR, _Each_SimDrone1._fUpDn, _Each_SimDrone1._fFwBw);


		// The power cover follows the drone's yaw either in Normal mode with the overview camera
		// or in Absolute mode with the drone camera, and it is inverted in the Absolute drone
		// case. The other two combinations leave it unrotated.
		if (_bIsRC == true) {
			if (_eViewMode == EViewMode.NORMAL) {
				_trPowerCover.localEulerAngles = new Vector3(0f, _Each_SimDrone1._trDrone.localEulerAngles.y, 0f);
			}
			else {
				_trPowerCover.localEulerAngles = Vector3.zero;
			}
		}
		else {
			if (_eViewMode == EViewMode.NORMAL) {
				_trPowerCover.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
			else {
				_trPowerCover.localEulerAngles = new Vector3(0f, -_Each_SimDrone1._trDrone.localEulerAngles.y, 0f);
			}
		}

		// Aims the cone at the new power position.
		_trPowerCone.LookAt(_trPower);
		// Position bars scale drone coordinates by 0.098. Y and Z are shifted down by 49, so for
		// example a height of 500 puts the bar at -0.
		_trUI_PosX.localPosition = new Vector3(_Each_SimDrone1._trDrone.localPosition.x * 0.098f, 0f, 0f);
		_trUI_PosY.localPosition = new Vector3(0f, _Each_SimDrone1._trDrone.localPosition.y * 0.098f - 49, 0f);
		_trUI_PosZ.localPosition = new Vector3(0f, _Each_SimDrone1._trDrone.localPosition.z * 0.098f - 49, 0f);
	}

	/// <summary>
	/// Shows an arrow in the screen centre, pointing toward drone 1's height line marker, only when
	/// that marker lies outside the screen. In scene 3 the arrow is always hidden.
	/// </summary>
	private void Update_DirectionArrow() {
		if (_nBG == 3) {
			_trDirectionArrow.localPosition = new Vector3(0f, 1000f, 0f);
			return;
		}


		// The marker counts as off screen if either coordinate is below 0 or beyond the screen
		// width or height.
		if (_Each_SimDrone1._trHeightLine.localPosition.x > Screen.width || _Each_SimDrone1._trHeightLine.localPosition.x < 0f || _Each_SimDrone1._trHeightLine.localPosition.y > Screen.height || _Each_SimDrone1._trHeightLine.localPosition.y < 0f) {
			_trDirectionArrow.localPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
		}
		else {
			_trDirectionArrow.localPosition = new Vector3(0f, 1000f, 0f);
		}

		// Vector3.back is used as the up vector so that the arrow rotates within the screen plane.
		_trDirectionArrow.LookAt(_Each_SimDrone1._trHeightLine, Vector3.back);
	}


	/// <summary>
	/// Refreshes the distance label every frame. In MOVE mode the target ball slowly turns toward
	/// the auto-position ball and creeps forward.
	/// </summary>
	private void Update_TargetControl() {
		// The 35 subtracted from the centre distance makes the label read about zero at contact.
		_nDistance_Target = (int)Vector3.Distance(_Each_SimDrone1._trDrone.localPosition, _trTargetBall.localPosition) - 35;
		_lblDistance.text = _nDistance_Target.ToString();


		// The helper transform _trLookAt is moved onto the ball and aimed at the goal, and its
		// rotation is used as the slerp target. The ball turns at a rate of half of deltaTime and
		// moves 0.2 units per second along its own forward axis.
		if (_eTargetMode == ETargetMode.MOVE) {
			_trLookAt.localPosition = _trTargetBall.localPosition;
			_trLookAt.LookAt(_trAutoPositionBall);
			_trTargetBall.rotation = Quaternion.Lerp(_trTargetBall.rotation, _trLookAt.rotation, Time.deltaTime * 0.5f);
			_trTargetBall.Translate(Vector3.forward * Time.deltaTime * 0.2f, Space.Self);
			_trTargetBall.Translate((_trTargetBall.localPosition - _trTargetBall.localPosition).normalized * Time.deltaTime * 0.2f, Space.Self);
		}
	}



	/// <summary>
	/// Called on a target hit. It plays the contact sound, moves the ball to a random spot,
	/// increments the active mode's counter and updates the labels.
	/// </summary>
	public void ContactTarget() {
		_audContact.Play();


		// The new position is drawn from x -400..400, y 100..900 and z 100..900.
		_trTargetBall.localPosition = new Vector3(UnityEngine.Random.Range(-400f, 400f), UnityEngine.Random.Range(100f, 900f), UnityEngine.Random.Range(100f, 900f));

		if (_eTargetMode == ETargetMode.STATE) {
			_nCount_State = _nCount_State + 1;
			_lblCount.text = _nCount_State.ToString();

			_lblMode.text = "S";
		}
		else if (_eTargetMode == ETargetMode.MOVE) {
			_nCount_Move = _nCount_Move + 1;
			_lblCount.text = _nCount_Move.ToString();

			_lblMode.text = "M";
		}

		// Tells the look-at helper that the target has moved.
		_ballLookAt.ChangePosition();
	}

	/// <summary>
	/// Switching mode shows the counter the new mode has kept, so neither mode's count is lost.
	/// </summary>
	public void ChangeTargetMode() {
		if (_eTargetMode == ETargetMode.STATE) {
			_eTargetMode = ETargetMode.MOVE;
			_lblCount.text = _nCount_Move.ToString();

			_lblMode.text = "M";
		}
		else if (_eTargetMode == ETargetMode.MOVE) {
			_eTargetMode = ETargetMode.STATE;
			_lblCount.text = _nCount_State.ToString();

			_lblMode.text = "S";
		}
	}


	/// <summary>
	/// Turning shaky on draws random trims. X and Y fall in -20..20, since the integer Range upper
	/// bound is exclusive.
	/// </summary>
	public void Shaky_OnOff() {
		_bIsShaky = !_bIsShaky;
		_sprCheckShaky.enabled = _bIsShaky;


		if (_bIsShaky == true) {
			_nOffsetX = UnityEngine.Random.Range(-20, 21);
			_nOffsetY = UnityEngine.Random.Range(-20, 21);

			// Roll and Z trims are randomised only when the first drone type is not CODRONE2; for
			// that type they keep their current values.
			if (_main._eCurDroneType[0] != EDroneType.CODRONE2) {
				_nOffsetRoll = UnityEngine.Random.Range(-10, 11);
				_nOffsetZ = UnityEngine.Random.Range(-5, 6);
			}
		}
		else {
			_nOffsetX = 0;
			_nOffsetY = 0;

			_nOffsetRoll = 0;
			_nOffsetZ = 0;
		}
	}

	/// <summary>
	/// Turning wind on zeroes both timers, so the next Update_Wind immediately starts a new gust.
	/// </summary>
	public void Wind_OnOff() {
		_bIsWind = !_bIsWind;
		_sprCheckWind.enabled = _bIsWind;


		if (_bIsWind == true) {
			_fWindTime = 0f;
			_fCurWindTime = 0f;
		}
	}

	/// <summary>
	/// Runs gusts back to back. Each gust gets a random peak strength of 0..5, a length of 10..40
	/// seconds and a mostly horizontal direction. Its strength ramps up over the first 5 seconds
	/// and down over the last 5. The result is left in _v3WindPower.
	/// </summary>
	public void Update_Wind() {
		if (_bIsWind == false) {
			return;
		}


		// A new gust is drawn once the current one has run its full length.
		if (_fCurWindTime >= _fWindTime) {
			_fWindPower = UnityEngine.Random.Range(0f, 5f);
			_fWindTime = UnityEngine.Random.Range(10f, 40f);

			_fCurWindTime = 0f;


			// The vertical part is kept within plus or minus 0.05 before normalising, so the wind
			// blows almost horizontally.
			_v3WindDir = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-0.05f, 0.05f), UnityEngine.Random.Range(-1f, 1f));
			_v3WindDir = _v3WindDir.normalized;
		}

		_fCurWindTime = _fCurWindTime + Time.deltaTime;

		// Example with a 20 second gust: at 2 s the factor is 0.4, at 10 s it is 1, and at 18 s it
		// is (20 - 18) * 0.2 = 0.4.
		if (_fCurWindTime < 5f) {
			_fWindPowerControl = _fCurWindTime * 0.2f;
		}
		else if (_fCurWindTime > _fWindTime - 5f) {
			_fWindPowerControl = (_fWindTime - _fCurWindTime) * 0.2f;
		}
		else {
			_fWindPowerControl = 1f;
		}


		// The final wind vector is the direction times the peak strength times the ramp factor.
		_v3WindPower = _v3WindDir * _fWindPower * _fWindPowerControl;
	}


	/// <summary>
	/// Active scene: 1 is target training, 2 is the mini-games and 3 is soccer. Camera, listener,
	/// UI and reset logic all branch on it.
	/// </summary>
	public int _nBG = 1;

	/// <summary>
	/// F2 cycles the scene from 1 to 2 to 3 and back to 1. Each branch switches the backgrounds and
	/// listener, resets camera rects and UI groups, and ends with ResetSimulation.
	/// </summary>
	public void Update_ChangeBG() {
		if (Input.GetKeyDown(KeyCode.F2)) {
			// Scene 2 uses single full-screen cameras, shows the mini-game UI and hides the
			// training target, distance and landing point.
			if (_nBG == 1) {
				_nBG = 2;
				_goBG1.SetActive(false);
				_goBG2.SetActive(true);
				_goBG3.SetActive(false);
				Change_Listener();

				_camMainCam1.transform.localPosition = new Vector3(0f, 0f, 0f);
				_camMainCam1.rect = new Rect(0, 0, 1f, 1f);
				_camMainCam2.enabled = false;
				_camMainCam3.enabled = false;
				_camMainCam4.enabled = false;

				_camDroneCam1.rect = new Rect(0, 0, 1f, 1f);
				_camDroneCam2.enabled = false;
				_camDroneCam3.enabled = false;
				_camDroneCam4.enabled = false;

				_goSoccerUI.SetActive(false);
				_Each_SimDrone1.Set_NormalMode();
				_trTargetBall.gameObject.SetActive(false);
				_lblDistance.gameObject.SetActive(false);
				_trLandingPoint.gameObject.SetActive(false);

				_main._goSimGameUI.SetActive(true);

				ResetSimulation();
			}
			else if (_nBG == 2) {
				_nBG = 3;

				// A running mini-game is stopped before entering soccer, so its clock and spawns
				// do not continue in scene 3.
				if (_bGameMode == true) {
					GameStartStop();
				}

				_goBG1.SetActive(false);
				_goBG2.SetActive(false);
				_goBG3.SetActive(true);
				Change_Listener();

				// Main camera 1 is shifted 250 units left and every camera is given one quarter of
				// the screen: 1 top left, 2 bottom left, 3 top right and 4 bottom right.
				_camMainCam1.transform.localPosition = new Vector3(-250f, 0f, 0f);
				_camMainCam1.rect = new Rect(0, 0.5f, 0.5f, 0.5f);
				_camMainCam2.rect = new Rect(0, 0, 0.5f, 0.5f);
				_camMainCam3.rect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
				_camMainCam4.rect = new Rect(0.5f, 0f, 0.5f, 0.5f);

				_camDroneCam1.rect = new Rect(0, 0.5f, 0.5f, 0.5f);
				_camDroneCam2.rect = new Rect(0, 0, 0.5f, 0.5f);
				_camDroneCam3.rect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
				_camDroneCam4.rect = new Rect(0.5f, 0f, 0.5f, 0.5f);



				// Only one camera set renders in the quadrants, chosen to match the current view
				// mode.
				if (_eViewMode == EViewMode.DRONE) {
					_camMainCam2.enabled = false;
					_camMainCam3.enabled = false;
					_camMainCam4.enabled = false;

					_camDroneCam2.enabled = true;
					_camDroneCam3.enabled = true;
					_camDroneCam4.enabled = true;
				}
				else {
					_camMainCam2.enabled = true;
					_camMainCam3.enabled = true;
					_camMainCam4.enabled = true;

					_camDroneCam2.enabled = false;
					_camDroneCam3.enabled = false;
					_camDroneCam4.enabled = false;
				}


				_Each_SimDrone1.Set_SoccerMode();

				_goSoccerUI.SetActive(true);
				_trTargetBall.gameObject.SetActive(false);
				_lblDistance.gameObject.SetActive(false);
				_trLandingPoint.gameObject.SetActive(false);

				_main._goSimGameUI.SetActive(false);


				// Clears any remaining shots so that game 3 shooting does not continue on the
				// soccer field.
				_nCurBullet = 0;


				_goYellowBall.SetActive(false);


				ResetSimulation();
			}
			else if (_nBG == 3) {
				// Returning to scene 1 restores full-screen cameras and the training target,
				// distance label and landing point.
				_nBG = 1;

				_goBG1.SetActive(true);
				_goBG2.SetActive(false);
				_goBG3.SetActive(false);
				Change_Listener();

				_camMainCam1.transform.localPosition = new Vector3(0f, 0f, 0f);
				_camMainCam1.rect = new Rect(0, 0, 1f, 1f);
				_camMainCam2.enabled = false;
				_camMainCam3.enabled = false;
				_camMainCam4.enabled = false;

				_camDroneCam1.rect = new Rect(0, 0, 1f, 1f);
				_camDroneCam2.enabled = false;
				_camDroneCam3.enabled = false;
				_camDroneCam4.enabled = false;

				_goSoccerUI.SetActive(false);
				_Each_SimDrone1.Set_NormalMode();

				_goSoccerUI.SetActive(false);
				_trTargetBall.gameObject.SetActive(true);
				_lblDistance.gameObject.SetActive(true);
				_trLandingPoint.gameObject.SetActive(true);

				_main._goSimGameUI.SetActive(false);


				_goYellowBall.SetActive(false);


				ResetSimulation();
			}
		}
	}


	/// <summary>
	/// Moves the landing pad only while drone 1 is in its ready state.
	/// </summary>
	public void ChangeLandingPoint() {
		if (_Each_SimDrone1._eDroneState == EDroneState.READY) {
			// Integer Range excludes the upper bound, so x is one of -200..150 and z one of
			// -300..-150, both in steps of 50.
			_trLandingPoint.localPosition = new Vector3(UnityEngine.Random.Range(-4, 4) * 50, 0f, UnityEngine.Random.Range(-6, -2) * 50);
			return;
		}
	}


	/// <summary>
	/// Lays out the stick area for the current input source. The board gets widely spaced boxes,
	/// hidden key groups and visible dead zone boxes. The keyboard gets closer boxes, key groups,
	/// joystick bars parked off screen and full-length dead zone lines.
	/// </summary>
	public void Change_KeyJoyMode() {
		if (_SimulationConnect_1._bIsConnectingBoard == true) {
			_trKeyLeftBox.localPosition = new Vector3(85f, -520f, 0f);
			_trKeyRightBox.localPosition = new Vector3(939f, -520f, 0f);

			_grpKey_Left.SetActive(false);
			_grpKey_Right.SetActive(false);
			_grpKey_Space.SetActive(false);


			_trJoyBarXL.localPosition = new Vector3(0, 0, 0f);
			_trJoyBarYL.localPosition = new Vector3(0, 0, 0f);
			_trJoyBarXR.localPosition = new Vector3(0, 0, 0f);
			_trJoyBarYR.localPosition = new Vector3(0, 0, 0f);
			_sprDeadZoneBoxL.enabled = true;
			_sprDeadZoneBoxR.enabled = true;
		}
		else {
			_trKeyLeftBox.localPosition = new Vector3(272f, -520f, 0f);
			_trKeyRightBox.localPosition = new Vector3(752f, -520f, 0f);

			_grpKey_Left.SetActive(true);
			_grpKey_Right.SetActive(true);
			_grpKey_Space.SetActive(true);


			_trJoyBarXL.localPosition = new Vector3(-1000, -1000, 0f);
			_trJoyBarYL.localPosition = new Vector3(-1000, -1000, 0f);
			_trJoyBarXR.localPosition = new Vector3(-1000, -1000, 0f);
			_trJoyBarYR.localPosition = new Vector3(-1000, -1000, 0f);
			_sprDeadZoneLineXL1.height = 50;
			_sprDeadZoneLineXL2.height = 50;
			_sprDeadZoneLineYL1.height = 50;
			_sprDeadZoneLineYL2.height = 50;
			_sprDeadZoneBoxL.enabled = false;
			_sprDeadZoneLineXR1.height = 50;
			_sprDeadZoneLineXR2.height = 50;
			_sprDeadZoneLineYR1.height = 50;
			_sprDeadZoneLineYR2.height = 50;
			_sprDeadZoneBoxR.enabled = false;
		}
	}


	public void DeadZoneUI() {
		_sprDeadZoneLineYL1.height = 50 - (int)(_nDeadZoneXL * 0.5f);
		_sprDeadZoneLineYL2.height = 50 - (int)(_nDeadZoneXL * 0.5f);
		_sprDeadZoneLineXL1.height = 50 - (int)(_nDeadZoneYL * 0.5f);
		_sprDeadZoneLineXL2.height = 50 - (int)(_nDeadZoneYL * 0.5f);
		_sprDeadZoneBoxL.width = _nDeadZoneXL;
		_sprDeadZoneBoxL.height = _nDeadZoneYL;
		_sprDeadZoneLineYR1.height = 50 - (int)(_nDeadZoneXR * 0.5f);
		_sprDeadZoneLineYR2.height = 50 - (int)(_nDeadZoneXR * 0.5f);
		_sprDeadZoneLineXR1.height = 50 - (int)(_nDeadZoneYR * 0.5f);
		_sprDeadZoneLineXR2.height = 50 - (int)(_nDeadZoneYR * 0.5f);
		_sprDeadZoneBoxR.width = _nDeadZoneXR;
		_sprDeadZoneBoxR.height = _nDeadZoneYR;
	}


	/// <summary>
	/// Sets the drone name label, then resets the scene. Scene 3 is handed to ResetSoccer and
	/// returns early. Other scenes reset drone 1, hide drones 2 to 4, restore the target and its
	/// counters, choose the default delay and trim buttons for the drone type, and reset the
	/// mini-games.
	/// </summary>
	public void ResetSimulation() {
		if (_main._eCurDroneType[0] == EDroneType.CODRONE2) {
			if (_main._bCoDroneDIY == true) {
				_lblDrone.text = "CoDrone DIY";
			}
			else if (_main._bCoDroneMINI == true) {
				_lblDrone.text = "CoDrone MINI";
			}
			else {
				_lblDrone.text = "CoDrone II";
			}
		}
		else if (_main._eCurDroneType[0] == EDroneType.CODRONE) {
			_lblDrone.text = "CoDrone";
		}
		else if (_main._eCurDroneType[0] == EDroneType.DRONE_FIGHTER) {
			_lblDrone.text = "Rokit Drone";
		}


		// Soccer has its own reset and no training UI, so the rest of this method is skipped for
		// scene 3.
		if (_nBG == 3) {
			ResetSoccer();

			_goTrainingModeUI.SetActive(false);
			_lblDrone.enabled = false;
			return;
		}


		_Each_SimDrone1.Set_NormalMode();

		_camMainCam1.transform.localPosition = new Vector3(0f, 0f, 0f);
		_camMainCam1.rect = new Rect(0, 0, 1f, 1f);



		_goTrainingModeUI.SetActive(true);
		_lblDrone.enabled = true;


		// Both target counters go back to zero and the mode returns to STATE.
		_nCount_State = 0;
		_nCount_Move = 0;

		_eTargetMode = ETargetMode.STATE;

		_lblCount.text = _nCount_State.ToString();

		_lblMode.text = "S";


		_Each_SimDrone1.Reset();

		_Each_SimDrone2.HideDrone();
		_Each_SimDrone3.HideDrone();
		_Each_SimDrone4.HideDrone();


		_trTargetBall.localPosition = new Vector3(0f, 763f, 800f);


		// For CODRONE2 the delay defaults to 8 and the trim buttons are hidden. Other types get
		// delay 10 and visible trim buttons.
		if (_main._eCurDroneType[0] == EDroneType.CODRONE2) {
			_nDelay = 8;
			_lblDelay.text = _nDelay.ToString();

			_goTrimBtn_U.SetActive(false);
			_goTrimBtn_O.SetActive(false);
			_goTrimBtn_P.SetActive(false);
			_goTrimBtn_Colon.SetActive(false);
		}
		else {
			_nDelay = 10;
			_lblDelay.text = _nDelay.ToString();

			_goTrimBtn_U.SetActive(true);
			_goTrimBtn_O.SetActive(true);
			_goTrimBtn_P.SetActive(true);
			_goTrimBtn_Colon.SetActive(true);
		}


		// Mini-game state is reset last, after drone 1's reset.
		Reset_Game();
	}


	/// <summary>
	/// Each of these arrays is indexed 0..3, with one element per ball, number object or result
	/// icon.
	/// </summary>
	public GameObject[] _goGameBall1 = new GameObject[4];
	public UISprite[] _sprGameBall1_UI = new UISprite[4];

	public GameObject[] _goGameObj2 = new GameObject[4];
	public UISprite[] _sprGame_O_UI = new UISprite[4];
	public UISprite[] _sprGame_X_UI = new UISprite[4];


	/// <summary>
	/// Zeroes the game clock and all four games' progress, counters, icons and timers, refills the
	/// respawn points, and repaints drone 1 white. In scene 2 with game 4 enabled, it also puts the
	/// yellow ball back at its start point.
	/// </summary>
	public void Reset_Game() {
		_fGameMainTime = 0f;
		Show_GameMainTime();


		Reset_Ball();


		_nGame1Ball = 0;
		_sprGameBall1_UI[0].enabled = false;
		_sprGameBall1_UI[1].enabled = false;
		_sprGameBall1_UI[2].enabled = false;
		_sprGameBall1_UI[3].enabled = false;


		_nGame2Step = 0;
		_sprGame_O_UI[0].enabled = false;
		_sprGame_O_UI[1].enabled = false;
		_sprGame_O_UI[2].enabled = false;
		_sprGame_O_UI[3].enabled = false;
		_sprGame_X_UI[0].enabled = false;
		_sprGame_X_UI[1].enabled = false;
		_sprGame_X_UI[2].enabled = false;
		_sprGame_X_UI[3].enabled = false;


		_bIsGame3Over = false;
		_nGame3Step = 0;

		_nCurBullet = 0;

		_Game3GetPoint = 0;
		_lblGame3GetPoint.text = "0";


		// The black ball interval goes back to 1 second; Update_SpawnBlackBall raises it again
		// once the clock reaches stage 1.
		_fBlackBallInterval = 1f;
		_fCurBlackBallTime = 0f;


		_scrRespawn[0].ResetBullet();
		_scrRespawn[1].ResetBullet();
		_scrRespawn[2].ResetBullet();
		_scrRespawn[3].ResetBullet();


		// All seven drone meshes are set to the white material.
		_Each_SimDrone1._mrDroneBody.material		= _Each_SimDrone1._matDroneWhite;
		_Each_SimDrone1._mrDroneCross1.material		= _Each_SimDrone1._matDroneWhite;
		_Each_SimDrone1._mrDroneCross2.material		= _Each_SimDrone1._matDroneWhite;
		_Each_SimDrone1._mrDroneMotor1.material		= _Each_SimDrone1._matDroneWhite;
		_Each_SimDrone1._mrDroneMotor2.material		= _Each_SimDrone1._matDroneWhite;
		_Each_SimDrone1._mrDroneMotor3.material		= _Each_SimDrone1._matDroneWhite;
		_Each_SimDrone1._mrDroneMotor4.material		= _Each_SimDrone1._matDroneWhite;


		_goViewB_Ink.SetActive(false);


		// The yellow ball is placed at (0, 340, 500) only when game 4 is enabled in scene 2.
		if (_bEnableGame4 == true && _nBG == 2) {
			_goYellowBall.SetActive(true);
			_goYellowBall.transform.localPosition = new Vector3(0, 340, 500);
		}

		_nCountYellowBall = 0;
		_nGetYellowBall = 0;
		_nLoseYellowBall = 0;

		_lblGetYellowBall.text = "0/20";
		_lblLoseYellowBall.text = "0/20";
	}


	/// <summary>
	/// Deactivates the current scene's target or game objects, then reactivates them after 0.01
	/// seconds through On_Ball. This puts each one through a disable and enable cycle. Scene 3
	/// objects are not touched.
	/// </summary>
	public void Reset_Ball() {
		if (_nBG == 1) {
			_goTargetBall.SetActive(false);
		}
		else if (_nBG == 2) {
			_goGameBall1[0].SetActive(false);
			_goGameBall1[1].SetActive(false);
			_goGameBall1[2].SetActive(false);
			_goGameBall1[3].SetActive(false);


			_goGameObj2[0].SetActive(false);
			_goGameObj2[1].SetActive(false);
			_goGameObj2[2].SetActive(false);
			_goGameObj2[3].SetActive(false);
		}

		// The delayed call lets the deactivation take effect before On_Ball turns the objects back
		// on.
		Invoke("On_Ball", 0.01f);
	}

	/// <summary>
	/// Reactivates the objects that Reset_Ball switched off for the scene active at that moment.
	/// </summary>
	public void On_Ball() {
		if (_nBG == 1) {
			_goTargetBall.SetActive(true);
		}
		else if (_nBG == 2) {
			_goGameBall1[0].SetActive(true);
			_goGameBall1[1].SetActive(true);
			_goGameBall1[2].SetActive(true);
			_goGameBall1[3].SetActive(true);


			_goGameObj2[0].SetActive(true);
			_goGameObj2[1].SetActive(true);
			_goGameObj2[2].SetActive(true);
			_goGameObj2[3].SetActive(true);
		}
	}

	/// <summary>
	/// Formats the clock as minutes, seconds and hundredths with two digits each. Example: 75.25 s
	/// gives 01:15:25.
	/// </summary>
	public void Show_GameMainTime() {
		string t_szMin = string.Format("{0:d2}", (int)Mathf.Floor(_fGameMainTime / 60f));
		string t_szSec = string.Format("{0:d2}", (int)Mathf.Floor(_fGameMainTime - Mathf.Floor(_fGameMainTime / 60f) * 60f));
		string t_szMilSec = string.Format("{0:d2}", (int)((_fGameMainTime - Mathf.Floor(_fGameMainTime)) * 100f));
		_lblGameMainTime.text = t_szMin + ":" + t_szSec + ":" + t_szMilSec;
	}


	/// <summary>
	/// In game mode the clock counts up and the end-time labels of unfinished games copy it each
	/// frame, which freezes each label at its game's finish. Otherwise, in scene 3 with a match
	/// running, the soccer clock counts down.
	/// </summary>
	public void Update_GameMainTime() {
		if (_bGameMode == true) {
			_fGameMainTime = _fGameMainTime + Time.deltaTime;

			// The clock stops at 3600 seconds, which displays as 60:00:00.
			if (_fGameMainTime >= 3600f) {
				_fGameMainTime = 3600f;
			}

			Show_GameMainTime();


			// Game 1's label stops following the clock once all four balls are collected.
			if (_nGame1Ball != 4) {
				_lblGame1EndTime.text = _lblGameMainTime.text;
			}

			// Every final game 2 code (1234, 1239, 1299, 1999 and 9999) is at least 1234, so the
			// label freezes on success and on any wrong pick.
			if (_nGame2Step < 1234) {
				_lblGame2EndTime.text = _lblGameMainTime.text;
			}

			if (_bIsGame3Over == false) {
				_lblGame3EndTime.text = _lblGameMainTime.text;
			}
		}
		else if (_nBG == 3) {
			// The countdown runs only while a soccer match is in play.
			if (_bIsGamePlay == false) {
				return;
			}


			// When the countdown reaches zero it is held at 0, the game-over sound plays, and play
			// stops, so scoring calls are ignored from then on.
			_fSoccerTime = _fSoccerTime - Time.deltaTime;

			if (_fSoccerTime <= 0f) {
				_audGameOver.Play();

				_bIsGamePlay = false;
				_fSoccerTime = 0f;
			}


			// Same minutes:seconds:hundredths format as Show_GameMainTime, applied to the time
			// left in the match.
			string t_szMin = string.Format("{0:d2}", (int)Mathf.Floor(_fSoccerTime / 60f));
			string t_szSec = string.Format("{0:d2}", (int)Mathf.Floor(_fSoccerTime - Mathf.Floor(_fSoccerTime / 60f) * 60f));
			string t_szMilSec = string.Format("{0:d2}", (int)((_fSoccerTime - Mathf.Floor(_fSoccerTime)) * 100f));
			_lblSoccerTime.text = t_szMin + ":" + t_szSec + ":" + t_szMilSec;
		}
	}



	public void CrashObject() {
		_audHitObj.Play();
	}

	/// <summary>
	/// Each collected ball lights the next of four icons. The fourth records a best time for game
	/// 1; further calls only raise the counter.
	/// </summary>
	public void GetBall_1() {
		_audContact.Play();


		_nGame1Ball = _nGame1Ball + 1;

		if (_nGame1Ball == 1) {
			_sprGameBall1_UI[0].enabled = true;
		}
		else if (_nGame1Ball == 2) {
			_sprGameBall1_UI[1].enabled = true;
		}
		else if (_nGame1Ball == 3) {
			_sprGameBall1_UI[2].enabled = true;
		}
		else if (_nGame1Ball == 4) {
			_sprGameBall1_UI[3].enabled = true;

			Set_HighScore1();
		}
	}



	/// <summary>
	/// Game 2 expects the numbers 1, 2, 3 and 4 in order. A correct pick lights the next O icon and
	/// moves to the next code. A wrong pick marks that stage and every later one with X and sets a
	/// final code that accepts no further input.
	/// </summary>
	public void GetNumber(int p_Num) {
		_audContact.Play();


		if (_nGame2Step == 0) {
			if (p_Num == 1) {
				_nGame2Step = 1000;
				_sprGame_O_UI[0].enabled = true;
			}
			else {
				// Example: touching 3 first gives code 9999 and marks all four stages X. Touching
				// 1 and then 4 gives 1999 with stages 2 to 4 marked X.
				_nGame2Step = 9999;
				_sprGame_X_UI[0].enabled = true;
				_sprGame_X_UI[1].enabled = true;
				_sprGame_X_UI[2].enabled = true;
				_sprGame_X_UI[3].enabled = true;
			}
		}
		else if (_nGame2Step == 1000) {
			if (p_Num == 2) {
				_nGame2Step = 1200;
				_sprGame_O_UI[1].enabled = true;
			}
			else {
				_nGame2Step = 1999;
				_sprGame_X_UI[1].enabled = true;
				_sprGame_X_UI[2].enabled = true;
				_sprGame_X_UI[3].enabled = true;
			}
		}
		else if (_nGame2Step == 1200) {
			if (p_Num == 3) {
				_nGame2Step = 1230;
				_sprGame_O_UI[2].enabled = true;
			}
			else {
				_nGame2Step = 1299;
				_sprGame_X_UI[2].enabled = true;
				_sprGame_X_UI[3].enabled = true;
			}
		}
		else if (_nGame2Step == 1230) {
			if (p_Num == 4) {
				_nGame2Step = 1234;
				_sprGame_O_UI[3].enabled = true;

				Set_HighScore2();
			}
			else {
				_nGame2Step = 1239;
				_sprGame_X_UI[3].enabled = true;
			}
		}
	}



	/// <summary>
	/// Game 3 bullet pickup points, indexed 0..3, refilled by Reset_Game.
	/// </summary>
	public Respawn[] _scrRespawn = new Respawn[4];


	/// <summary>
	/// Ignores objects without a Respawn component. Otherwise it reloads to 100 shots and asks the
	/// pickup to respawn its bullet after 60 seconds.
	/// </summary>
	public void GetBullet(GameObject p_BulletItem) {
		Respawn t_Respawn = p_BulletItem.GetComponent<Respawn>();

		if (t_Respawn == null) {
			return;
		}

		_audReload.Play();


		// A pickup sets the count to 100 rather than adding to it, so shots left over are
		// discarded.
		_nCurBullet = 100;

		t_Respawn.Invoke("RespawnBullet", 60f);
	}



	public GameObject _pfBullet;

	public Transform _trBulletParent;
	public Transform _trBulletFire;

	/// <summary>
	/// Fires one bullet every 0.2 seconds while shots remain and game 3 is not over, so a full load
	/// of 100 lasts 20 seconds.
	/// </summary>
	public void UpdateShot() {
		if (_bIsGame3Over == true) {
			return;
		}


		if (_nCurBullet <= 0) {
			return;
		}


		// The fire timer advances only while there are shots, so after a reload the first shot
		// comes 0.2 seconds after the timer's saved value.
		_fCurFireTime = _fCurFireTime + Time.deltaTime;

		if (_fCurFireTime >= _fFireInterval) {
			_fCurFireTime = 0f;


			_nCurBullet = _nCurBullet - 1;
			_lblGame3GetBullet.text = _nCurBullet.ToString();


			_audFire.Play();


			// Each bullet is spawned at the fire point with its orientation and given this manager
			// so it can report back.
			GameObject t_Bullet = Instantiate(_pfBullet);
			t_Bullet.transform.position = _trBulletFire.position;
			t_Bullet.transform.eulerAngles = _trBulletFire.eulerAngles;
			t_Bullet.transform.parent = _trBulletParent;

			Bullet t_Script = t_Bullet.GetComponent<Bullet>();
			t_Script._SimulationManager = this;
		}
	}



	/// <summary>
	/// In game mode, picks the difficulty stage and spawn interval from the clock, then spawns a
	/// black ball each time the accumulated time passes the interval.
	/// </summary>
	public void Update_SpawnBlackBall() {
		if (_bGameMode == false) {
			return;
		}


		// Stages change every 30 seconds, from stage 1 at a 4 second interval to stage 10 at 0.02
		// seconds. Before 1 s and from 300 s on, the last stage and interval are kept.
		if (_fGameMainTime >= 1f && _fGameMainTime < 30f) {
			_nGame3Step = 1;
			_fBlackBallInterval = 4f;
		}
		else if (_fGameMainTime >= 30f && _fGameMainTime < 60f) {
			_nGame3Step = 2;
			_fBlackBallInterval = 3f;
		}
		else if (_fGameMainTime >= 60f && _fGameMainTime < 90f) {
			_nGame3Step = 3;
			_fBlackBallInterval = 2f;
		}
		else if (_fGameMainTime >= 90f && _fGameMainTime < 120f) {
			_nGame3Step = 4;
			_fBlackBallInterval = 1f;
		}
		else if (_fGameMainTime >= 120f && _fGameMainTime < 150f) {
			_nGame3Step = 5;
			_fBlackBallInterval = 0.6f;
		}
		else if (_fGameMainTime >= 150f && _fGameMainTime < 180f) {
			_nGame3Step = 6;
			_fBlackBallInterval = 0.3f;
		}
		else if (_fGameMainTime >= 180f && _fGameMainTime < 210f) {
			_nGame3Step = 7;
			_fBlackBallInterval = 0.1f;
		}
		else if (_fGameMainTime >= 210f && _fGameMainTime < 240f) {
			_nGame3Step = 8;
			_fBlackBallInterval = 0.05f;
		}
		else if (_fGameMainTime >= 240f && _fGameMainTime < 270f) {
			_nGame3Step = 9;
			_fBlackBallInterval = 0.03f;
		}
		else if (_fGameMainTime >= 270f && _fGameMainTime < 300f) {
			_nGame3Step = 10;
			_fBlackBallInterval = 0.02f;
		}


		// The spawn timer resets to zero after each spawn, so at most one ball appears per frame.
		_fCurBlackBallTime = _fCurBlackBallTime + Time.deltaTime;

		if (_fCurBlackBallTime >= _fBlackBallInterval) {
			SpawnBlackBall();
			_fCurBlackBallTime = 0f;
		}
	}


	public GameObject _pfBlackBall;

	public Transform _trBallLuncher;
	public Transform _trFirePoint;


	/// <summary>
	/// Launches one black ball from a random height and bearing around the arena, unless game 3 is
	/// disabled or over.
	/// </summary>
	public void SpawnBlackBall() {
		if (_bEnableGame3 == false) {
			return;
		}

		if (_bIsGame3Over == true) {
			return;
		}


		float t_fY = 0f;
		float t_fArea = 0f;
		float t_fHeight = 0f;

		// Height is 30..960, bearing 0..360 degrees, and the launch yaw 135..225, which points
		// back toward the arena.
		t_fY = UnityEngine.Random.Range(30f, 960f);
		t_fArea = UnityEngine.Random.Range(0f, 360f);
		t_fHeight = UnityEngine.Random.Range(135f, 225f);


		_trBallLuncher.localPosition = new Vector3(_trBallLuncher.localPosition.x, t_fY, _trBallLuncher.localPosition.z);
		_trBallLuncher.localEulerAngles = new Vector3(0f, t_fArea, 0f);


		// The integer Range upper bound is exclusive, so the roll falls in -1..stage-1. A roll of
		// 5 or more, which aims straight at drone 1, is possible only from stage 6. At stage 6 its
		// odds are 1 in 7.
		int t_nLvAddition = UnityEngine.Random.Range(-1, _nGame3Step);

		if (t_nLvAddition >= 5) {
			_trFirePoint.LookAt(_Each_SimDrone1._trDrone.position);
		}
		else {
			_trFirePoint.localEulerAngles = new Vector3(0f, t_fHeight, 0f);
		}


		GameObject t_BlackBall = Instantiate(_pfBlackBall);
		t_BlackBall.transform.parent = _trBulletParent;
		t_BlackBall.transform.position = _trFirePoint.position;
		t_BlackBall.transform.eulerAngles = _trFirePoint.eulerAngles;
		// The ball is parented first and then given a world position and a fixed local scale of
		// 30.
		t_BlackBall.transform.localScale = new Vector3(30f, 30f, 30f);


		// Speed is divided by the stage number. Example: a roll of 15 gives 15 at stage 1 and 1.5
		// at stage 10.
		float t_fSpeed = UnityEngine.Random.Range(10f, 20f) / _nGame3Step;

		BlackBall t_Script = t_BlackBall.GetComponent<BlackBall>();
		t_Script._SimulationManager = this;
		t_Script._fSpeed = t_fSpeed;
	}



	/// <summary>
	/// Increments the game 3 score and refreshes its label; it does not update the game 3 best
	/// score.
	/// </summary>
	public void Game3GetPoint() {
		_Game3GetPoint = _Game3GetPoint + 1;
		_lblGame3GetPoint.text = _Game3GetPoint.ToString();
	}



	public GameObject _pfBlackBallPop;



	public GameObject _goViewB_Ink;



	/// <summary>
	/// Shot timer state and the fixed 0.2 second gap between shots, used by UpdateShot.
	/// </summary>
	private float _fCurFireTime = 0f;
	private float _fFireInterval = 0.2f;

	/// <summary>
	/// Black ball spawn timer and the current spawn gap, both reset by Reset_Game.
	/// </summary>
	private float _fCurBlackBallTime = 0f;
	private float _fBlackBallInterval = 1f;



	public GameObject _goYellowBall;

	/// <summary>
	/// Game 4 state. The count is the current ball number from 1 to 20, with 21 meaning done. The
	/// get flag marks the current ball as collected, and the hold flag stops one missed ball from
	/// being counted twice.
	/// </summary>
	public int _nCountYellowBall = 0;
	public bool _bIsYellowBallGet = false;
	public bool _bHold_Lose = false;

	public int _nGetYellowBall = 0;
	public int _nLoseYellowBall = 0;

	public UILabel _lblGetYellowBall;
	public UILabel _lblLoseYellowBall;


	/// <summary>
	/// Runs game 4 as a fixed timetable of 20 balls. Each ball has a deadline on the game clock,
	/// after which an uncollected ball is counted as lost and hidden. At a later time the next ball
	/// appears at a random spot. Deadlines grow closer together toward the end.
	/// </summary>
	public void Update_YellowBall() {
		if (_bEnableGame4 == false) {
			return;
		}


		// 21 means all twenty balls have been handled, so the timetable stops.
		if (_nCountYellowBall == 21) {
			return;
		}


		// The first ball appears as soon as the game clock has started.
		if (_nCountYellowBall == 0 && _fGameMainTime > 0f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 1;
			_goYellowBall.SetActive(true);
			_bHold_Lose = false;
		}
		else if (_nCountYellowBall == 1 && _fGameMainTime >= 20f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			// A miss is counted once: Lose_YellowBall sets the hold flag, so on later frames this
			// branch fails and the next branch waits for the show time.
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 1 && _fGameMainTime >= 20f) {
			// A collected ball skips the loss branch, and the next ball is shown once the clock
			// passes this stage's show time.
			_bIsYellowBallGet = false;
			_nCountYellowBall = 2;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 2 && _fGameMainTime >= 30f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 2 && _fGameMainTime >= 32f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 3;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 3 && _fGameMainTime >= 40f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 3 && _fGameMainTime >= 42f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 4;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 4 && _fGameMainTime >= 50f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 4 && _fGameMainTime >= 54f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 5;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 5 && _fGameMainTime >= 60f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 5 && _fGameMainTime >= 64f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 6;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 6 && _fGameMainTime >= 70f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 6 && _fGameMainTime >= 72f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 7;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 7 && _fGameMainTime >= 78f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 7 && _fGameMainTime >= 80f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 8;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 8 && _fGameMainTime >= 86f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 8 && _fGameMainTime >= 92f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 9;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 9 && _fGameMainTime >= 98f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 9 && _fGameMainTime >= 98f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 10;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 10 && _fGameMainTime >= 114f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 10 && _fGameMainTime >= 114f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 11;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 11 && _fGameMainTime >= 119f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 11 && _fGameMainTime >= 119f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 12;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 12 && _fGameMainTime >= 124f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 12 && _fGameMainTime >= 124f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 13;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 13 && _fGameMainTime >= 128f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 13 && _fGameMainTime >= 128f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 14;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 14 && _fGameMainTime >= 132f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 14 && _fGameMainTime >= 132f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 15;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 15 && _fGameMainTime >= 135f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 15 && _fGameMainTime >= 135f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 16;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 16 && _fGameMainTime >= 138f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 16 && _fGameMainTime >= 138f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 17;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 17 && _fGameMainTime >= 140f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 17 && _fGameMainTime >= 140f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 18;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 18 && _fGameMainTime >= 142f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 18 && _fGameMainTime >= 142f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 19;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 19 && _fGameMainTime >= 143f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 19 && _fGameMainTime >= 143f) {
			_bIsYellowBallGet = false;
			_nCountYellowBall = 20;
			Show_YellowBall();
		}
		else if (_nCountYellowBall == 20 && _fGameMainTime >= 144f && _bIsYellowBallGet == false && _bHold_Lose == false) {
			Lose_YellowBall();
		}
		else if (_nCountYellowBall == 20 && _fGameMainTime >= 145f) {
			// After the last deadline, the count moves to 21, which ends the game.
			_nCountYellowBall = 21;
		}
	}

	/// <summary>
	/// The ball is shown at x -400..400, y 300..900 and z 100..900, and the loss lock is cleared
	/// for the new ball.
	/// </summary>
	public void Show_YellowBall() {
		float t_fX = UnityEngine.Random.Range(-400f, 400f);
		float t_fY = UnityEngine.Random.Range(300f, 900f);
		float t_fZ = UnityEngine.Random.Range(100f, 900f);

		_goYellowBall.transform.localPosition = new Vector3(t_fX, t_fY, t_fZ);

		_goYellowBall.SetActive(true);


		_bHold_Lose = false;
	}

	/// <summary>
	/// Counts a collection, marks the current ball as collected so its deadline is not counted as a
	/// loss, and may record a new best.
	/// </summary>
	public void Get_YellowBall() {
		_audContact.Play();


		_nGetYellowBall = _nGetYellowBall + 1;

		_bIsYellowBallGet = true;


		_lblGetYellowBall.text = _nGetYellowBall.ToString() + "/20";


		Set_HighScore4();
	}

	/// <summary>
	/// Locks out a second loss for the same ball, counts the miss and hides the ball.
	/// </summary>
	public void Lose_YellowBall() {
		_bHold_Lose = true;


		_nLoseYellowBall = _nLoseYellowBall + 1;


		_lblLoseYellowBall.text = _nLoseYellowBall.ToString() + "/20";


		_goYellowBall.SetActive(false);
	}


	/// <summary>
	/// Goals count only while a match is in play, so hits after time runs out are ignored.
	/// </summary>
	public void GetPointSoccerWhite() {
		if (_bIsGamePlay == false) {
			return;
		}

		_audContact.Play();

		_nPointW = _nPointW + 1;
		_lblPointW.text = _nPointW.ToString();
	}

	public void GetPointSoccerBlue() {
		if (_bIsGamePlay == false) {
			return;
		}

		_audContact.Play();

		_nPointB = _nPointB + 1;
		_lblPointB.text = _nPointB.ToString();
	}


	/// <summary>
	/// Which mini-games are switched on. Game 3 spawning and game 4's timetable return early when
	/// their flag is off, and GameStartStop refuses to start when all four are off.
	/// </summary>
	public bool _bEnableGame1 = true;
	public bool _bEnableGame2 = true;
	public bool _bEnableGame3 = true;
	public bool _bEnableGame4 = true;

	public GameObject _goBtnGame1;
	public GameObject _goBtnGame2;
	public GameObject _goBtnGame3;
	public GameObject _goBtnGame4;

	public Transform _trTriangle1;
	public Transform _trTriangle2;
	public Transform _trTriangle3;
	public Transform _trTriangle4;

	public AutoMove _scrAutoMove_G1;
	public AutoMove _scrAutoMove_G2;
	public AutoMove _scrAutoMove_G3;
	public AutoMove _scrAutoMove_G4;

	public UILabel _lblStartStop;
	public UISprite _sprCN_StartStop;

	public UISprite _sprControlLock;

	public GameObject _goGameObj_1;
	public GameObject _goGameObj_2;
	public GameObject _goGameObj_3;


	/// <summary>
	/// Toggles game 1. Its panel slides between x -512 (on) and -732 (off), its triangle flips, and
	/// its scene objects are shown or hidden.
	/// </summary>
	public void OnOff_Game1() {
		if (_bEnableGame1 == true) {
			_bEnableGame1 = false;
			_trTriangle1.localEulerAngles = new Vector3(0, 0, 0);
			_scrAutoMove_G1._v3Destination = new Vector3(-732, 430, 0);
			_scrAutoMove_G1.StartMove();
			_goGameObj_1.SetActive(false);
		}
		else {
			_bEnableGame1 = true;
			_trTriangle1.localEulerAngles = new Vector3(0, 0, 180);
			_scrAutoMove_G1._v3Destination = new Vector3(-512, 430, 0);
			_scrAutoMove_G1.StartMove();
			_goGameObj_1.SetActive(true);
		}
	}

	public void OnOff_Game2() {
		if (_bEnableGame2 == true) {
			_bEnableGame2 = false;
			_trTriangle2.localEulerAngles = new Vector3(0, 0, 0);
			_scrAutoMove_G2._v3Destination = new Vector3(-732, 401, 0);
			_scrAutoMove_G2.StartMove();
			_goGameObj_2.SetActive(false);
		}
		else {
			_bEnableGame2 = true;
			_trTriangle2.localEulerAngles = new Vector3(0, 0, 180);
			_scrAutoMove_G2._v3Destination = new Vector3(-512, 401, 0);
			_scrAutoMove_G2.StartMove();
			_goGameObj_2.SetActive(true);
		}
	}

	public void OnOff_Game3() {
		if (_bEnableGame3 == true) {
			_bEnableGame3 = false;
			_trTriangle3.localEulerAngles = new Vector3(0, 0, 180);
			_scrAutoMove_G3._v3Destination = new Vector3(732, 430, 0);
			_scrAutoMove_G3.StartMove();
			_goGameObj_3.SetActive(false);
		}
		else {
			_bEnableGame3 = true;
			_trTriangle3.localEulerAngles = new Vector3(0, 0, 0);
			_scrAutoMove_G3._v3Destination = new Vector3(512, 430, 0);
			_scrAutoMove_G3.StartMove();
			_goGameObj_3.SetActive(true);
		}
	}

	/// <summary>
	/// Toggles game 4 like the others. When it is turned on, the yellow ball is also shown at its
	/// start point.
	/// </summary>
	public void OnOff_Game4() {
		if (_bEnableGame4 == true) {
			_bEnableGame4 = false;
			_trTriangle4.localEulerAngles = new Vector3(0, 0, 180);
			_scrAutoMove_G4._v3Destination = new Vector3(732, 401, 0);
			_scrAutoMove_G4.StartMove();
			_goYellowBall.SetActive(false);
		}
		else {
			_bEnableGame4 = true;
			_trTriangle4.localEulerAngles = new Vector3(0, 0, 0);
			_scrAutoMove_G4._v3Destination = new Vector3(512, 401, 0);
			_scrAutoMove_G4.StartMove();
			_goYellowBall.SetActive(true);
			_goYellowBall.transform.localPosition = new Vector3(0, 340, 500);
		}
	}



	/// <summary>
	/// Starts or stops a mini-game run. Starting hides the game toggle buttons and removes the
	/// control lock sprite. Stopping restores both and resets every game.
	/// </summary>
	public void GameStartStop() {
		// With no game enabled there is nothing to run, so the button does nothing.
		if (_bEnableGame1 == false && _bEnableGame2 == false && _bEnableGame3 == false && _bEnableGame4 == false) {
			return;
		}


		if (_bGameMode == true) {
			_bGameMode = false;
			_lblStartStop.text = "START";
			_sprCN_StartStop.spriteName = "CN_START";
			_sprControlLock.enabled = true;


			_goBtnGame1.SetActive(true);
			_goBtnGame2.SetActive(true);
			_goBtnGame3.SetActive(true);
			_goBtnGame4.SetActive(true);


			// The reset runs after game mode is off, so the next run starts from a zero clock.
			Reset_Game();
		}
		else {
			_bGameMode = true;
			_lblStartStop.text = "STOP";
			_sprCN_StartStop.spriteName = "CN_Stop";
			_sprControlLock.enabled = false;


			_goBtnGame1.SetActive(false);
			_goBtnGame2.SetActive(false);
			_goBtnGame3.SetActive(false);
			_goBtnGame4.SetActive(false);
		}
	}



	public GameObject _goSoccerUI;
	public GameObject _goTrainingModeUI;



	public SphereCollider _col1A;
	public SphereCollider _col1B;
	public SphereCollider _col2A;
	public SphereCollider _col2B;


	public int _nPointW = 0;
	public int _nPointB = 0;

	public UILabel _lblPointW;
	public UILabel _lblPointB;


	public bool _bIsGamePlay = false;
	public float _fSoccerTime = 180f;

	public UILabel _lblSoccerTime;

	public AudioSource _audGameOver;



	public GameObject _goHighScore1;
	public GameObject _goHighScore2;
	public GameObject _goHighScore3;
	public GameObject _goHighScore4;


	/// <summary>
	/// Games 1 and 2 keep the lowest finish time, starting from a large sentinel so the first
	/// finish always counts. Games 3 and 4 keep the highest count, starting at zero.
	/// </summary>
	public float _fHighScore1 = 999999f;
	public float _fHighScore2 = 999999f;

	public int _nHighScore3 = 0;
	public int _nHighScore4 = 0;


	public UILabel _lblHighScore1;
	public UILabel _lblHighScore2;
	public UILabel _lblHighScore3;
	public UILabel _lblHighScore4;


	/// <summary>
	/// A new best replaces the stored time, shows the banner and copies the clock label text.
	/// </summary>
	public void Set_HighScore1() {
		if (_fHighScore1 > _fGameMainTime) {
			_fHighScore1 = _fGameMainTime;
			_goHighScore1.SetActive(true);
			_lblHighScore1.text = _lblGameMainTime.text;
		}
	}

	public void Set_HighScore2() {
		if (_fHighScore2 > _fGameMainTime) {
			_fHighScore2 = _fGameMainTime;
			_goHighScore2.SetActive(true);
			_lblHighScore2.text = _lblGameMainTime.text;
		}
	}

	/// <summary>
	/// A new best is recorded only when the current game 3 score is strictly above the stored one.
	/// </summary>
	public void Set_HighScore3() {
		if (_nHighScore3 < _Game3GetPoint) {
			_nHighScore3 = _Game3GetPoint;
			_goHighScore3.SetActive(true);
			_lblHighScore3.text = _nHighScore3.ToString();
		}
	}

	public void Set_HighScore4() {
		if (_nHighScore4 < _nGetYellowBall) {
			_nHighScore4 = _nGetYellowBall;
			_goHighScore4.SetActive(true);
			_lblHighScore4.text = _nGetYellowBall.ToString();
		}
	}


	public AutoAlpha _scr1Point1;
	public AutoAlpha _scr1Point2;
	public AutoAlpha _scr1Point3;
	public AutoAlpha _scr1Point4;

	public AutoAlpha _scrCN_1Point1;
	public AutoAlpha _scrCN_1Point2;
	public AutoAlpha _scrCN_1Point3;
	public AutoAlpha _scrCN_1Point4;


	/// <summary>
	/// Keeps exactly one audio listener active. Scenes 1 and 2 use the main or drone listener
	/// depending on the view, and scene 3 uses the soccer listener.
	/// </summary>
	private void Change_Listener() {
		if (_nBG == 1 || _nBG == 2) {
			_lisSoccer.enabled = false;


			if (_eViewMode == EViewMode.NORMAL) {
				_lisMain.enabled = true;
				_lisDrone.enabled = false;
			}
			else {
				_lisMain.enabled = false;
				_lisDrone.enabled = true;
			}
		}
		else if (_nBG == 3) {
			_lisMain.enabled = false;
			_lisDrone.enabled = false;

			_lisSoccer.enabled = true;
		}
	}


	/// <summary>
	/// Starts a new 180 second match with zeroed scores and places the four drones in two facing
	/// pairs.
	/// </summary>
	public void ResetSoccer() {
		_bIsGamePlay = true;
		_fSoccerTime = 180f;

		_nPointW = 0;
		_nPointB = 0;

		_lblPointW.text = "0";
		_lblPointB.text = "0";


		// Drones 2 to 4 are activated before ShowDrone and Reset are called on them.
		_Each_SimDrone2.gameObject.SetActive(true);
		_Each_SimDrone3.gameObject.SetActive(true);
		_Each_SimDrone4.gameObject.SetActive(true);

		_Each_SimDrone2.ShowDrone();
		_Each_SimDrone3.ShowDrone();
		_Each_SimDrone4.ShowDrone();

		// All four drones are reset before being placed, so the fixed start positions set below
		// are not overwritten by the reset.
		_Each_SimDrone1.Reset();
		_Each_SimDrone2.Reset();
		_Each_SimDrone3.Reset();
		_Each_SimDrone4.Reset();


		// Drones 1 and 2 start at z 100 facing forward; drones 3 and 4 start at z 900, turned 180
		// degrees to face them.
		_Each_SimDrone1.transform.localPosition = new Vector3(-250f, 13.5f, 100f);

		_Each_SimDrone2.transform.localPosition = new Vector3(250f, 13.5f, 100f);

		_Each_SimDrone3.transform.localPosition = new Vector3(250f, 13.5f, 900f);
		_Each_SimDrone3.transform.localEulerAngles = new Vector3(0f, 180f, 0f);

		_Each_SimDrone4.transform.localPosition = new Vector3(-250f, 13.5f, 900f);
		_Each_SimDrone4.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
	}
}
