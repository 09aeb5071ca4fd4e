/*
 * Shows live telemetry from one of two drone connectors on a sensor dashboard, choosing the
 * connector each frame from `_main._eCurDroneType[0]`. Update refreshes trims, optical flow
 * markers, motor readouts, motion gauges and range and pressure labels in that order. The detail
 * toggles share one set of flags. `ChangeDetailSensor` copies these flags onto `_RobotConnector20`
 * and the highlight sprites. A 40-slot buffer smooths the bottom range reading, and the same
 * buffer is used to notice when that reading stops changing. Slider and button callbacks send LED
 * colours and drive an altitude target box.
 */
using UnityEngine;

public class CoDronSensorManager : MonoBehaviour
{
	/// <summary>
	/// Ring buffer of bottom-range samples that is averaged into `_nTotalRangeBottom`. The
	/// stuck-sensor check in `Update_ShowPressure` compares 39 adjacent pairs, which matches this
	/// length of 40.
	/// </summary>
	public int[]			_nRangeBottom	= new int[40];
	
	/// <summary>
	/// True while no detail view is selected. Each detail toggle clears it when switching on and
	/// sets it again when switching off.
	/// </summary>
	public bool				_bIsAllSensor	= true;

	public main 				_main;
	public MiniGameManager		_MiniGameManager;

	// CoDrone Setting
	public RobotConnector 		_RobotConnector0;  // CoDron
	public RobotConnector2 		_RobotConnector20;  // CoDron2
	
	public UILabel				_lblTrim_Roll;
	public UILabel				_lblTrim_Pitch;
	public UILabel				_lblTrim_Yaw;
	public UILabel				_lblTrim_Throttle;

	public UISlider				_slRed;
	public UISlider				_slGreen;
	public UISlider				_slBlue;
	
	public UILabel				_lblMotorFL;
	public UILabel				_lblMotorFR;
	public UILabel				_lblMotorBL;
	public UILabel				_lblMotorBR;
	
	public UILabel				_lblRotationFL;
	public UILabel				_lblRotationFR;
	public UILabel				_lblRotationBL;
	public UILabel				_lblRotationBR;
	
	public AutoRotate			_rotRotorFL;
	public AutoRotate			_rotRotorFR;
	public AutoRotate			_rotRotorBL;
	public AutoRotate			_rotRotorBR;
	
	public Transform			_trImageFlow;
	public Transform			_trImageFlowX;
	public Transform			_trImageFlowY;
	/// <summary>
	/// Flow marker offsets, kept roughly within -48..50 so the markers stay inside the flow box.
	/// </summary>
	[HideInInspector] public int	_nFlowX;
	[HideInInspector] public int	_nFlowY;
	
	public Transform			_trAccX;
	public Transform			_trAccY;
	public Transform			_trAccZ;
	
	public Transform			_trAngX;
	public Transform			_trAngY;
	public Transform			_trAngZ;
	
	public Transform			_trGyrX;
	public Transform			_trGyrY;
	public Transform			_trGyrZ;
	
	public UISprite 			_sprWarningBatt;
	public UILabel				_lblTemperature;
	public UILabel				_lblPressure;
	public UILabel				_lblBottom;
	public UILabel				_lblFront;
	public UILabel				_lblLeft;
	public UILabel				_lblRight;
	public UISprite				_sprFront;
	public UISprite				_sprLeft;
	public UISprite				_sprRight;
	
	/// <summary>
	/// Rounded mean of `_nRangeBottom`, in the buffer's stored units.
	/// </summary>
	[HideInInspector] public int	_nTotalRangeBottom;
	/// <summary>
	/// Index of the next buffer slot to write, wrapping to 0 after the last slot.
	/// </summary>
	[HideInInspector] public int	_nRangeBottomCount;
	/// <summary>
	/// Number of equal adjacent pairs in the buffer. 39 means every sample is identical.
	/// </summary>
	[HideInInspector] public int	_nChangeCheckCount;
	/// <summary>
	/// Cleared by `NoBottomSensor` after the buffer stays unchanged for 2 s, and set again when any
	/// sample differs.
	/// </summary>
	[HideInInspector] public bool 	_bIsBottomSensor;

