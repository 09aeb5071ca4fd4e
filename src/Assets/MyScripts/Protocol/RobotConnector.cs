using UnityEngine;

// The link to a CoDrone (Petrone) through the BLE link dongle, and to a Drone Fighter, on a serial port.
// CoDrone frame: 0A 55, dataType, length, payload, CRC16 (low byte first) over dataType, length and payload.
// send(n) asks for telemetry by the program's own numbers, as main.ContinuousSend uses them: 9 the state (battery,
// flight/drive mode), 20 the sensor panel's data in turn (IMU, pressure, range, motors), 14 the flight trim,
// asked while the motors read zero: on the ground, where trims are changed.
// The firmware version is UpdateInformation's imageVersion: main version in its high byte, sub version in its low byte.
// Drone Fighter: framed as the Petrone link frames it.
// SerialWrite sends Control (0x10, 5 bytes): roll, pitch, yaw, throttle s8 (-100..100) and the event byte main passes.
// The drone answers each with its state (0x31, 5 bytes): team (0 red, 1 blue), flight status (1 flying), energy
// (0-6), battery (0-200), missiles (0-10). A first control packet with no sticks and no event is sent on connecting.
public class RobotConnector : SerialConnector
{
	const byte	TYPE_CONTROL			= (byte)DataType.Control;
	const byte	TYPE_COMMAND			= (byte)DataType.Command;
	const byte	TYPE_LEDMODECOLOR2		= (byte)DataType.LedModeColor2;
	const byte	TYPE_STATE				= (byte)DataType.State;
	const byte	TYPE_ATTITUDE			= (byte)DataType.Attitude;
	const byte	TYPE_TRIMFLIGHT			= (byte)DataType.TrimFlight;
	const byte	TYPE_IMURAWANDANGLE		= (byte)DataType.ImuRawAndAngle;
	const byte	TYPE_PRESSURE			= (byte)DataType.Pressure;
	const byte	TYPE_IMAGEFLOW			= (byte)DataType.ImageFlow;
	const byte	TYPE_MOTOR				= (byte)DataType.Motor;
	const byte	TYPE_RANGE				= 0x57;
	const byte	TYPE_UPDATELOOKUPTARGET	= 0x90;
	const byte	TYPE_UPDATEINFORMATION	= 0x91;
	const byte	TYPE_LINKSTATE			= (byte)DataType.LinkState;
	const byte	TYPE_LINKEVENT			= (byte)DataType.LinkEvent;
	const byte	TYPE_LINKDISCOVERED		= (byte)DataType.LinkDiscoveredDevice;

	// One drone found by the dongle's scan.
	public class Device
	{
		public string	DeviceName		= string.Empty;
		/// <summary>
		/// 0xFF marks an empty slot; BleDiscovery resets every slot to it.
		/// </summary>
		public int		DeviceNumber	= 0xFF;
		public int		Rssi;
	}

	public EDroneType	_eCurDroneType	= EDroneType.CODRONE;

	/// <summary>
	/// There are six slots; a discovered device with an index of 6 or more is dropped.
	/// </summary>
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

	int		_nSensor;
	bool	_bDiscovering;
	bool	_bMiniGame;

	protected override void Connected()
	{
		ConnectOk = 0;
		_bDiscovering = false;				// a scan not sent, or cut short by a disconnect, holds no more
		if (_eCurDroneType == EDroneType.DRONE_FIGHTER)
		{
			// The Drone Fighter skips the link setup below.
			SerialWrite(0, 0, 0, 0, 0);
			return;
		}
		LinkStateConnected = 0;
		LinkStateDisconnect = 0;
		Command(CommandType.LinkModeBroadcast, (int)ModeLinkBroadcast.Active);
		// The link state is requested right after broadcast mode is set, so Link can set the flags
		// from the answer.
		Command(CommandType.Request, TYPE_LINKSTATE);
	}

	void Update()
	{
		if (_opened == false)
			return;

		Read();
		Receive(2);

		if (_bMiniGame)
			Command(CommandType.Request, TYPE_ATTITUDE);
	}

	void Send(byte p_Type, params byte[] p_Data)
	{
		Send(new byte[] { p_Type, (byte)p_Data.Length }, p_Data);
	}

	void Command(CommandType p_Command, int p_nOption)
	{
		Send(TYPE_COMMAND, (byte)p_Command, (byte)p_nOption);
	}

	static sbyte Stick(int p_nValue)
	{
		// The value is clamped before the sbyte cast. 150 is sent as 100; unclamped, 200 would
		// wrap to -56.
		return (sbyte)Mathf.Clamp(p_nValue, -100, 100);
	}

	// Starts a scan unless one is under way; its drones fill Devices.
	public void BleDiscovery()
	{
		// Calling again while a scan is under way does nothing; ScanStop or Connected clears the
		// flag.
		if (_bDiscovering)
			return;
		_bDiscovering = true;
		foreach (Device device in Devices)
		{
			device.DeviceName = string.Empty;
			device.DeviceNumber = 0xFF;
		}
		Command(CommandType.LinkDiscoverStart, 0);
	}

