/*
 * Runs the link to the drone through its controller's serial port, one pass per Update while the
 * port is open. Each pass reads and parses incoming frames, then sends the stick packet from
 * quad8. It then sends one copy of each command whose counter is still above zero, and ends with
 * one telemetry request picked in turn. Parse stores each answer in the matching public struct
 * field, and the flight counts are also handed to CoDronSensorManager and, if present,
 * DroneManager.
 */
using System.Collections.Generic;
using UnityEngine;

// The link to a CoDrone II, DIY or MINI through its controller's USB serial port.
// Frame: 0A 55, dataType, length, from, to, payload, CRC16 (low byte first) over the four header bytes and the payload.
public class RobotConnector2 : SerialConnector
{
	/// <summary>
	/// Every frame sent here carries these two bytes as its from and to addresses (see Send below).
	/// </summary>
	const byte	ADDRESS_APP			= 0x70;
	const byte	ADDRESS_DRONE		= 0x10;

	const byte	TYPE_REQUEST		= 0x04;
	const byte	TYPE_CONTROL		= 0x10;
	const byte	TYPE_COMMAND		= 0x11;
	const byte	TYPE_LIGHTMODE		= 0x21;
	const byte	TYPE_STATE			= 0x40;
	const byte	TYPE_POSITION		= 0x42;
	const byte	TYPE_ALTITUDE		= 0x43;
	const byte	TYPE_MOTION			= 0x44;
	const byte	TYPE_RANGE			= 0x45;
	const byte	TYPE_COUNT			= 0x50;
	const byte	TYPE_TRIM			= 0x52;
	const byte	TYPE_FLOW			= 0x5A;

	/// <summary>
	/// These command codes go as the first payload byte of a TYPE_COMMAND frame, and the option
	/// byte follows them.
	/// </summary>
	const byte	COMMAND_CONTROLSPEED	= 0x04;
	const byte	COMMAND_CLEARBIAS		= 0x05;
	const byte	COMMAND_FLIGHTEVENT		= 0x07;

	/// <summary>
	/// Sent every frame as it stands, each axis cast straight to a byte.
	/// </summary>
	public Controls.Quad8		quad8;

	public Protocol.State		state;
	public Protocol.Trim		trim;
	public Protocol.Motion		motion;
	public Protocol.Altitude	altitude;
	public Protocol.Range		range;
	public Protocol.Position	position;
	public Protocol.Flow		flow;

	// Each counter asks for its command to be sent that many times.
	public int	takeoffPressed;
	public int	landingPressed;
	public int	stopPressed;
	public int	trimPressed;
	public int	clearbiasPressed;
	public int	SpeedPressed;
	public int	Flip_Front, Flip_Back, Flip_Left, Flip_Right;
	public int	lightSend;
	public int	Count;

	public int	trimRoll, trimPitch, trimYaw, trimThrottle;
	public int	_nSpeed		= 1;
	public int	lightRed, lightGreen, lightBlue;

	public bool	_bIsAllSensor;
	public bool	_bIsDetailAxis;
	public bool	_bIsDetailImageFlow;
	public bool	_bIsDetailRange;
	public bool	_bIsDetailSensor;

	/// <summary>
	/// Position in the request rotation; Update advances it before use.
	/// </summary>
	int					_nRequest;
	/// <summary>
	/// Looked up on the first count answer and kept after that.
	/// </summary>
	CoDronSensorManager	_CoDronSensorManager;