	public GameObject			_goBottomSensorBox;
	public bool					_bIsBottomSensorControll;
	public UIScrollBar			_scrAltSlide;
	public UILabel				_lblAlt;
	/// <summary>
	/// Target altitude in cm chosen with `_scrAltSlide`, between 10 and 150.
	/// </summary>
	[HideInInspector] public int	_nTargetAlt;
	
	// 상세보기
	[HideInInspector] public bool	_bIsDetailImageFlow;
	[HideInInspector] public bool	_bIsDetailRange;
	[HideInInspector] public bool	_bIsDetailAxis;
	[HideInInspector] public bool	_bIsDetailSensor;
	public UISprite				_sprDetailImageFlow;
	public UISprite				_sprDetailDetailRange;
	public UISprite				_sprDetailDetailAxis;
	public UISprite				_sprDetailDetailSensor;
	
	void Start()
	{
		// Hides the box, then pushes the initial flags (only `_bIsAllSensor` true) to the sprites
		// and the connector.
		_goBottomSensorBox.SetActive( false );
		ChangeDetailSensor();
	}
	
	/// <summary>
	/// Slider values 0..1 become 0..255 by flooring, e.g. 0.5 gives floor(127.5) = 127. The
	/// non-CODRONE2 path passes the same RGB twice in `SetLedAll`, together with fixed extra
	/// arguments.
	/// </summary>
	public void ChangeLED()
	{
		if( _main._eCurDroneType[0] == EDroneType.CODRONE2 )
		{
			_RobotConnector20.lightSend		= 3;
			_RobotConnector20.lightRed 		= (byte)Mathf.Floor( _slRed.value * 255 );
			_RobotConnector20.lightGreen   	= (byte)Mathf.Floor( _slGreen.value * 255 );
			_RobotConnector20.lightBlue    	= (byte)Mathf.Floor( _slBlue.value * 255 );
		}
		else
		{
			_RobotConnector0.SetLedAll( 17, (int)Mathf.Floor( _slRed.value * 255 ), (int)Mathf.Floor( _slGreen.value * 255 ), (int)Mathf.Floor( _slBlue.value * 255 ), 255, 65, (int)Mathf.Floor( _slRed.value * 255 ), (int)Mathf.Floor( _slGreen.value * 255 ), (int)Mathf.Floor( _slBlue.value * 255 ), 255 );
		}
	}
	
	/// <summary>
	/// Cancels a `ChangeLED` still pending from an earlier release, so only the last release within
	/// 0.1 s sends a colour.
	/// </summary>
	public void PressLED()
	{
		CancelInvoke( "ChangeLED" );
	}
	
	public void ReleaseLED()
	{
		Invoke( "ChangeLED", 0.1f );
	}
	
	/// <summary>
	/// Switching a view on clears the other three views and the all-sensor flag and stops the mini
	/// game. Switching it off returns to the all-sensor view.
	/// </summary>
	public void OnOffDetailImageFlow()
	{
		_bIsDetailImageFlow = !_bIsDetailImageFlow;
		if( _bIsDetailImageFlow )
		{
			_bIsAllSensor		= false;
			_bIsDetailRange		= false;
			_bIsDetailAxis		= false;
			_bIsDetailSensor	= false;
			_MiniGameManager.MiniGame_Off();
		}
		else
		{
			_bIsAllSensor		= true;
		}
		
		ChangeDetailSensor();
	}
	
	public void OnOffDetailRange()
	{
		_bIsDetailRange = !_bIsDetailRange;
		if( _bIsDetailRange )
		{
			_bIsAllSensor		= false;
			_bIsDetailImageFlow	= false;
			_bIsDetailAxis		= false;
			_bIsDetailSensor	= false;
			_MiniGameManager.MiniGame_Off();
		}
		else
		{
			_bIsAllSensor		= true;
		}
		
		ChangeDetailSensor();
	}
	
	/// <summary>
	/// Unlike the other three toggles, this one leaves the mini game running when switched on.
	/// </summary>
	public void OnOffDetailAxis()
	{
		_bIsDetailAxis = !_bIsDetailAxis;
		if( _bIsDetailAxis )
		{
			_bIsAllSensor		= false;
			_bIsDetailImageFlow	= false;
			_bIsDetailRange		= false;
			_bIsDetailSensor	= false;
		}
		else
		{
			_bIsAllSensor		= true;
		}
		
		ChangeDetailSensor();
	}
	
