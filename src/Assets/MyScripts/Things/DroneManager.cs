using UnityEngine;

// The scene's one holder of drone values for the info screens (DeviceValues, MiniMapEvent).
public class DroneManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so if the scene holds more than one DroneManager, the last to wake is the one
	/// used.
	/// </summary>
	public static DroneManager	Instance;

	public DeviceValue[]	ValueDroneImage	= new DeviceValue[1];
	public DeviceValue[]	ValueDroneUI	= new DeviceValue[3];
	public bool				isMiniGameBallMapDisable;

	// Degrees of lean before the ball map counts the drone as leaning.
	public int				_nLeanAngle		= 15;
	main					_main;

	void Awake()
	{
		Instance = this;
	}

	// The counts the connected drone reports.
	public void SetCount(Protocol.Count p_Count)
	{
		// Indexed by EDroneUI, so ValueDroneUI needs at least three entries.
		ValueDroneUI[(int)DeviceData.EDroneUI.COUNT_TAKE_OFF].value = p_Count.countTakeOff;
		ValueDroneUI[(int)DeviceData.EDroneUI.COUNT_LANDING].value = p_Count.countLanding;
		ValueDroneUI[(int)DeviceData.EDroneUI.COUNT_ACCIDENT].value = p_Count.countAccident;
	}

	// Which way the first drone leans: roll left/right, pitch front (up) / back (down), the corners, or none.
	public int GetEventBallMiniGame()
	{
		// main is found on the first call only; if the scene has no main, the next line throws.
		if (_main == null)
			_main = FindObjectOfType<main>();

		// A CoDrone II is read through _RobotConnector2; every other type is read through
		// _RobotConnector.
		int nRoll = _main._eCurDroneType[0] == EDroneType.CODRONE2 ? _main._RobotConnector2[0].motion.angleRoll : _main._RobotConnector[0].AngleRoll;
		int nPitch = _main._eCurDroneType[0] == EDroneType.CODRONE2 ? _main._RobotConnector2[0].motion.anglePitch : _main._RobotConnector[0].AnglePitch;
		// The comparisons are strict: with _nLeanAngle 15, a roll of exactly 15 still counts as
		// level.
		bool bLeft = nRoll < -_nLeanAngle, bRight = nRoll > _nLeanAngle;
		bool bFront = nPitch > _nLeanAngle, bBack = nPitch < -_nLeanAngle;

		// Roll is checked first; front or back alone is returned only when roll is within range.
		if (bLeft)
			return bFront ? DeviceData.L_LEFT_UP : bBack ? DeviceData.L_LEFT_DOWN : DeviceData.L_LEFT;
		if (bRight)
			return bFront ? DeviceData.L_RIGHT_UP : bBack ? DeviceData.L_RIGHT_DOWN : DeviceData.L_RIGHT;
		if (bFront)
			return DeviceData.L_FRONT;
		if (bBack)
			return DeviceData.L_BACK;
		return DeviceData.L_NONE;
	}

	// None of the devices this program reads reports the wall buttons (R_1_ON … R_R_ON).
	public int GetEventWallMiniGame()
	{
		// This always returns R_NONE.
		return DeviceData.R_NONE;
	}
}

public static class DeviceData
{
	public const int	L_NONE			= 0;
	public const int	L_LEFT			= 1;
	public const int	L_LEFT_UP		= 2;
	public const int	L_LEFT_DOWN		= 3;
	public const int	L_RIGHT			= 4;
	public const int	L_RIGHT_UP		= 5;
	public const int	L_RIGHT_DOWN	= 6;
	public const int	L_FRONT			= 7;
	public const int	L_BACK			= 8;

	public const int	R_NONE			= 0;
	public const int	R_1_ON			= 1;
	public const int	R_2_ON			= 2;
	public const int	R_3_ON			= 3;
	public const int	R_R_ON			= 4;

	public enum EDroneImage
	{
		BASE,
		UPDATE,
	}

	public enum EDroneUI
	{
		COUNT_TAKE_OFF,
		COUNT_LANDING,
		COUNT_ACCIDENT,
	}
}
