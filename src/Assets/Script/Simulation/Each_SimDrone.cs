/*
 * Simulates one drone in a Unity scene from stick and button readings taken off a connected board.
 * Update reads and dead-zones the sticks, ramps them into smoothed control values, runs the
 * hold-to-confirm takeoff and landing timers and moves _eDroneState between READY, TAKEOFF_S,
 * TAKEOFF, FLY, LANDING_S, LANDING and STOP. FixedUpdate turns the smoothed values into forces and
 * torques on the rigidbody according to the control mode and current state. LateUpdate keeps the
 * drone inside the arena, counts and decays wall-hit damage, and places the ground marker and
 * height line. In the soccer background, trigger callbacks and the halfway-line flags decide when
 * a goal is scored.
 */
using UnityEngine;

public class Each_SimDrone : MonoBehaviour
{
	/// <summary>
	/// Drone 1 skips stick processing when no board is connected, and only drone 1 redraws the
	/// shared delay bar; drones 3 and 4 mirror world-axis forces and score for blue, drones 1 and 2
	/// for white.
	/// </summary>
	public int _nDroneNumber;

	public main _main;
	public SimulationManager _SimulationManager;
	public SimulationConnect _SimulationConnect;
	/// <summary>
	/// Cached from _SimulationConnect in Start; Update_JoyValue reads every button, counter and
	/// stick value from it.
	/// </summary>
	private RobotConnectorBoard _RobotConnectorBoard;

	public EDroneState _eDroneState;

	/// <summary>
	/// Smoothed per-axis control values built from the _fJoy readings by Update_JoyColtrol_L/R,
	/// clamped to the manager's limits and consumed by FixedUpdate_AddForce.
	/// </summary>
	public float _fControl_L_X;
	public float _fControl_L_Y;
	public float _fControl_R_X;
	public float _fControl_R_Y;

	/// <summary>
	/// Hold timers in seconds for the CoDrone2 confirm states; reaching 1 commits the takeoff or
	/// landing.
	/// </summary>
	public float _fTimeTakeOff;
	public float _fTimeLanding;

	/// <summary>
	/// Dead-zoned stick readings; on the EDU path an ADC value of 0..1023 becomes about -50..+50.
	/// </summary>
	public float _fJoyXL;
	public float _fJoyYL;
	public float _fJoyXR;
	public float _fJoyYR;
	/// <summary>
	/// The stop bit from the previous frame is kept in _bDroneStopChech so only a 0-to-1 change
	/// starts a landing.
	/// </summary>
	public bool _bDroneStop;
	public bool _bDroneStopChech;

	/// <summary>
	/// Axis values after control-mode mapping and force scaling, recomputed each physics step.
	/// </summary>
	public float _fUpDn;
	public float _fFwBw;
	public float _fLR;
	public float _fTurn;
	/// <summary>
	/// Twice the mapped vertical control before force scaling, so the FLY check against -80 fires
	/// once that stick reads below -40.
	/// </summary>
	public float _fUpDnOrigin;

	public Transform _trDrone;
	public Transform _trDroneInnerAbsolute;
	public Transform _trDroneInner;
	public Rigidbody _rbDrone;

	/// <summary>
	/// Marker children; subtracting the drone position from theirs gives body-relative up, left and
	/// forward vectors whose length is the marker offset.
	/// </summary>
	public Transform _trUp;
	public Transform _trLeft;
	public Transform _trForward;

	public MeshRenderer _mrDroneBody;
	public MeshRenderer _mrDroneCross1;
	public MeshRenderer _mrDroneCross2;
	public MeshRenderer _mrDroneMotor1;
	public MeshRenderer _mrDroneMotor2;
	public MeshRenderer _mrDroneMotor3;
	public MeshRenderer _mrDroneMotor4;
	public Material _matDroneWhite;
	public Material _matDroneBlack;

	/// <summary>
	/// Each array holds four objects; DroneState_Ready and DroneState_Fly swap which set is shown.
	/// </summary>
	public GameObject[] _goHalo = new GameObject[4];
	public GameObject[] _goPropeller = new GameObject[4];
	public GameObject[] _goPropellerS = new GameObject[4];

	public Vector3 _v3Drone_Up = new Vector3();
	public Vector3 _v3Drone_Left = new Vector3();
	public Vector3 _v3Drone_Forward = new Vector3();

	/// <summary>
	/// Target tilt angles and the smoothed angles that follow them; they are used only to tilt the
	/// inner model.
	/// </summary>
	private float _fAngFB;
	private float _fCurAngFB;
	private float _fAngLR;
	private float _fCurAngLR;
	/// <summary>
	/// Raised by one on each wall hit and lowered by one per 0.3 s; above 10 while flying it starts
	/// a landing.
	/// </summary>
	public int _nDamage;
	public float _fDamegeTime;
	/// <summary>
	/// Time of the last Start_Landing call; a second call within 0.5 s may turn into a power stop.
	/// </summary>
	public float _fStopTime;

	public AudioSource _audFly;
	public AudioSource _audHit;

	/// <summary>
	/// _trDroneY0 is the ground marker kept under the drone; _trHeightLine and _sprHeightLine draw
	/// the screen-space line between it and the drone.
	/// </summary>
	public Transform _trDroneY0;
	public Transform _trHeightLine;
	public UISprite _sprHeightLine;

	public GameObject _goSoccerBall;
	public SphereCollider _colDrone;
	/// <summary>
	/// Goal-contact state from the triggers: 0 none, 10 or 20 after touching a goal's front zone,
	/// 99 while touching a back zone.
	/// </summary>
	public int _nGol;
	public bool _bReady1;     // 기준선을 넘어가기전에만 점수 +1
	public bool _bReady2;     // 기준선을 넘어가기전에만 점수 +1