	public void OnOffDetailSensor()
	{
		_bIsDetailSensor = !_bIsDetailSensor;
		if( _bIsDetailSensor )
		{
			_bIsAllSensor		= false;
			_bIsDetailImageFlow	= false;
			_bIsDetailRange		= false;
			_bIsDetailAxis		= false;
			_MiniGameManager.MiniGame_Off();
		}
		else
		{
			_bIsAllSensor		= true;
		}
		
		ChangeDetailSensor();
	}
	
	/// <summary>
	/// Applies the flags to the sprites and to `_RobotConnector20` whatever the current drone type
	/// is.
	/// </summary>
	void ChangeDetailSensor()
	{
		_sprDetailImageFlow.enabled		= _bIsDetailImageFlow;
		_sprDetailDetailRange.enabled	= _bIsDetailRange;
		_sprDetailDetailAxis.enabled	= _bIsDetailAxis;
		_sprDetailDetailSensor.enabled	= _bIsDetailSensor;
		
		_RobotConnector20._bIsDetailImageFlow	= _bIsDetailImageFlow;
		_RobotConnector20._bIsDetailRange		= _bIsDetailRange;
		_RobotConnector20._bIsDetailAxis 		= _bIsDetailAxis;
		_RobotConnector20._bIsDetailSensor 		= _bIsDetailSensor;
		_RobotConnector20._bIsAllSensor 		= _bIsAllSensor;
	}
	
	void Update() 
	{
		Update_ShowTrim();
		Update_ShowImageFlow();
		Update_ShowMotorSensor();
		Update_ShowMeasurement();
		Update_ShowPressure();
		Update_Key_Func();
	}
	
	public void Update_ShowTrim()
	{
		if( _main._eCurDroneType[0] != EDroneType.CODRONE2 )
		{
			_lblTrim_Roll.text			= _RobotConnector0.TrimRoll.ToString();
			_lblTrim_Pitch.text			= _RobotConnector0.TrimPitch.ToString();
			_lblTrim_Yaw.text			= _RobotConnector0.TrimYaw.ToString();
			_lblTrim_Throttle.text		= _RobotConnector0.TrimThrottle.ToString();
		}
		else
		{
			_lblTrim_Roll.text			= _RobotConnector20.trim.roll.ToString();
			_lblTrim_Pitch.text			= _RobotConnector20.trim.pitch.ToString();
			_lblTrim_Yaw.text			= _RobotConnector20.trim.yaw.ToString();
			_lblTrim_Throttle.text		= _RobotConnector20.trim.throttle.ToString();
		}
	}
	
	/// <summary>
	/// On CODRONE2 the flow is accumulated: each frame subtracts the reading times 0.1 (rounded),
	/// with connector x feeding `_nFlowY` and y feeding `_nFlowX`. Values then wrap by 100, e.g. 45
	/// minus -8 gives 53, which becomes -47.
	/// </summary>
	void Update_ShowImageFlow()
	{
		if( _main._eCurDroneType[0] == EDroneType.CODRONE2 && ( _bIsDetailImageFlow || _bIsAllSensor ) )
		{
			_nFlowY = _nFlowY - (int)Mathf.Round( _RobotConnector20.flow.x * 0.1f );
			_nFlowX = _nFlowX - (int)Mathf.Round( _RobotConnector20.flow.y * 0.1f );
			
			if( _nFlowX < -48 )
				_nFlowX = _nFlowX + 100;
			else if( _nFlowX > 50 )
				_nFlowX = _nFlowX - 100;
				
			if( _nFlowY < -48 )
				_nFlowY = _nFlowY + 100;
			else if( _nFlowY > 50 )
				_nFlowY = _nFlowY - 100;
		}
		else if( _main._eCurDroneType[0] != EDroneType.CODRONE2 )
		{			
			// Other drones use the absolute flow modulo 100, then shift it by ±50. For example,
			// 230 gives 30 and then -20. A value of 0 gives -50, which is replaced by -48 so the
			// result matches the wrap range above.
			_nFlowX = (int)Mathf.Round( _RobotConnector0.FlowX % 100 );
			_nFlowY= (int)Mathf.Round( _RobotConnector0.FlowY % 100 );
			
			if( _nFlowX < 0 ) {
				_nFlowX	= _nFlowX + 50;
			} else {
				_nFlowX	= _nFlowX - 50;
			}
			
			if( _nFlowX == -50 )
				_nFlowX = -48;
			
			
			if( _nFlowY < 0 ) {
				_nFlowY	= _nFlowY + 50;
			} else {
				_nFlowY	= _nFlowY - 50;
			}
			
			if( _nFlowY == -50 )
				_nFlowY = -48;
			
		}
		
		// Offsets are negated before positioning. The X marker runs along y = 50 and the Y marker
		// along x = -50.
		_trImageFlowX.localPosition = new Vector3( -_nFlowX, 50, 0 );
		_trImageFlowY.localPosition = new Vector3( -50, -_nFlowY, 0 );
	}
	