	void Update()
	{
		// While the port is closed nothing is read or sent, so the counters stay pending until it
		// opens.
		if (_opened == false)
			return;

		Read();
		Receive(4);

		// The stick packet goes out every frame, even when nothing has changed.
		Send(TYPE_CONTROL, (byte)quad8.roll, (byte)quad8.pitch, (byte)quad8.yaw, (byte)quad8.throttle);

		// Counters are checked in this fixed order, and several different commands can go out in
		// the same frame.
		if (Pressed(ref takeoffPressed))
			Send(TYPE_COMMAND, COMMAND_FLIGHTEVENT, (byte)FlightEvents.Type.TakeOff);
		if (Pressed(ref landingPressed))
			Send(TYPE_COMMAND, COMMAND_FLIGHTEVENT, (byte)FlightEvents.Type.Landing);
		if (Pressed(ref stopPressed))
			Send(TYPE_COMMAND, COMMAND_FLIGHTEVENT, (byte)FlightEvents.Type.Stop);
		if (Pressed(ref Flip_Front))
			Send(TYPE_COMMAND, COMMAND_FLIGHTEVENT, (byte)FlightEvents.Type.FlipFront);
		if (Pressed(ref Flip_Back))
			Send(TYPE_COMMAND, COMMAND_FLIGHTEVENT, (byte)FlightEvents.Type.FlipRear);
		if (Pressed(ref Flip_Left))
			Send(TYPE_COMMAND, COMMAND_FLIGHTEVENT, (byte)FlightEvents.Type.FlipLeft);
		if (Pressed(ref Flip_Right))
			Send(TYPE_COMMAND, COMMAND_FLIGHTEVENT, (byte)FlightEvents.Type.FlipRight);
		if (Pressed(ref clearbiasPressed))
			Send(TYPE_COMMAND, COMMAND_CLEARBIAS, 0);
		if (Pressed(ref SpeedPressed))
			Send(TYPE_COMMAND, COMMAND_CONTROLSPEED, (byte)_nSpeed);
		// The trim is sent as four 16-bit values built by Shorts.
		if (Pressed(ref trimPressed))
			Send(TYPE_TRIM, Shorts(trimRoll, trimPitch, trimYaw, trimThrottle));
		if (Pressed(ref lightSend))
			Send(TYPE_LIGHTMODE, (byte)Light.Drone.Mode.Type.BodyHold, 0, 0, (byte)lightRed, (byte)lightGreen, (byte)lightBlue);
		if (Pressed(ref Count))
			Send(TYPE_REQUEST, TYPE_COUNT);

		// One telemetry request a frame, in turn among what the shown views need.
		List<byte> lstRequest = new List<byte> { TYPE_STATE, TYPE_TRIM };
		if (_bIsAllSensor || _bIsDetailAxis)
			lstRequest.Add(TYPE_MOTION);
		if (_bIsAllSensor || _bIsDetailSensor || _bIsDetailRange)
			lstRequest.Add(TYPE_ALTITUDE);
		if (_bIsAllSensor || _bIsDetailRange)
			lstRequest.Add(TYPE_RANGE);
		if (_bIsAllSensor || _bIsDetailImageFlow)
		{
			lstRequest.Add(TYPE_POSITION);
			lstRequest.Add(TYPE_FLOW);
		}
		// The index is taken modulo the current list size. From the start value 0 the first
		// request is TYPE_TRIM, then TYPE_STATE. When a view flag changes the size, the rotation
		// can repeat or skip a type once.
		_nRequest = (_nRequest + 1) % lstRequest.Count;
		Send(TYPE_REQUEST, lstRequest[_nRequest]);
	}

	/// <summary>
	/// A positive counter is used up by one and reports true. Zero or negative leaves it unchanged
	/// and reports false.
	/// </summary>
	static bool Pressed(ref int p_nCount)
	{
		if (p_nCount <= 0)
			return false;
		p_nCount = p_nCount - 1;
		return true;
	}

	void Send(byte p_Type, params byte[] p_Data)
	{
		// Header: type, payload length (cast to a byte), then app and drone addresses; the base
		// Send is handed the header and the payload.
		Send(new byte[] { p_Type, (byte)p_Data.Length, ADDRESS_APP, ADDRESS_DRONE }, p_Data);
	}

	protected override void Parse(byte p_Type, byte[] p_Data)
	{
		switch (p_Type)
		{
			case TYPE_STATE:
				// Each answer type is decoded with Read and its own size and overwrites the
				// matching field. Only the count answer checks its length here first.
				state = Read<Protocol.State>(p_Data, 8);
				break;
			case TYPE_TRIM:
				trim = Read<Protocol.Trim>(p_Data, 8);
				break;
			case TYPE_MOTION:
				motion = Read<Protocol.Motion>(p_Data, 18);
				break;
			case TYPE_ALTITUDE:
				altitude = Read<Protocol.Altitude>(p_Data, 16);
				break;
			case TYPE_RANGE:
				range = Read<Protocol.Range>(p_Data, 12);
				break;
			case TYPE_POSITION:
				position = Read<Protocol.Position>(p_Data, 12);
				break;
			case TYPE_FLOW:
				flow = Read<Protocol.Flow>(p_Data, 8);
				break;
			case TYPE_COUNT:
				// A count payload shorter than 14 bytes is dropped.
				if (p_Data.Length < 14)
					break;
				Protocol.Count count = Read<Protocol.Count>(p_Data, 14);
				if (_CoDronSensorManager == null)
					_CoDronSensorManager = FindObjectOfType<CoDronSensorManager>();
				_CoDronSensorManager.Show_Count(count.timeSystem, count.timeFlight, count.countTakeOff, count.countLanding, count.countAccident);
				// The counts still reach the sensor panel when there is no DroneManager instance.
				if (DroneManager.Instance != null)
					DroneManager.Instance.SetCount(count);
				break;
		}
	}
}
