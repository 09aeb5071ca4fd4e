// Stand-in for a CoDrone II (devices stand-in, see Device.cs) reached through its controller's USB port at 57600:
// Drone 4 frames. It keeps its flight mode, battery (drains while flying), trims, control speed, headless mode,
// body LED colour, flight counts, and an attitude, height and position that follow the control sticks (on the
// ground, the attitude it is tilted to by hand: "tilt ROLL PITCH" on its console); it answers
// each request with that state and acknowledges every other packet addressed to it. Stick packets are printed when
// the sticks change and telemetry requests are not printed, so the console stays readable at 60 packets a second.
using System;
using System.Collections.Generic;

public class CoDrone2 : Device
{
	const byte	ADDRESS_DRONE	= 0x10;
	const byte	ADDRESS_APP		= 0x70;

	// Flight modes (Mode.Flight.Type).
	public const byte	READY	= 0x10;
	public const byte	TAKEOFF	= 0x12;
	public const byte	FLIGHT	= 0x13;
	public const byte	LANDING	= 0x14;
	public const byte	FLIP	= 0x15;

	public byte		ModeFlight		= READY;
	public byte		ControlSpeed	= 1;
	public byte		Headless		= 2;
	public float	Battery			= 100f;
	public short[]	Trim			= new short[4];
	public byte[]	Light			= new byte[3];
	public sbyte[]	Sticks			= new sbyte[4];	// roll, pitch, yaw, throttle
	public float	Height, X, Y, Yaw;
	public int		Flips;
	public float	HandRoll, HandPitch;	// the attitude it is held at by hand while on the ground ("tilt ROLL PITCH")

	float	_fTimeSystem, _fTimeFlight, _fFlip;
	int		_nTakeOff, _nLanding, _nAccident;

	public CoDrone2() : base(true)
	{
	}

	float Roll	{ get { return Flying ? Sticks[0] * 0.3f : HandRoll; } }
	float Pitch	{ get { return Flying ? Sticks[1] * 0.3f : HandPitch; } }
	bool Flying	{ get { return ModeFlight != READY; } }

	protected override void Receive(byte p_Type, byte p_To, byte[] p_Payload, ushort p_Crc)
	{
		if (p_To != ADDRESS_DRONE)
			return;

		if (p_Type == 0x04 && p_Payload.Length == 1)
		{
			if (p_Payload[0] == 0x50)
				Log.WriteLine("request: flight counts");
			Answer(p_Payload[0]);
			return;
		}

		if (p_Type == 0x10 && p_Payload.Length == 4)
		{
			TakeSticks(Sticks, p_Payload);
		}
		else if (p_Type == 0x11 && p_Payload.Length == 2)
		{
			Execute(p_Payload[0], p_Payload[1]);
		}
		else if (p_Type == 0x52 && p_Payload.Length == 8)
		{
			for (int i = 0; i < 4; i++)
				Trim[i] = (short)SerialConnector.S16(p_Payload, i);
			Log.WriteLine("trim: roll {0} pitch {1} yaw {2} throttle {3}", Trim[0], Trim[1], Trim[2], Trim[3]);
		}
		else if (p_Type == 0x21 && p_Payload.Length == 6)
		{
			Array.Copy(p_Payload, 3, Light, 0, 3);
			Log.WriteLine("light: mode 0x{0:X2} colour {1} {2} {3}", p_Payload[0], Light[0], Light[1], Light[2]);
		}
		else
		{
			Log.WriteLine("packet 0x{0:X2} of {1} bytes", p_Type, p_Payload.Length);
		}

		List<byte> ack = new List<byte>();
		Put(ack, (long)(_fTimeSystem * 1000), 8);
		ack.Add(p_Type);
		Put(ack, p_Crc, 2);
		Send(0x02, ADDRESS_DRONE, ADDRESS_APP, ack.ToArray());
	}