	/// <summary>
	/// Always reads `_RobotConnector0`, whatever the drone type. Labels show forward plus reverse.
	/// Back-left reads `Motor[3]` and back-right reads `Motor[2]`.
	/// </summary>
	void Update_ShowMotorSensor()
	{
		_lblMotorFL.text		= ( _RobotConnector0.Motor[0].forward + _RobotConnector0.Motor[0].reverse ).ToString();
		_lblMotorFR.text		= ( _RobotConnector0.Motor[1].forward + _RobotConnector0.Motor[1].reverse ).ToString();
		_lblMotorBL.text		= ( _RobotConnector0.Motor[3].forward + _RobotConnector0.Motor[3].reverse ).ToString();
		_lblMotorBR.text		= ( _RobotConnector0.Motor[2].forward + _RobotConnector0.Motor[2].reverse ).ToString();
		
		// When forward dominates, FL and BR show CW and FR and BL show CCW. CW maps to rotor speed
		// -200 and CCW to 200. A tie shows "-" and stops the rotor.
		if( _RobotConnector0.Motor[0].forward > _RobotConnector0.Motor[0].reverse )
		{
			_lblRotationFL.text = "CW";
			_rotRotorFL._Speed = -200;
		}
		else if( _RobotConnector0.Motor[0].forward < _RobotConnector0.Motor[0].reverse )
		{
			_lblRotationFL.text = "CCW";
			_rotRotorFL._Speed = 200;
		}
		else if( _RobotConnector0.Motor[0].forward == _RobotConnector0.Motor[0].reverse )
		{
			_lblRotationFL.text = "-";
			_rotRotorFL._Speed = 0;
		}

		if( _RobotConnector0.Motor[1].forward > _RobotConnector0.Motor[1].reverse )
		{
			_lblRotationFR.text = "CCW";
			_rotRotorFR._Speed = 200;
		}
		else if( _RobotConnector0.Motor[1].forward < _RobotConnector0.Motor[1].reverse )
		{
			_lblRotationFR.text = "CW";
			_rotRotorFR._Speed = -200;
		}
		else if( _RobotConnector0.Motor[1].forward == _RobotConnector0.Motor[1].reverse )
		{
			_lblRotationFR.text = "-";
			_rotRotorFR._Speed = 0;
		}
		
		if( _RobotConnector0.Motor[3].forward > _RobotConnector0.Motor[3].reverse )
		{
			_lblRotationBL.text = "CCW";
			_rotRotorBL._Speed = 200;
		}
		else if( _RobotConnector0.Motor[3].forward < _RobotConnector0.Motor[3].reverse )
		{
			_lblRotationBL.text = "CW";
			_rotRotorBL._Speed = -200;
		}
		else if( _RobotConnector0.Motor[3].forward == _RobotConnector0.Motor[3].reverse )
		{
			_lblRotationBL.text = "-";
			_rotRotorBL._Speed = 0;
		}

		if( _RobotConnector0.Motor[2].forward > _RobotConnector0.Motor[2].reverse )
		{
			_lblRotationBR.text = "CW";
			_rotRotorBR._Speed = -200;
		}
		else if( _RobotConnector0.Motor[2].forward < _RobotConnector0.Motor[2].reverse )
		{
			_lblRotationBR.text = "CCW";
			_rotRotorBR._Speed = 200;
		}
		else if( _RobotConnector0.Motor[2].forward == _RobotConnector0.Motor[2].reverse )
		{
			_lblRotationBR.text = "-";
			_rotRotorBR._Speed = 0;
		}
	}
	