	public void BleConnect(int p_nIndex)
	{
		Command(CommandType.LinkConnect, p_nIndex);
	}

	public void BleDisconnect()
	{
		Command(CommandType.LinkDisconnect, 0);
	}

	public void SerialWriteBle(int p_nRoll, int p_nPitch, int p_nYaw, int p_nThrottle)
	{
		Send(TYPE_CONTROL, (byte)Stick(p_nRoll), (byte)Stick(p_nPitch), (byte)Stick(p_nYaw), (byte)Stick(p_nThrottle));
	}

	public void SerialWrite(int p_nRoll, int p_nPitch, int p_nYaw, int p_nThrottle, int p_nEvent)
	{
		Send(TYPE_CONTROL, (byte)Stick(p_nRoll), (byte)Stick(p_nPitch), (byte)Stick(p_nYaw), (byte)Stick(p_nThrottle), (byte)p_nEvent);
	}

	public void TakeOff()
	{
		Command(CommandType.FlightEvent, (int)FlightEvent.TakeOff);
	}

	public void Landing()
	{
		Command(CommandType.FlightEvent, (int)FlightEvent.Landing);
	}

	public void Stop()
	{
		Command(CommandType.FlightEvent, (int)FlightEvent.Stop);
	}

	// The link dropped: a take-off on its way is called off.
	public void Abort_TakeOff()
	{
		ConnectOk = 0;
	}

	public void SetPetroneMode(int p_nMode)
	{
		Command(CommandType.ModePetrone, p_nMode);
	}

	public void SetTrim()
	{
		// This sends the ...Set values; TrimRoll and the others hold what the drone last reported.
		Send(TYPE_TRIMFLIGHT, Shorts(TrimRollSet, TrimPitchSet, TrimYawSet, TrimThrottleSet));
	}

	public void SetGyro()
	{
		Command(CommandType.ClearGyroBiasAndTrim, 0);
	}

	public void SetLedAll(int p_nEyeMode, int p_nEyeR, int p_nEyeG, int p_nEyeB, int p_nEyeInterval, int p_nArmMode, int p_nArmR, int p_nArmG, int p_nArmB, int p_nArmInterval)
	{
		Send(TYPE_LEDMODECOLOR2, (byte)p_nEyeMode, (byte)p_nEyeR, (byte)p_nEyeG, (byte)p_nEyeB, (byte)p_nEyeInterval,
			(byte)p_nArmMode, (byte)p_nArmR, (byte)p_nArmG, (byte)p_nArmB, (byte)p_nArmInterval);
	}

	public void send(int p_nRequest)
	{
		if (p_nRequest == 9)
		{
			Command(CommandType.Request, TYPE_STATE);
		}
		else if (p_nRequest == 14)
		{
			Command(CommandType.Request, TYPE_TRIMFLIGHT);
		}
		else if (p_nRequest == 20)
		{
			byte[] sensors = { TYPE_IMURAWANDANGLE, TYPE_PRESSURE, TYPE_RANGE, TYPE_MOTOR };
			// The index is advanced before use, so the first call asks for pressure, then range,
			// motor and IMU, in a cycle.
			_nSensor = (_nSensor + 1) % sensors.Length;
			Command(CommandType.Request, sensors[_nSensor]);
		}
	}

	public void GetFlow()
	{
		Command(CommandType.Request, TYPE_IMAGEFLOW);
	}

	public void GetImu()
	{
		Command(CommandType.Request, TYPE_IMURAWANDANGLE);
	}

	// The mini games follow the drone's attitude, asked for every frame while they run.
	public void MiniGameOn()
	{
		_bMiniGame = true;
	}

	public void MiniGameOff()
	{
		_bMiniGame = false;
	}

	static int S32(byte[] p_Data, int p_nIndex)
	{
		// Reads a little-endian 32-bit value from 4-byte slot p_nIndex; slot 2 is bytes 8 to 11.
		return p_Data[p_nIndex * 4] | (p_Data[p_nIndex * 4 + 1] << 8) | (p_Data[p_nIndex * 4 + 2] << 16) | (p_Data[p_nIndex * 4 + 3] << 24);
	}

