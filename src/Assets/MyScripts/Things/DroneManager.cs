using UnityEngine;

namespace NetProtocol
{
}

// The scene's one holder of drone values for the info screens (DeviceValues, MiniMapEvent).
public class DroneManager : MonoBehaviour
{
	public static DroneManager	Instance;

	public DeviceValue[]	ValueDroneImage	= new DeviceValue[1];
	public DeviceValue[]	ValueDroneUI	= new DeviceValue[3];
	public bool				isMiniGameBallMapDisable;

	void Awake()
	{
		Instance = this;
	}

	public int GetEventBallMiniGame()
	{
		return DeviceData.L_NONE;
	}

	public int GetEventWallMiniGame()
	{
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

// The main menu; session is the page being shown.
public class MainMenuUI : MonoBehaviour
{
	public int	session;
}