	void Update_ShowMeasurement()
	{
		// Acceleration becomes the X scale of a bar, clamped to ±0.5. With the 0.005 factor,
		// readings beyond ±100 saturate.
		if( _main._eCurDroneType[0] == EDroneType.CODRONE2 )
		{
			float fAccX = _RobotConnector20.motion.accX * 0.005f;
			float fAccY = _RobotConnector20.motion.accY * 0.005f;
			float fAccZ = _RobotConnector20.motion.accZ * 0.005f;
			
			if( fAccX > 0.5f )
				fAccX = 0.5f;
			else if( fAccX < -0.5f )
				fAccX = -0.5f;
			
			if( fAccY > 0.5f )
				fAccY = 0.5f;
			else if( fAccY < -0.5f )
				fAccY = -0.5f;
			
			if( fAccZ > 0.5f )
				fAccZ = 0.5f;
			else if( fAccZ < -0.5f )
				fAccZ = -0.5f;
			
			_trAccX.localScale = new Vector3( fAccX, 1, 1 );
			_trAccY.localScale = new Vector3( fAccY, 1, 1 );
			_trAccZ.localScale = new Vector3( fAccZ, 1, 1 );
			
			// Pitch and roll are negated for screen rotation. Yaw is used as is here, but negated
			// on the other branch.
			_trAngX.localEulerAngles = new Vector3( 0, 0, -_RobotConnector20.motion.anglePitch );
			_trAngY.localEulerAngles = new Vector3( 0, 0, -_RobotConnector20.motion.angleRoll );
			_trAngZ.localEulerAngles = new Vector3( 0, 0, _RobotConnector20.motion.angleYaw );
			
			_trGyrX.localEulerAngles = new Vector3( 0, 0, _RobotConnector20.motion.gyroPitch / -10f );
			_trGyrY.localEulerAngles = new Vector3( 0, 0, _RobotConnector20.motion.gyroRoll / -10f );
			// The two minus signs cancel, so yaw rate turns by +gyroYaw/10 while pitch and roll
			// turn by -1/10 of their rate.
			_trGyrZ.localEulerAngles = new Vector3( 0, 0, -_RobotConnector20.motion.gyroYaw / -10f );
		}
		else
		{
			// With the 0.00025 factor, readings beyond ±2000 saturate the bars.
			float fAccX = _RobotConnector0.AccX * 0.00025f;
			float fAccY = _RobotConnector0.AccY * 0.00025f;
			float fAccZ = _RobotConnector0.AccZ * 0.00025f;
			
			if( fAccX > 0.5f )
				fAccX = 0.5f;
			else if( fAccX < -0.5f )
				fAccX = -0.5f;
			
			if( fAccY > 0.5f )
				fAccY = 0.5f;
			else if( fAccY < -0.5f )
				fAccY = -0.5f;
			
			if( fAccZ > 0.5f )
				fAccZ = 0.5f;
			else if( fAccZ < -0.5f )
				fAccZ = -0.5f;
			
			_trAccX.localScale = new Vector3( fAccX, 1, 1 );
			_trAccY.localScale = new Vector3( fAccY, 1, 1 );
			_trAccZ.localScale = new Vector3( fAccZ, 1, 1 );
			
			_trAngX.localEulerAngles = new Vector3( 0, 0, -_RobotConnector0.AnglePitch );
			_trAngY.localEulerAngles = new Vector3( 0, 0, -_RobotConnector0.AngleRoll );
			_trAngZ.localEulerAngles = new Vector3( 0, 0, -_RobotConnector0.AngleYaw );
			
			_trGyrX.localEulerAngles = new Vector3( 0, 0, _RobotConnector0.GyroPitch / -182.044f );
			_trGyrY.localEulerAngles = new Vector3( 0, 0, _RobotConnector0.GyroRoll / -182.044f );
			_trGyrZ.localEulerAngles = new Vector3( 0, 0, _RobotConnector0.GyroYaw / -182.044f );
		}
	}
	