	protected override void Parse(byte p_Type, byte[] p_Data)
	{
		if (_eCurDroneType == EDroneType.DRONE_FIGHTER)
		{
			// Any valid state answer from a Drone Fighter marks it connected.
			if (p_Type != TYPE_STATE || p_Data.Length < 5)
				return;
			_nTeam = p_Data[0];
			_nFlightStatus = p_Data[1];
			_nEnergy = p_Data[2];
			_nBattery = p_Data[3];
			_nMissile = p_Data[4];
			ConnectOk = 1;
			return;
		}

		switch (p_Type)
		{
			case TYPE_LINKSTATE:
				if (p_Data.Length >= 2)
					Link(p_Data[0] == 4);
				break;
			case TYPE_LINKEVENT:
				if (p_Data.Length < 2)
					break;
				if (p_Data[0] == (byte)EventLink.Scanning)
				{
					Scanning = 1;
				}
				else if (p_Data[0] == (byte)EventLink.ScanStop)
				{
					Scanning = 0;
					ScanStop = 1;
					_bDiscovering = false;
				}
				else if (p_Data[0] == (byte)EventLink.ReadyToControl)
				{
					Link(true);
					Send(TYPE_UPDATELOOKUPTARGET, 1, 0, 0, 0);
				}
				else if (p_Data[0] == (byte)EventLink.Disconnected)
				{
					Link(false);
				}
				break;
			case TYPE_LINKDISCOVERED:
				// At least 28 bytes are needed: the name is bytes 7 to 26, and byte 27 is the
				// RSSI.
				if (p_Data.Length < 28 || p_Data[0] >= Devices.Length)
					break;
				Devices[p_Data[0]].DeviceNumber = p_Data[0];
				Devices[p_Data[0]].DeviceName = System.Text.Encoding.ASCII.GetString(p_Data, 7, 20).TrimEnd('\0');
				Devices[p_Data[0]].Rssi = (ushort)(sbyte)p_Data[27];
				break;
			case TYPE_UPDATEINFORMATION:
				if (p_Data.Length < 11)
					break;
				// Bytes 6 and 7 form imageVersion, low byte first. For example, 05 02 gives main
				// version 2 and sub version 5.
				FirmwareMainVersion = p_Data[7];
				FirmwareSubVersion = p_Data[6];
				break;
			case TYPE_STATE:
				if (p_Data.Length >= 7)
					State = Read<State>(p_Data, 7);
				break;
			case TYPE_ATTITUDE:
				if (p_Data.Length < 6)
					break;
				AngleRoll = S16(p_Data, 0);
				AnglePitch = S16(p_Data, 1);
				AngleYaw = S16(p_Data, 2);
				break;
			case TYPE_TRIMFLIGHT:
				if (p_Data.Length < 8)
					break;
				TrimRoll = S16(p_Data, 0);
				TrimPitch = S16(p_Data, 1);
				TrimYaw = S16(p_Data, 2);
				TrimThrottle = S16(p_Data, 3);
				// Only the first trim answer is copied into the Set values, so edits start from
				// the drone's own trims; later answers leave them alone.
				if (initTrim == 0)
				{
					TrimRollSet = TrimRoll;
					TrimPitchSet = TrimPitch;
					TrimYawSet = TrimYaw;
					TrimThrottleSet = TrimThrottle;
					initTrim = 1;
					TrimSet = 1;
				}
				break;
			case TYPE_IMURAWANDANGLE:
				if (p_Data.Length < 18)
					break;
				AccX = S16(p_Data, 0);
				AccY = S16(p_Data, 1);
				AccZ = S16(p_Data, 2);
				GyroRoll = S16(p_Data, 3);
				GyroPitch = S16(p_Data, 4);
				GyroYaw = S16(p_Data, 5);
				AngleRoll = S16(p_Data, 6);
				AnglePitch = S16(p_Data, 7);
				AngleYaw = S16(p_Data, 8);
				break;
			case TYPE_PRESSURE:
				if (p_Data.Length < 16)
					break;
				// Slots 2 and 3 cover bytes 8 to 15, which is why 16 bytes are required.
				PressureTemperature = S32(p_Data, 2);
				Pressure = S32(p_Data, 3);
				break;
			case TYPE_IMAGEFLOW:
				if (p_Data.Length < 8)
					break;
				FlowX = S32(p_Data, 0);
				FlowY = S32(p_Data, 1);
				break;
			case TYPE_MOTOR:
				if (p_Data.Length < 16)
					break;
				for (int i = 0; i < 4; i++)
				{
					// Motor i's forward value is at 16-bit slot 2i and its reverse at 2i + 1; for
					// motor 1 that is bytes 4 to 7.
					Motor[i].forward = (ushort)S16(p_Data, i * 2);
					Motor[i].reverse = (ushort)S16(p_Data, i * 2 + 1);
				}
				break;
			case TYPE_RANGE:
				if (p_Data.Length >= 12)
					RangeBottom = (ushort)S16(p_Data, 5);
				break;
		}
	}

	// The link to a drone is up (ready to control) or down.
	void Link(bool p_bConnected)
	{
		LinkStateConnected = p_bConnected ? 1 : 0;
		// ConnectOk is read here before it is overwritten below. A drop sets the flag only if the
		// link was up, and the flag stays set until Connected clears it.
		LinkStateDisconnect = p_bConnected ? 0 : LinkStateDisconnect | ConnectOk;
		ConnectOk = p_bConnected ? 1 : 0;
	}
}