	/// <summary>
	/// Sign applied to world-axis forward and left forces, so drones 3 and 4 move mirrored on the
	/// shared field.
	/// </summary>
	public float _fAbolute = 1;


	void Start()
	{
		// Start runs before the first Update, so the board reference is set before any input is
		// read.
		_RobotConnectorBoard = _SimulationConnect._RobotConnectorBoard;

		if (_nDroneNumber == 3 || _nDroneNumber == 4)
		{
			_fAbolute = -1;
		}
	}

	public void HideDrone()
	{
		// The ground marker is a separate object, so it is hidden and shown along with the drone.
		_trDroneY0.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	public void ShowDrone()
	{
		_trDroneY0.gameObject.SetActive(true);
		gameObject.SetActive(true);
	}

	public void Set_NormalMode()
	{
		_goSoccerBall.SetActive(false);
		// The soccer setup enlarges the collider from 2.5 to 16.
		_colDrone.radius = 2.5f;
	}

	public void Set_SoccerMode()
	{
		_goSoccerBall.SetActive(true);
		_colDrone.radius = 16f;
	}




	void Update()
	{
		// Order matters: inputs are read before smoothing, and state changes from buttons are seen
		// by the timers in the same frame. For example, Start_Takeoff sets TAKEOFF_S and
		// Update_TakeOff_Chk already adds that frame's deltaTime.
		Update_JoyValue();
		Update_JoyColtrol_L();
		Update_JoyColtrol_R();
		Update_TakeOff_Chk();
		Update_Landing_Chk();
		Update_DroneState();
		Update_Half();
	}


	void Update_JoyValue()
	{
		// Without a board, drone 1 keeps whatever stick values it already holds, and the same
		// early return guards both smoothing methods.
		if (_SimulationConnect._bIsConnectingBoard == false)
		{
			if (_nDroneNumber == 1)
			{
				return;
			}
		}


		if (_main._eCurDroneType[0] == EDroneType.CODRONE2)
		{
			// Hover Key
			if (_RobotConnectorBoard._nL1 == 1 && _eDroneState == EDroneState.READY)     // 준비
			{
				// For CoDrone2, an _nL1 value of 1 starts a hold state and a value of 3 cancels it
				// before the timer completes.
				Start_Takeoff();
			}
			else if (_RobotConnectorBoard._nL1 == 3 && _eDroneState == EDroneState.TAKEOFF_S)  // 누르자 마자 떼면 취소
			{
				Cancel_TakeOff();
			}
			else
			{
				// This power-stop check comes before plain landing, so pressing while the left
				// stick reads below -40 stops the motors instead. _fJoyYL still holds the previous
				// frame's value, because the sticks are read further down.
				if (_RobotConnectorBoard._nL1 == 1
					&& (_eDroneState == EDroneState.LANDING || _eDroneState == EDroneState.FLY || _eDroneState == EDroneState.LANDING_S) && _fJoyYL < -40)    // Power Stop
				{
					PowerStop();
				}
				else if (_RobotConnectorBoard._nL1 == 1 && _eDroneState == EDroneState.FLY)       // 비행 중에 내려감
				{
					Start_Landing();
				}
				else if (_RobotConnectorBoard._nL1 == 3 && _eDroneState == EDroneState.LANDING_S)      // 누르자 마자 떼면 취소
				{
					Cancel_Landing();
				}
			}

			// N. Hover Key
			if (_RobotConnectorBoard._fRFCounter_TakeOff > 0.8f && _eDroneState == EDroneState.READY)      // 준비
			{
				TakeOff();
			}
			else if (_RobotConnectorBoard._fRFCounter_TakeOff > 0.8f && _eDroneState == EDroneState.FLY)       // 비행 중에 내려감
			{
				Landing();
			}
			else if (_RobotConnectorBoard._fRFCounter_PowerLanding > 0.8f
				&& (_eDroneState == EDroneState.LANDING || _eDroneState == EDroneState.FLY || _eDroneState == EDroneState.LANDING_S) && _fJoyYL < -40)    // Power Stop
			{
				PowerStop();
			}

			// Trim
			if (_main._bCoDroneMINI == true)
			{
				if (_RobotConnectorBoard._nHome == 1)
				{
					_SimulationManager.OffsetY_Minus();
				}
				else if (_RobotConnectorBoard._nTrim_R == 1)
				{
					_SimulationManager.OffsetY_Plus();
				}
				else if (_RobotConnectorBoard._nPower == 1)
				{
					_SimulationManager.OffsetX_Minus();
				}
				else if (_RobotConnectorBoard._nTrim_L == 1)
				{
					_SimulationManager.OffsetX_Plus();
				}
			}
			else
			{
				if (_RobotConnectorBoard._nTrim_U == 1)
				{
					_SimulationManager.OffsetY_Minus();
				}
				else if (_RobotConnectorBoard._nTrim_D == 1)
				{
					_SimulationManager.OffsetY_Plus();
				}
				else if (_RobotConnectorBoard._nTrim_L == 1)
				{
					_SimulationManager.OffsetX_Minus();
				}
				else if (_RobotConnectorBoard._nTrim_R == 1)
				{
					_SimulationManager.OffsetX_Plus();
				}
			}

			_fJoyXL = Value_Codron2Joy(_RobotConnectorBoard._LX);
			_fJoyYL = Value_Codron2Joy(_RobotConnectorBoard._LY);
			_fJoyXR = Value_Codron2Joy(_RobotConnectorBoard._RX);
			_fJoyYR = Value_Codron2Joy(_RobotConnectorBoard._RY);
		}
		else     // CoDrone EDU
		{
			// The stop button is read as character 7 of the port string.
			_bDroneStop = _RobotConnectorBoard._strPortC.Substring(7, 1) == "1";

			if (_bDroneStop == true && _bDroneStop != _bDroneStopChech)
			{
				Start_Landing();
			}
			_bDroneStopChech = _bDroneStop;
			// 0.09765625 is 100/1024. ADC 1023 gives 511 × 0.09765625 ≈ 49.9 and ADC 0 gives -50.
			// The X axes are negated.
			_fJoyXL = -(_RobotConnectorBoard._nADC[3] - 512) * 0.09765625f;
			_fJoyYL = (_RobotConnectorBoard._nADC[4] - 512) * 0.09765625f;
			_fJoyXR = -(_RobotConnectorBoard._nADC[5] - 512) * 0.09765625f;
			_fJoyYR = (_RobotConnectorBoard._nADC[6] - 512) * 0.09765625f;
		}

		// The dead zone is half the manager setting. With _nDeadZoneXL at 10, readings from -5 to
		// 5 become 0.
		if (Mathf.Abs(_fJoyXL) <= _SimulationManager._nDeadZoneXL * 0.5f)
		{
			_fJoyXL = 0;
		}

		if (Mathf.Abs(_fJoyYL) <= _SimulationManager._nDeadZoneYL * 0.5f)
		{
			_fJoyYL = 0;
		}

		if (Mathf.Abs(_fJoyXR) <= _SimulationManager._nDeadZoneXR * 0.5f)
		{
			_fJoyXR = 0;
		}

		if (Mathf.Abs(_fJoyYR) <= _SimulationManager._nDeadZoneYR * 0.5f)
		{
			_fJoyYR = 0;
		}
	}


	// 256 -> 0 ~ 127 and -128 ~ -1 (1Byte의 아스키코드 범위) -1Byte = MSB1(부호) +MSB7(수치)
	// ex) 1 = 00000001 / 2 = 00000010 / 126 = 01111110 / 127 = 01111111(0~127까지의 양수)
	// ex) 255 = 11111111 / 254 = 1111110 / 129 = 10000001 / 128 = 10000000(-128 ~ -1까지의 음수)
	float Value_Codron2Joy(int p_Joy)
	{
		// Bytes above 100 are read as two's-complement negatives, so 200 becomes -56 and then -28.
		// Values 101 to 127 also wrap, and 100 gives 50.
		if (p_Joy > 100)
		{
			p_Joy -= 256;
		}

		return p_Joy * 0.5f;
	}

	void Update_JoyColtrol_L()
	{
		if (_SimulationConnect._bIsConnectingBoard == false)
		{
			if (_nDroneNumber == 1)
			{
				return;
			}
		}

		// With _nDelay 0 the control copies the stick. Otherwise it moves toward the stick at (11
		// - _nDelay) × 100 units per second. Delay 5 gives 600/s, about 10 per frame at 60 fps, so
		// a stick at 30 is reached in three frames.
		if (0 > _fJoyXL)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_L_X = _fJoyXL;
			}
			else
			{
				_fControl_L_X = _fControl_L_X - (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
			}
		}
		else if (0 < _fJoyXL)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_L_X = _fJoyXL;
			}
			else
			{
				_fControl_L_X = _fControl_L_X + (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
			}
		}
		else if (_fJoyXL == 0 && _fControl_L_X != 0)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_L_X = _fJoyXL;
			}
			else
			{
				float _nAbsX = Mathf.Abs(_fControl_L_X);

				if (_nAbsX > 0)
				{
					_nAbsX = _nAbsX - (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
				}

				if (_nAbsX < 0)
				{
					_fControl_L_X = 0;
				}
				else
				{
					if (_fControl_L_X > 0)
					{
						_fControl_L_X = _nAbsX;
					}
					else
					{
						_fControl_L_X = -_nAbsX;
					}
				}
			}
		}

		if (0 < _fJoyYL)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_L_Y = _fJoyYL;
			}
			else
			{
				_fControl_L_Y = _fControl_L_Y + (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
			}
		}
		else if (0 > _fJoyYL)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_L_Y = _fJoyYL;
			}
			else
			{
				_fControl_L_Y = _fControl_L_Y - (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
			}
		}
		else if (_fJoyYL == 0 && _fControl_L_Y != 0)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_L_Y = _fJoyYL;
			}
			else
			{
				float _nAbsY = Mathf.Abs(_fControl_L_Y);

				if (_nAbsY > 0)
				{
					_nAbsY = _nAbsY - (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
				}

				if (_nAbsY < 0)
				{
					_fControl_L_Y = 0;
				}
				else
				{
					if (_fControl_L_Y > 0)
					{
						_fControl_L_Y = _nAbsY;
					}
					else
					{
						_fControl_L_Y = -_nAbsY;
					}
				}
			}
		}

		// Stops the ramp overshooting the stick. A control at +30 with the stick at -20 falls each
		// frame until it passes -20, and then it is pinned there.
		if (_fControl_L_X > _fJoyXL && _fJoyXL > 0)
		{
			_fControl_L_X = _fJoyXL;
		}
		else if (_fControl_L_X < _fJoyXL && _fJoyXL < 0)
		{
			_fControl_L_X = _fJoyXL;
		}

		if (_fControl_L_Y > _fJoyYL && _fJoyYL > 0)
		{
			_fControl_L_Y = _fJoyYL;
		}
		else if (_fControl_L_Y < _fJoyYL && _fJoyYL < 0)
		{
			_fControl_L_Y = _fJoyYL;
		}

		// Final clamp to ±_nLim_L_X and ±_nLim_L_Y from the manager.
		if (_fControl_L_X > _SimulationManager._nLim_L_X)
		{
			_fControl_L_X = _SimulationManager._nLim_L_X;
		}
		else if (_fControl_L_X < -_SimulationManager._nLim_L_X)
		{
			_fControl_L_X = -_SimulationManager._nLim_L_X;
		}

		if (_fControl_L_Y > _SimulationManager._nLim_L_Y)
		{
			_fControl_L_Y = _SimulationManager._nLim_L_Y;
		}
		else if (_fControl_L_Y < -_SimulationManager._nLim_L_Y)
		{
			_fControl_L_Y = -_SimulationManager._nLim_L_Y;
		}
	}


	void Update_JoyColtrol_R()
	{
		if (_SimulationConnect._bIsConnectingBoard == false)
		{
			if (_nDroneNumber == 1)
			{
				return;
			}
		}

		// Same ramp, decay, overshoot clamp and limit as the left stick, applied to the right
		// stick's values and limits.
		if (0 > _fJoyXR)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_R_X = _fJoyXR;
			}
			else
			{
				_fControl_R_X = _fControl_R_X - (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
			}
		}
		else if (0 < _fJoyXR)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_R_X = _fJoyXR;
			}
			else
			{
				_fControl_R_X = _fControl_R_X + (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
			}
		}
		else if (_fJoyXR == 0 && _fControl_R_X != 0)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_R_X = _fJoyXR;
			}
			else
			{
				float _nAbsX = Mathf.Abs(_fControl_R_X);

				if (_nAbsX > 0)
				{
					_nAbsX = _nAbsX - (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
				}

				if (_nAbsX < 0)
				{
					_fControl_R_X = 0;
				}
				else
				{
					if (_fControl_R_X > 0)
					{
						_fControl_R_X = _nAbsX;
					}
					else
					{
						_fControl_R_X = -_nAbsX;
					}
				}
			}
		}

		if (0 < _fJoyYR)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_R_Y = _fJoyYR;
			}
			else
			{
				_fControl_R_Y = _fControl_R_Y + (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
			}
		}
		else if (0 > _fJoyYR)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_R_Y = _fJoyYR;
			}
			else
			{
				_fControl_R_Y = _fControl_R_Y - (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
			}
		}
		else if (_fJoyYR == 0 && _fControl_R_Y != 0)
		{
			if (_SimulationManager._nDelay == 0)
			{
				_fControl_R_Y = _fJoyYR;
			}
			else
			{
				float _nAbsY = Mathf.Abs(_fControl_R_Y);

				if (_nAbsY > 0)
				{
					_nAbsY = _nAbsY - (Time.deltaTime * (11 - _SimulationManager._nDelay) * 100);
				}

				if (_nAbsY < 0)
				{
					_fControl_R_Y = 0;
				}
				else
				{
					if (_fControl_R_Y > 0)
					{
						_fControl_R_Y = _nAbsY;
					}
					else
					{
						_fControl_R_Y = -_nAbsY;
					}
				}
			}
		}

		if (_fControl_R_X > _fJoyXR && _fJoyXR > 0)
		{
			_fControl_R_X = _fJoyXR;
		}
		else if (_fControl_R_X < _fJoyXR && _fJoyXR < 0)
		{
			_fControl_R_X = _fJoyXR;
		}

		if (_fControl_R_Y > _fJoyYR && _fJoyYR > 0)
		{
			_fControl_R_Y = _fJoyYR;
		}
		else if (_fControl_R_Y < _fJoyYR && _fJoyYR < 0)
		{
			_fControl_R_Y = _fJoyYR;
		}

		if (_fControl_R_X > _SimulationManager._nLim_R_X)
		{
			_fControl_R_X = _SimulationManager._nLim_R_X;
		}
		else if (_fControl_R_X < -_SimulationManager._nLim_R_X)
		{
			_fControl_R_X = -_SimulationManager._nLim_R_X;
		}

		if (_fControl_R_Y > _SimulationManager._nLim_R_Y)
		{
			_fControl_R_Y = _SimulationManager._nLim_R_Y;
		}
		else if (_fControl_R_Y < -_SimulationManager._nLim_R_Y)
		{
			_fControl_R_Y = -_SimulationManager._nLim_R_Y;
		}
	}




	// CoDrone2 Takeoff 
	public void Start_Takeoff()
	{
		// In background 2 outside game mode, each state method returns at once, so the drone
		// cannot change state.
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}

		// CoDrone2 must hold for one second in TAKEOFF_S; other drone types take off immediately.
		if (_eDroneState == EDroneState.READY)
		{
			if (_main._eCurDroneType[0] == EDroneType.CODRONE2)
			{
				_eDroneState = EDroneState.TAKEOFF_S;
			}
			else
			{
				TakeOff();
			}
		}
	}


	public void Update_TakeOff_Chk()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}


		if (_eDroneState == EDroneState.TAKEOFF_S)
		{
			// The delay bar's X scale equals the elapsed hold time, so it grows from 0 to 1 before
			// the takeoff commits.
			_fTimeTakeOff += Time.deltaTime;

			if (_fTimeTakeOff >= 1f)
			{
				_fTimeTakeOff = 0;
				TakeOff();
			}

			if (_nDroneNumber == 1)
			_SimulationManager._trDelayBar.localScale = new Vector3(_fTimeTakeOff, 1, 1);
		}
	}


	public void Cancel_TakeOff()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}


		// A cancel after the timer reached 1 does nothing, because the state has already moved on
		// to TAKEOFF.
		if (_eDroneState == EDroneState.TAKEOFF_S && _fTimeTakeOff < 1f)
		{
			_fTimeTakeOff = 0;
			_eDroneState = EDroneState.READY;

			if (_nDroneNumber == 1)
			_SimulationManager._trDelayBar.localScale = new Vector3(_fTimeTakeOff, 1, 1);
		}
	}



	public void TakeOff()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}

		_eDroneState = EDroneState.TAKEOFF;
		// High drag during the climb; Update_DroneState restores the normal drag once the drone
		// reaches height 100.
		_rbDrone.drag = 14;
	}





	// CoDrone2 Landing
	public void Start_Landing()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}



		// Two calls within 0.5 s while airborne cut the motors. For CoDrone2 this applies only
		// when no board is connected, since the board has its own power-stop input.
		if (Time.time - _fStopTime <= 0.5f)
		{
			if (_eDroneState == EDroneState.FLY || _eDroneState == EDroneState.LANDING || _eDroneState == EDroneState.LANDING_S)
			{
				if (_main._eCurDroneType[0] != EDroneType.CODRONE2 || _SimulationConnect._bIsConnectingBoard == false)
				{
					PowerStop();
				}
			}
		}


		// After a power stop the state is STOP, so this FLY check no longer starts a landing.
		if (_eDroneState == EDroneState.FLY)       // 비행 중에 내려감
		{
			if (_main._eCurDroneType[0] == EDroneType.CODRONE2)
			{
				_eDroneState = EDroneState.LANDING_S;
			}
			else
			{
				Landing();
			}
		}
		// Updated on every call, including calls that changed nothing.
		_fStopTime = Time.time;
	}


	public void Update_Landing_Chk()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}


		if (_eDroneState == EDroneState.LANDING_S)
		{
			// Mirrors the takeoff hold: after one second in LANDING_S the landing commits.
			_fTimeLanding += Time.deltaTime;

			if (_fTimeLanding >= 1f)
			{
				_fTimeLanding = 0;
				Landing();
			}

			if (_nDroneNumber == 1)
			_SimulationManager._trDelayBar.localScale = new Vector3(_fTimeLanding, 1, 1);
		}
	}


	public void Cancel_Landing()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}


		if (_eDroneState == EDroneState.LANDING_S && _fTimeLanding < 1f)    // 누르자 마자 떼면 취소
		{
			_fTimeLanding = 0;
			_eDroneState = EDroneState.FLY;

			if (_nDroneNumber == 1)
			_SimulationManager._trDelayBar.localScale = new Vector3(_fTimeTakeOff, 1, 1);
		}
	}



	public void Landing()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}


		_eDroneState = EDroneState.LANDING;
		// Same drag as the takeoff climb, for a slow and steady descent.
		_rbDrone.drag = 14;
	}


	public void PowerStop()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}


		_eDroneState = EDroneState.STOP;
		// Low drag lets the fixed -63 lift set in FixedUpdate_AddForce drop the drone quickly.
		_rbDrone.drag = 2f;    // 10 - 5 * 2 + 2;
		_fTimeLanding = 0;

		if (_nDroneNumber == 1)
		_SimulationManager._trDelayBar.localScale = new Vector3(_fTimeLanding, 1, 1);
	}






	void Update_DroneState()
	{
		// Non-CoDrone2 drones leave READY as soon as any upward control is applied, because
		// FixedUpdate leaves their vertical input active on the ground.
		if (_eDroneState == EDroneState.READY && _fUpDn > 0 && _main._eCurDroneType[0] != EDroneType.CODRONE2)
		{
			_eDroneState = EDroneState.FLY;
			DroneState_Fly();
		}


		if (_eDroneState == EDroneState.TAKEOFF)
		{
			// The flying visuals are refreshed every frame of the climb.
			DroneState_Fly();
		}

		if (_eDroneState == EDroneState.TAKEOFF)
		{
			if (_trDrone.localPosition.y >= 100)
			{
				// Normal drag is ((10 - _nDrag) × 2) + 2; with _nDrag 5 that is 12.
				_rbDrone.drag = ((10 - _SimulationManager._nDrag) * 2) + 2;
				_eDroneState = EDroneState.FLY;
			}
		}


		if (_eDroneState == EDroneState.FLY)
		{
			// A CoDrone2 held low with the vertical stick pushed hard down lands on its own.
			if (_trDrone.localPosition.y <= 5 && _fUpDnOrigin < -80 && _main._eCurDroneType[0] == EDroneType.CODRONE2)
			{
				Landing();
			}
		}


		if (_eDroneState == EDroneState.LANDING || _eDroneState == EDroneState.STOP)
		{
			// The soccer floor sits at height 13.6, and other backgrounds use about 0.
			// DroneState_Ready runs before the state is set to READY, so its propeller randomising
			// sees the old state.
			if (_SimulationManager._nBG == 3)
			{
				if (_trDrone.localPosition.y <= 13.6f)
				{
					DroneState_Ready();
					_rbDrone.drag = ((10 - _SimulationManager._nDrag) * 2) + 2;
					_eDroneState = EDroneState.READY;
				}
			}

			if (_SimulationManager._nBG != 3)
			{
				if (_trDrone.localPosition.y <= 0.001f)
				{
					DroneState_Ready();
					_rbDrone.drag = ((10 - _SimulationManager._nDrag) * 2) + 2;
					_eDroneState = EDroneState.READY;
				}
			}
		}
	}


	public void Update_Half()
	{
		if (_SimulationManager._nBG != 3) // Soccer
		{
			return;
		}


		// Each half arms one scoring flag; a goal clears it, so a drone must return to the other
		// half before it can score again at that end.
		if (_trDrone.localPosition.z >= 500f)
		{
			_bReady1 = true;
		}
		else
		{
			_bReady2 = true;
		}
	}





	public void DroneState_Ready()
	{
		// Pending volume ramps are cancelled first so an old fade-in cannot fight the fade-out.
		CancelInvoke("DroneVolumeUp");
		CancelInvoke("DroneVolumeDown");
		DroneVolumeDown();
		_goHalo[0].SetActive(false);
		_goHalo[1].SetActive(false);
		_goHalo[2].SetActive(false);
		_goHalo[3].SetActive(false);
		_goPropellerS[0].SetActive(false);
		_goPropellerS[1].SetActive(false);
		_goPropellerS[2].SetActive(false);
		_goPropellerS[3].SetActive(false);
		_goPropeller[0].SetActive(true);
		_goPropeller[1].SetActive(true);
		_goPropeller[2].SetActive(true);
		_goPropeller[3].SetActive(true);
		// Blade angles are randomised only when coming from a flying state, so the stopped
		// propellers do not all line up.
		if (_eDroneState != EDroneState.READY && _eDroneState != EDroneState.TAKEOFF_S)
		{
			_goPropeller[0].transform.localEulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
			_goPropeller[1].transform.localEulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
			_goPropeller[2].transform.localEulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
			_goPropeller[3].transform.localEulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
		}
	}

	void DroneState_Fly()
	{
		// Playback starts before the fade-in, because DroneVolumeDown stops the source at zero.
		if (_audFly.isPlaying == false)
		{
			_audFly.Play();
		}


		CancelInvoke("DroneVolumeUp");
		CancelInvoke("DroneVolumeDown");
		DroneVolumeUp();
		_goHalo[0].SetActive(true);
		_goHalo[1].SetActive(true);
		_goHalo[2].SetActive(true);
		_goHalo[3].SetActive(true);
		_goPropellerS[0].SetActive(true);
		_goPropellerS[1].SetActive(true);
		_goPropellerS[2].SetActive(true);
		_goPropellerS[3].SetActive(true);
		_goPropeller[0].SetActive(false);
		_goPropeller[1].SetActive(false);
		_goPropeller[2].SetActive(false);
		_goPropeller[3].SetActive(false);
	}

	void DroneVolumeUp()
	{
		// Raises volume by 0.1 every 0.02 s until it reaches 0.2.
		_audFly.volume = _audFly.volume + 0.1f;

		if (_audFly.volume < 0.2f)
		{
			Invoke("DroneVolumeUp", 0.02f);
		}
	}

	void DroneVolumeDown()
	{
		// Lowers volume by 0.1 every 0.02 s, then stops playback once it reaches zero.
		_audFly.volume = _audFly.volume - 0.1f;

		if (_audFly.volume > 0)
		{
			Invoke("DroneVolumeDown", 0.02f);
		}
		else
		{
			_audFly.Stop();
		}
	}





	void FixedUpdate()
	{
		FixedUpdate_AddForce();
	}


	void FixedUpdate_AddForce()
	{
		if (_SimulationManager._nBG == 2)
		{
			if (!_SimulationManager._bGameMode) // Maze Game
			{
				return;
			}
		}



		// Modes A to D choose which stick axis drives lift, forward and back, sideways and turn.
		switch (_SimulationManager._eControlMode)
		{
			case EMode.A:
				_fUpDn = _fControl_R_Y;
				_fFwBw = _fControl_L_Y;
				_fLR = _fControl_R_X;
				_fTurn = _fControl_L_X;
				break;

			case EMode.B:
				_fUpDn = _fControl_L_Y;
				_fFwBw = _fControl_R_Y;
				_fLR = _fControl_R_X;
				_fTurn = _fControl_L_X;
				break;

			case EMode.C:
				_fUpDn = _fControl_R_Y;
				_fFwBw = _fControl_L_Y;
				_fLR = _fControl_L_X;
				_fTurn = _fControl_R_X;
				break;

			case EMode.D:
				_fUpDn = _fControl_L_Y;
				_fFwBw = _fControl_R_Y;
				_fLR = _fControl_L_X;
				_fTurn = _fControl_R_X;
				break;
		}

		// _fUpDnOrigin is taken before scaling. The other axes are multiplied by _nForce × 0.3, so
		// _nForce 5 scales them by 1.5.
		_fUpDnOrigin = _fUpDn * 2;
		_fUpDn = _fUpDn * (_SimulationManager._nForce * 0.3f);
		_fFwBw = _fFwBw * (_SimulationManager._nForce * 0.3f);
		_fLR = _fLR * (_SimulationManager._nForce * 0.3f);
		_fTurn = _fTurn * (_SimulationManager._nForce * 0.3f);

		// On the ground, non-CoDrone2 drones keep only vertical input so they can lift off;
		// CoDrone2 gets no input until TAKEOFF.
		if (_eDroneState == EDroneState.READY && _main._eCurDroneType[0] != EDroneType.CODRONE2)
		{
			_fFwBw = 0;
			_fLR = 0;
			_fTurn = 0;
		}
		else if (_eDroneState == EDroneState.READY || _eDroneState == EDroneState.TAKEOFF_S)
		{
			if (_main._eCurDroneType[0] == EDroneType.CODRONE2)
			{
				_fUpDn = 0;
				_fFwBw = 0;
				_fLR = 0;
				_fTurn = 0;
			}
		}

		// The climb, landing and stop states replace stick lift with fixed values, and STOP also
		// zeroes the horizontal axes.
		if (_eDroneState == EDroneState.TAKEOFF)
		{
			_fUpDn = 63;
		}

		if (_eDroneState == EDroneState.LANDING)
		{
			_fUpDn = -27.000002f;
			if (_main._eCurDroneType[0] != EDroneType.CODRONE2)
			{
				_fFwBw = 0;
				_fLR = 0;
				_fTurn = 0;
			}
		}

		if (_eDroneState == EDroneState.STOP)
		{
			_fUpDn = -63;
			_fFwBw = 0;
			_fLR = 0;
			_fTurn = 0;
		}


		// Tilt targets are a quarter of the horizontal force. The smoothing closes 10 × dt of the
		// gap per step, so with dt 0.02 the tilt moves 20% of the way each step.
		_fAngFB = _fFwBw * 0.25f;
		_fAngLR = _fLR * 0.25f;
		_fCurAngFB = _fCurAngFB + ((_fAngFB - _fCurAngFB) * Time.deltaTime) * 10;
		_fCurAngLR = _fCurAngLR + ((_fAngLR - _fCurAngLR) * Time.deltaTime) * 10;
		_v3Drone_Up = _trUp.position - _trDrone.position;
		_v3Drone_Left = _trLeft.position - _trDrone.position;
		_v3Drone_Forward = _trForward.position - _trDrone.position;

		_rbDrone.AddForce(_v3Drone_Up * (_fUpDn * Time.fixedDeltaTime * 1500), ForceMode.Force);

		if (_SimulationManager._nBG == 3)
		{
			// In soccer, turning torque is 40 times stronger.
			_rbDrone.AddTorque(_trDrone.up * ((_fTurn * Time.fixedDeltaTime) * 0.0007f) * 40, ForceMode.Force);
		}
		else
		{
			_rbDrone.AddTorque(_trDrone.up * ((_fTurn * Time.fixedDeltaTime) * 0.0007f), ForceMode.Force);
		}

		if (!_SimulationManager._bIsRC)
		{
			// Without RC mode, forces follow world axes times _fAbolute. The absolute inner
			// transform cancels the drone's yaw so the tilt is drawn in world directions.
			_rbDrone.AddForce(Vector3.forward * 0.003333f * ((_fFwBw * Time.fixedDeltaTime) * 1800) * _fAbolute, ForceMode.Force);
			_rbDrone.AddForce(Vector3.left * 0.003333f * ((-_fLR * Time.fixedDeltaTime) * 1800) * _fAbolute, ForceMode.Force);
			_trDroneInnerAbsolute.localEulerAngles = new Vector3(_fCurAngFB, -_trDrone.localEulerAngles.y, -_fCurAngLR);
			_trDroneInner.localEulerAngles = new Vector3(0, _trDrone.localEulerAngles.y, 0);
		}
		else
		{
			// RC mode pushes along the drone's own forward and left vectors and tilts the inner
			// model in its local frame.
			_rbDrone.AddForce((_v3Drone_Forward * (_fFwBw * Time.fixedDeltaTime) * 1800), ForceMode.Force);
			_rbDrone.AddForce((_v3Drone_Left * (_fLR * Time.fixedDeltaTime) * 1800), ForceMode.Force);
			_trDroneInnerAbsolute.localEulerAngles = new Vector3(0, 0, 0);
			_trDroneInner.localEulerAngles = new Vector3(_fCurAngFB, 0, -_fCurAngLR);
		}

		// Trim offsets act only once the drone is off the ground or climbing; Z and Y are negated,
		// while X and roll are applied as given.
		if (_eDroneState != EDroneState.READY && _eDroneState != EDroneState.TAKEOFF_S)
		{
			_rbDrone.AddForce(_v3Drone_Up * (0 - _SimulationManager._nOffsetZ) * 0.25f * Time.fixedDeltaTime * 1500, ForceMode.Force);
			_rbDrone.AddTorque(_trDrone.up * ((_SimulationManager._nOffsetRoll * 0.25f) * Time.fixedDeltaTime) * 0.0007f, ForceMode.Force);
			_rbDrone.AddForce((_v3Drone_Forward * (0 - _SimulationManager._nOffsetY) * 0.25f * Time.fixedDeltaTime * 1800), ForceMode.Force);
			_rbDrone.AddForce((_v3Drone_Left * (_SimulationManager._nOffsetX) * 0.25f * Time.fixedDeltaTime * 1800), ForceMode.Force);
		}

		if (_SimulationManager._bIsWind)
		{
			if (_eDroneState != EDroneState.READY && _eDroneState != EDroneState.TAKEOFF_S)
			{
				// Wind is applied as a raw force each step, but only while the drone is airborne.
				_rbDrone.AddForce(_SimulationManager._v3WindPower, ForceMode.Force);
			}
		}
	}



	void LateUpdate()
	{
		LateUpdate_LimitPos();
		LateUpdate_DronePosY0();
		LateUpdate_CheckDamege();
	}

	void LateUpdate_LimitPos()
	{
		// The arena is x ±500 and z 0..1000. A drone that crosses a wall is put back 10 units
		// inside, for example x 503 becomes 490, the wall flashes, the hit sound plays and damage
		// rises.
		if (_trDrone.localPosition.x > 500)
		{
			_trDrone.localPosition = new Vector3(490, _trDrone.localPosition.y, _trDrone.localPosition.z);
			_SimulationManager._alpWall_R.FlashIcon2();
			_audHit.Play();
			_nDamage++;
		}
		else if (_trDrone.localPosition.x < -500)
		{
			_trDrone.localPosition = new Vector3(-490, _trDrone.localPosition.y, _trDrone.localPosition.z);
			_SimulationManager._alpWall_L.FlashIcon2();
			_audHit.Play();
			_nDamage++;
		}

		if (_trDrone.localPosition.z > 1000)
		{
			_trDrone.localPosition = new Vector3(_trDrone.localPosition.x, _trDrone.localPosition.y, 990);
			_SimulationManager._alpWall_F.FlashIcon2();
			_audHit.Play();
			_nDamage++;
		}
		else if (_trDrone.localPosition.z < 0)
		{
			_trDrone.localPosition = new Vector3(_trDrone.localPosition.x, _trDrone.localPosition.y, 10);
			_SimulationManager._alpWall_B.FlashIcon2();
			_audHit.Play();
			_nDamage++;
		}

		// While flying below height 3 with no vertical input, an upward push scaled by (10 -
		// _nDrag) keeps the drone off the floor.
		if (_trDrone.localPosition.y < 3 && _fUpDn == 0 && _eDroneState == EDroneState.FLY)
		{
			_rbDrone.AddForce(_v3Drone_Up * Time.fixedDeltaTime * 2000 * (10 - _SimulationManager._nDrag), ForceMode.Force);
		}
	}

	void LateUpdate_CheckDamege()
	{
		if (_nDamage == 0)
		{
			return;
		}

		// Damage decays by one point per 0.3 s of accumulated time; twelve quick hits leave 12,
		// which is above 10, so a flying drone starts to land.
		_fDamegeTime = _fDamegeTime + Time.deltaTime;

		if (_nDamage > 0 && _fDamegeTime > 0.3f)
		{
			_nDamage = _nDamage - 1;
			_fDamegeTime = 0;
		}

		if (_nDamage > 10 && _eDroneState == EDroneState.FLY)
		{
			Start_Landing();
		}
	}


	void LateUpdate_DronePosY0()
	{
		// The ground marker copies the drone's X and Z at a fixed height of -2.5.
		_trDroneY0.localPosition = new Vector3(_trDrone.localPosition.x, -2.5f, _trDrone.localPosition.z);

		if (_trHeightLine == null)
		{
			return;
		}


		// The line is first parked at Y 1000. Outside soccer it is then placed at the drone's
		// screen point, and the sprite height becomes the screen-space gap between drone and
		// marker.
		_trHeightLine.localPosition = new Vector3(0, 1000, 0);

		if (_SimulationManager._nBG == 3)
		{
		}
		else
		{
			_trHeightLine.localPosition = _SimulationManager._camMainCam1.WorldToScreenPoint(_trDrone.position);
			_sprHeightLine.height = (int)(_trHeightLine.localPosition.y - _SimulationManager._camMainCam1.WorldToScreenPoint(_trDroneY0.position).y);
		}
	}


	public void Reset()
	{
		_fControl_R_Y = 0;
		_fControl_L_Y = 0;
		_fControl_R_X = 0;
		_fControl_L_X = 0;
		// Reset calls DroneState_Ready before setting READY, so a drone reset mid-flight also gets
		// the ground visuals and random blade angles.
		DroneState_Ready();
		_eDroneState = EDroneState.READY;
		_trDrone.localPosition = new Vector3(0, 0, 100);
		_trDrone.localEulerAngles = Vector3.zero;
		_fCurAngFB = 0;
		_fCurAngLR = 0;
		_fAngFB = 0;
		_fAngLR = 0;
		_trDroneInnerAbsolute.localEulerAngles = Vector3.zero;
		_trDroneInner.localEulerAngles = Vector3.zero;
		// Both velocities are cleared so the old motion does not carry over to the reset position.
		_rbDrone.angularVelocity = Vector3.zero;
		_rbDrone.velocity = Vector3.zero;
	}





	void OnTriggerStay(Collider other)
	{
		// Touching a back zone sets 99, which blocks the front-zone checks below from setting 10
		// or 20.
		if (other.tag == "Soccer1B")  // White
		{
			_nGol = 99;                  // 골대 바로 뒤에 놓이면 0.1초 후 골대 안에 닿였다고 판정됨
		}
		else if (other.tag == "Soccer2B") // Blue
		{
			_nGol = 99;                  // 골대 바로 뒤에 놓이면 0.1초 후 골대 안에 닿였다고 판정됨
		}


		if (_nGol != 99)
		{
			if (other.tag == "Soccer1A")      // White
			{
				_nGol = 10;
			}
			else if (other.tag == "Soccer2A") // Blue
			{
				_nGol = 20;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// A goal needs the front zone touched first (10 or 20), then entry into the same goal's
		// back zone, with the half flag armed. Soccer1B counts for blue and Soccer2B for white.
		if (_nGol == 10 && other.tag == "Soccer1B" && _bReady1 == true)   // Blue
		{
			_SimulationManager.GetPointSoccerBlue();
			_bReady1 = false;

			if (_nDroneNumber == 3)
			{
				_SimulationManager._scr1Point3.FlashIcon();
				_SimulationManager._scrCN_1Point3.FlashIcon();
			}
			else if (_nDroneNumber == 4)
			{
				_SimulationManager._scr1Point4.FlashIcon();
				_SimulationManager._scrCN_1Point4.FlashIcon();
			}
		}
		else if (_nGol == 20 && other.tag == "Soccer2B" && _bReady2 == true)   // White
		{
			_SimulationManager.GetPointSoccerWhite();
			_bReady2 = false;

			if (_nDroneNumber == 1)
			{
				_SimulationManager._scr1Point1.FlashIcon();
				_SimulationManager._scrCN_1Point1.FlashIcon();
			}
			else if (_nDroneNumber == 2)
			{
				_SimulationManager._scr1Point2.FlashIcon();
				_SimulationManager._scrCN_1Point2.FlashIcon();
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Leaving any trigger clears the contact state, so the front zone must be touched again
		// before a goal can count.
		_nGol = 0;
	}
}