	void Update_ShowPressure()
	{
		if( _main._eCurDroneType[0] == EDroneType.CODRONE2 )
		{
			_lblTemperature.text	= ((int)_RobotConnector20.altitude.temperature).ToString() + " ℃";
			// Dividing by 101325 (the standard atmosphere in pascals) means a reading of 101325
			// shows 1.000000.
			_lblPressure.text		= string.Format( "{0:f6}", _RobotConnector20.altitude.pressure / 101325 );
			
			// Uses `rangeHeight` unless it is zero; the DIY flag forces `rangeHeight` even at
			// zero. Otherwise it falls back to altitude. Either is stored ×1000, e.g. 0.5 becomes
			// 500.
			if( _RobotConnector20.altitude.rangeHeight != 0 || _main._bCoDroneDIY == true )
			{
				_nRangeBottom[_nRangeBottomCount] 	= (int)(_RobotConnector20.altitude.rangeHeight * 1000 );
			}
			else
			{
				_nRangeBottom[_nRangeBottomCount] 	= (int)(_RobotConnector20.altitude.altitude * 1000 );
			}
			
			_nTotalRangeBottom = 0;
			foreach( int f in _nRangeBottom )
				_nTotalRangeBottom = _nTotalRangeBottom + f;
			
			// Averages all 40 slots, including ones not yet written, so the value ramps up over
			// the first 40 frames. Switching source mixes both kinds of samples until the buffer
			// refills.
			_nTotalRangeBottom	= (int)Mathf.Round( (float)_nTotalRangeBottom/_nRangeBottom.Length );
			_nRangeBottomCount	= _nRangeBottomCount + 1;
			if( _nRangeBottomCount >= _nRangeBottom.Length )
				_nRangeBottomCount = 0;
			
			
			if( _RobotConnector20.altitude.rangeHeight != 0 || _main._bCoDroneDIY == true )
			{
				// 500 × 0.1 shows "50.0 Cm". The fallback branch shows 2300 × 0.001 as "2.30 m".
				_lblBottom.text			= string.Format( "{0:f1}", _nTotalRangeBottom*0.1f ) + " Cm";
			}
			else
			{
				_lblBottom.text			= string.Format( "{0:f2}", _nTotalRangeBottom*0.001f ) + " m";
			}
			
			
			_lblFront.text			= string.Format( "{0:f1}", _RobotConnector20.range.front*0.1f );
			_lblLeft.text			= string.Format( "{0:f1}", _RobotConnector20.range.left*0.1f );
			_lblRight.text			= string.Format( "{0:f1}", _RobotConnector20.range.right*0.1f );
			
			// A non-positive range shows "-" with a full bar. Otherwise the fill is value/1800,
			// e.g. 900 gives 0.5 and the label shows 90.0.
			if( _RobotConnector20.range.front <= 0 )
			{
				_sprFront.fillAmount= 1f;
				_lblFront.text		= "-";
			}
			else
				_sprFront.fillAmount	= _RobotConnector20.range.front/1800f;
			
			if( _RobotConnector20.range.left <= 0 )
			{
				_sprLeft.fillAmount	= 1f;
				_lblLeft.text		= "-";
			}
			else
				_sprLeft.fillAmount		= _RobotConnector20.range.left/1800f;
			
			if( _RobotConnector20.range.right <= 0 )
			{
				_sprRight.fillAmount= 1f;
				_lblRight.text		= "-";
			}
			else
				_sprRight.fillAmount	= _RobotConnector20.range.right/1800f;
		}
		else
		{
			// Values above 100 are read as hundredths, e.g. 2512 shows "25.12 ℃". Smaller values
			// are shown raw.
			if( _RobotConnector0.PressureTemperature > 100 )
				_lblTemperature.text	= string.Format( "{0:f2}", _RobotConnector0.PressureTemperature * 0.01f ) + " ℃";
			else
				_lblTemperature.text	= _RobotConnector0.PressureTemperature.ToString() + " ℃";
				
			_lblPressure.text		= string.Format( "{0:f2}", _RobotConnector0.Pressure*0.001f ) + " m";
			// Stores the raw bottom range, later shown ×0.1 with "Cm".
			_nRangeBottom[_nRangeBottomCount] 	= _RobotConnector0.RangeBottom;
					
			_nTotalRangeBottom = 0;
			foreach( int f in _nRangeBottom )
				_nTotalRangeBottom = _nTotalRangeBottom + f;
			
			_nTotalRangeBottom	= (int)Mathf.Round( (float)_nTotalRangeBottom/_nRangeBottom.Length );
			_nRangeBottomCount	= _nRangeBottomCount + 1;
			if( _nRangeBottomCount >= _nRangeBottom.Length )
				_nRangeBottomCount = 0;
			
			_lblBottom.text			= string.Format( "{0:f1}", _nTotalRangeBottom*0.1f ) + " Cm";
			
		}
		// Runs for both drone types. If all 39 neighbour pairs match, `NoBottomSensor` is
		// scheduled for 2 s later unless already pending. Any difference cancels it and marks the
		// sensor present.
		_nChangeCheckCount = 0;
		for( int i = 0 ; i < 39 ; i++ )
		{
			if( _nRangeBottom[i] == _nRangeBottom[i+1] )
				_nChangeCheckCount++;
		}
		
		if( _nChangeCheckCount == 39 )
		{
			if( !IsInvoking( "NoBottomSensor" ) )
				Invoke( "NoBottomSensor", 2 );
		}
		else
		{
			CancelInvoke( "NoBottomSensor" );
			_bIsBottomSensor = true;
		}
	}
	