	void Execute(byte p_Command, byte p_Option)
	{
		if (p_Command == 0x07)
		{
			Log.WriteLine("flight event 0x{0:X2}", p_Option);
			if (p_Option == 0x11 && ModeFlight == READY)
			{
				ModeFlight = TAKEOFF;
				_nTakeOff++;
			}
			else if (p_Option == 0x12 && Flying)
			{
				ModeFlight = LANDING;
			}
			else if (p_Option == 0x10)
			{
				Stop();
			}
			else if (p_Option >= 0x14 && p_Option <= 0x17 && ModeFlight == FLIGHT)
			{
				ModeFlight = FLIP;
				_fFlip = 0.5f;
				Flips++;
			}
			else if (p_Option == 0xA0)
			{
				Yaw = 0f;
			}
		}
		else if (p_Command == 0x01)
		{
			Log.WriteLine("stop");
			Stop();
		}
		else if (p_Command == 0x03)
		{
			Log.WriteLine("headless {0}", p_Option);
			Headless = p_Option;
		}
		else if (p_Command == 0x04 && p_Option >= 1 && p_Option <= 3)
		{
			Log.WriteLine("control speed {0}", p_Option);
			ControlSpeed = p_Option;
		}
		else if (p_Command == 0x05 || p_Command == 0x06)
		{
			Log.WriteLine(p_Command == 0x05 ? "clear bias and trim" : "clear trim");
			Trim = new short[4];
		}
		else
		{
			Log.WriteLine("command 0x{0:X2} 0x{1:X2}", p_Command, p_Option);
		}
	}

	protected override bool Typed(string[] p_strWords)
	{
		if (p_strWords.Length != 3 || p_strWords[0] != "tilt")
			return false;
		HandRoll = float.Parse(p_strWords[1]);
		HandPitch = float.Parse(p_strWords[2]);
		return true;
	}

	void Stop()
	{
		if (Height > 0.3f)
			_nAccident++;
		ModeFlight = READY;
		Height = 0f;
	}

	protected override void Tick(float p_fSeconds)
	{
		_fTimeSystem += p_fSeconds;
		if (Flying == false)
			return;

		_fTimeFlight += p_fSeconds;
		Battery = Math.Max(0f, Battery - p_fSeconds / 4f);

		if (ModeFlight == TAKEOFF)
		{
			Height += 0.8f * p_fSeconds;
			if (Height >= 0.8f)
				ModeFlight = FLIGHT;
		}
		else if (ModeFlight == LANDING)
		{
			Height -= 0.5f * p_fSeconds;
			if (Height <= 0f)
			{
				Height = 0f;
				ModeFlight = READY;
				_nLanding++;
			}
		}
		else
		{
			_fFlip -= p_fSeconds;
			if (ModeFlight == FLIP && _fFlip <= 0f)
				ModeFlight = FLIGHT;
			Height = Math.Min(2f, Math.Max(0.1f, Height + Sticks[3] / 100f * 0.5f * p_fSeconds));
			X += Sticks[1] / 100f * 0.5f * p_fSeconds;
			Y -= Sticks[0] / 100f * 0.5f * p_fSeconds;
			Yaw += Sticks[2] / 100f * 90f * p_fSeconds;
		}
	}

	void Answer(byte p_Type)
	{
		List<byte> data = new List<byte>();
		switch (p_Type)
		{
			case 0x40:
				data.AddRange(new byte[] { 0x10, ModeFlight, 0x10, 0x10, Headless, ControlSpeed, 0x01, (byte)Math.Ceiling(Battery) });
				break;
			case 0x41:
				Put(data, (short)Roll, 2);
				Put(data, (short)Pitch, 2);
				Put(data, (short)Yaw, 2);
				break;
			case 0x42:
				Put(data, X);
				Put(data, Y);
				Put(data, Height);
				break;
			case 0x43:
				Put(data, 25f);
				Put(data, 101325f - Height * 12f);
				Put(data, Height);
				Put(data, Height);
				break;
			case 0x44:
				foreach (float value in new[] { -Pitch * 10f, Roll * 10f, 1000f, Sticks[0] * 10f, Sticks[1] * 10f, Flying ? Sticks[2] * 10f : 0f, Roll, Pitch, Yaw })
					Put(data, (short)value, 2);
				break;
			case 0x45:
				foreach (float value in new[] { 2f - Y, 2f - X, 2f + Y, 2f + X, 2.5f - Height })
					Put(data, (short)Math.Min(2000f, Math.Max(0f, value * 1000f)), 2);
				Put(data, (short)(Height * 1000f), 2);
				break;
			case 0x50:
				Put(data, (long)_fTimeSystem, 4);
				Put(data, (long)_fTimeFlight, 4);
				Put(data, _nTakeOff, 2);
				Put(data, _nLanding, 2);
				Put(data, _nAccident, 2);
				break;
			case 0x52:
				foreach (short value in Trim)
					Put(data, value, 2);
				break;
			case 0x5A:
				Put(data, Flying ? Sticks[1] * 0.5f : 0f);
				Put(data, Flying ? -Sticks[0] * 0.5f : 0f);
				break;
			default:
				Log.WriteLine("request for 0x{0:X2}, which this drone does not have", p_Type);
				return;
		}
		Send(p_Type, ADDRESS_DRONE, ADDRESS_APP, data.ToArray());
	}
}
