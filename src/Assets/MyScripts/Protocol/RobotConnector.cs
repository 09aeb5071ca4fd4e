using UnityEngine;

// The link to a CoDrone (Petrone) through the BLE link dongle, and to a Drone Fighter, on a serial port.
public class RobotConnector : SerialConnector
{
	// One drone found by the dongle's scan.
	public class Device
	{
		public string	DeviceName		= string.Empty;
		public int		DeviceNumber	= 0xFF;
		public int		Rssi;
	}

	public EDroneType	_eCurDroneType	= EDroneType.CODRONE;

	public Device[]		Devices			= { new Device(), new Device(), new Device(), new Device(), new Device(), new Device() };
	public int			ConnectOk;
	public int			LinkStateConnected;
	public int			LinkStateDisconnect;
	public int			Scanning;
	public int			ScanStop;
	public int			FirmwareMainVersion;
	public int			FirmwareSubVersion;

	public State		State;
	public MotorBase[]	Motor			= new MotorBase[4];
	public int			AccX, AccY, AccZ;
	public int			GyroRoll, GyroPitch, GyroYaw;
	public int			AngleRoll, AnglePitch, AngleYaw;
	public int			FlowX, FlowY;
	public int			Pressure, PressureTemperature;
	public int			RangeBottom;
	public int			TrimRoll, TrimPitch, TrimYaw, TrimThrottle;
	public int			TrimRollSet, TrimPitchSet, TrimYawSet, TrimThrottleSet;
	public int			TrimSet;
	public int			initTrim;

	// Drone Fighter
	public int			_nBattery;
	public int			_nEnergy;
	public int			_nMissile;
	public int			_nFlightStatus;
	public int			_nTeam;

	public void BleDiscovery() { }
	public void BleConnect(int p_nIndex) { }
	public void BleDisconnect() { }
	public void SerialWriteBle(int p_nRoll, int p_nPitch, int p_nYaw, int p_nThrottle) { }
	public void SerialWrite(int p_nRoll, int p_nPitch, int p_nYaw, int p_nThrottle, int p_nEvent) { }
	public void TakeOff() { }
	public void Landing() { }
	public void Stop() { }
	public void Abort_TakeOff() { }
	public void SetPetroneMode(int p_nMode) { }
	public void SetTrim() { }
	public void SetGyro() { }
	public void SetLedAll(int p_nEyeMode, int p_nEyeR, int p_nEyeG, int p_nEyeB, int p_nEyeInterval, int p_nArmMode, int p_nArmR, int p_nArmG, int p_nArmB, int p_nArmInterval) { }
	public void send(int p_nRequest) { }
	public void GetFlow() { }
	public void GetImu() { }
	public void MiniGameOn() { }
	public void MiniGameOff() { }
}