	/// <summary>
	/// Called only by name through `Invoke`, so renaming it breaks the scheduling string.
	/// </summary>
	public void NoBottomSensor()
	{
		_nChangeCheckCount = 0;
		_bIsBottomSensor = false;
	}
	
	/// <summary>
	/// Only CODRONE2 drones that are not marked MINI get the altitude box.
	/// </summary>
	public void OnOff_BottomSensorBox()
	{
		if( _main._eCurDroneType[0] != EDroneType.CODRONE2 )
			return;

		if( _main._bCoDroneMINI == true ) 
			return;
		
		if( _goBottomSensorBox.activeSelf )
		{
			Off_BottomSensorBox();
		}
		else
		{
			On_BottomSensorBox();
		}
	}
	
	public void On_BottomSensorBox()
	{
		// Clearing the flag first makes the toggle always switch the detail sensor view on. That
		// clears the other views and stops the mini game.
		_bIsDetailSensor = false;
		OnOffDetailSensor();
		
		_goBottomSensorBox.SetActive( true );
		_bIsBottomSensorControll = true;
		// Starts the slider at the current averaged height in cm, mapped from 10..150 to 0..1,
		// e.g. 80 cm gives (80 - 10)/140 = 0.5.
		_scrAltSlide.value = ( _nTotalRangeBottom*0.1f - 10 ) / 140;
	}
	
	public void Off_BottomSensorBox()
	{
		_goBottomSensorBox.SetActive( false );
		_bIsBottomSensorControll = false;
	}
	
	public void ChangeAltSlide()
	{
		// Inverse of the mapping in `On_BottomSensorBox`, floored, e.g. 0.5 gives 80 cm.
		_nTargetAlt				= (int)Mathf.Floor( _scrAltSlide.value * 140 + 10 );
		_lblAlt.text				= _nTargetAlt.ToString() + " Cm";
	}
	
	void Update_Key_Func()
	{		
		// F1 sets the connector's Count field to 3 on each key press.
		if( Input.GetKeyDown(KeyCode.F1) )
		{
			_RobotConnector20.Count = 3;
		}
		
	}
	
	public void Show_Count( uint p_System, uint p_Time, int p_TakeOff, int p_Landing, int p_Accident )
	{
		// `p_Time` is read as seconds and shown as mm:ss, e.g. 125 gives "02:05". Minutes are not
		// capped, so 3600 shows "60:00".
		float fCount			= p_Time;
		string strMin = string.Format( "{0:d2}", (int)(Mathf.Floor(fCount/60) ) );
		string strSec = string.Format( "{0:d2}", (int)(Mathf.Floor(fCount-Mathf.Floor(fCount/60)*60) ) );
		
		_main._lblCount.text	= "F. " + strMin + ":" + strSec
								+ "     T. " + p_TakeOff.ToString()
								+ "     L. " + p_Landing.ToString()
								+ "     A. " + p_Accident.ToString();
	}
}
