// Stand-in for the CoDrone BLE link dongle with three CoDrones nearby (devices stand-in, see Device.cs), 115200,
// Petrone link frames. The dongle scans (Scanning, one discovered device per drone, ScanStop after 1.6 s, not
// serving the line meanwhile), links to the drone picked by index and passes the rest on to it. The linked drone
// keeps its flight/drive mode, flight mode, battery (drains while flying), trims, LED colours and an attitude, height
// and motors that follow the sticks (on the ground, the attitude it is tilted to by hand: "tilt ROLL PITCH"), and
// answers requests with them. "drop" on the console drops the link; it comes back when the program connects again. Stick packets are printed when they change, requests are not.
using System;
using System.Collections.Generic;
using System.Text;

public class CoDrone : Device
{
	static readonly string[]	Names	= { "PETRONE 7A21", "PETRONE 5C03", "PETRONE 91F4" };
	static readonly sbyte[]		Rssis	= { -48, -63, -77 };

	// The linked drone's index, or -1.
	public int		Linked		= -1;
	public byte		ModePetrone	= 0x10;
	public byte		ModeFlight	= 1;	// ModeFlight: 1 Ready, 2 TakeOff, 3 Flight, 6 Landing
	public float	Battery		= 100f;
	public short[]	Trim		= new short[4];
	public byte[]	Led			= new byte[10];
	public sbyte[]	Sticks		= new sbyte[4];	// roll, pitch, yaw, throttle
	public float	Height, Yaw;
	public int		GyroResets;
	public float	HandRoll, HandPitch;	// the attitude it is held at by hand while on the ground ("tilt ROLL PITCH")

	float	_fTime, _fScan = -1f;

	public CoDrone() : base(false)
	{
	}

	bool Flying	{ get { return ModeFlight != 1; } }

	protected override void Receive(byte p_Type, byte p_To, byte[] p_Payload, ushort p_Crc)
	{
		if (_fScan >= 0f)
			return;

		if (p_Type == 0x10 && p_Payload.Length == 4)
		{
			if (Linked < 0)
				return;
			TakeSticks(Sticks, p_Payload);
			return;
		}
		if (p_Type == 0x11 && p_Payload.Length == 2 && p_Payload[0] == 0x90)
		{
			Answer(p_Payload[1]);
			return;
		}

		if (p_Type == 0x11 && p_Payload.Length == 2)
			Execute(p_Payload[0], p_Payload[1]);
		else if (p_Type == 0x35 && p_Payload.Length == 8 && Linked >= 0)
		{
			for (int i = 0; i < 4; i++)
				Trim[i] = (short)SerialConnector.S16(p_Payload, i);
			Log.WriteLine("trim: roll {0} pitch {1} yaw {2} throttle {3}", Trim[0], Trim[1], Trim[2], Trim[3]);
		}
		else if (p_Type == 0x25 && p_Payload.Length == 10 && Linked >= 0)
		{
			Led = p_Payload;
			Log.WriteLine("LEDs: eye mode 0x{0:X2} colour {1} {2} {3}, arm mode 0x{4:X2} colour {5} {6} {7}", Led[0], Led[1], Led[2], Led[3], Led[5], Led[6], Led[7], Led[8]);
		}
		else if (p_Type == 0x90 && p_Payload.Length == 4 && Linked >= 0)
		{
			Log.WriteLine("firmware version asked");
			Send(0x91, new byte[] { 0, 1, 0, 0, 0, 1, 0x05, 0x02, 18, 3, 14 });
			return;
		}
		else
			Log.WriteLine("packet 0x{0:X2} of {1} bytes", p_Type, p_Payload.Length);

		List<byte> ack = new List<byte>();
		Put(ack, (long)(_fTime * 1000), 4);
		ack.Add(p_Type);
		Send(0x02, ack.ToArray());
	}

	void Execute(byte p_Command, byte p_Option)
	{
		switch (p_Command)
		{
			case 0xE0:
				Log.WriteLine("link broadcast mode {0}", p_Option);
				return;
			case 0xE2:
				Log.WriteLine("discover start");
				Event(3);
				_fScan = 0f;
				return;
			case 0xE4:
				Log.WriteLine("connect {0}", p_Option);
				if (p_Option >= Names.Length)
				{
					Event(9);
					return;
				}
				Linked = p_Option;
				foreach (byte eventLink in new byte[] { 6, 7, 24 })
					Event(eventLink);
				return;
			case 0xE5:
				Log.WriteLine("disconnect");
				Drop();
				return;
		}

		if (Linked < 0)
		{
			Log.WriteLine("command 0x{0:X2} with no drone linked", p_Command);
			return;
		}
		if (p_Command == 0x22)
		{
			Log.WriteLine("flight event {0}", p_Option);
			if (p_Option == 1 && Flying == false)
				ModeFlight = 2;
			else if (p_Option == 7 && Flying)
				ModeFlight = 6;
			else if (p_Option == 6)
			{
				ModeFlight = 1;
				Height = 0f;
			}
		}
		else if (p_Command == 0x10)
		{
			Log.WriteLine(p_Option == 0x20 ? "drive mode" : "flight mode");
			ModePetrone = p_Option;
		}
		else if (p_Command == 0x51)
		{
			Log.WriteLine("clear gyro bias and trim");
			Trim = new short[4];
			GyroResets++;
		}
		else
			Log.WriteLine("command 0x{0:X2} 0x{1:X2}", p_Command, p_Option);
	}

	void Event(byte p_EventLink)
	{
		Send(0xE1, new byte[] { p_EventLink, 0 });
	}

	void Drop()
	{
		if (Linked < 0)
			return;
		Linked = -1;
		ModeFlight = 1;
		Height = 0f;
		Event(25);
		Event(26);
	}

	protected override bool Typed(string[] p_strWords)
	{
		if (p_strWords.Length == 3 && p_strWords[0] == "tilt")
		{
			HandRoll = float.Parse(p_strWords[1]);
			HandPitch = float.Parse(p_strWords[2]);
			return true;
		}
		if (p_strWords.Length != 1 || p_strWords[0] != "drop")
			return false;
		Drop();
		return true;
	}

	protected override void Tick(float p_fSeconds)
	{
		_fTime += p_fSeconds;
		if (_fScan >= 0f)
		{
			_fScan += p_fSeconds;
			if (_fScan < 1.6f)
				return;
			_fScan = -1f;
			for (int i = 0; i < Names.Length; i++)
			{
				List<byte> device = new List<byte> { (byte)i, 0x11, 0x22, 0x33, 0x44, 0x55, (byte)i };
				byte[] name = new byte[20];
				Encoding.ASCII.GetBytes(Names[i]).CopyTo(name, 0);
				device.AddRange(name);
				device.Add((byte)Rssis[i]);
				Send(0xE4, device.ToArray());
			}
			Event(4);
			return;
		}
		if (Flying == false)
			return;

		Battery = Math.Max(0f, Battery - p_fSeconds / 4f);
		if (ModeFlight == 2)
		{
			Height += 0.8f * p_fSeconds;
			if (Height >= 0.8f)
				ModeFlight = 3;
		}
		else if (ModeFlight == 6)
		{
			Height -= 0.5f * p_fSeconds;
			if (Height <= 0f)
			{
				Height = 0f;
				ModeFlight = 1;
			}
		}
		else
		{
			Height = Math.Min(2f, Math.Max(0.1f, Height + Sticks[3] / 100f * 0.5f * p_fSeconds));
			Yaw += Sticks[2] / 100f * 90f * p_fSeconds;
		}
	}

	void Answer(byte p_Type)
	{
		List<byte> data = new List<byte>();
		if (p_Type == 0xE0)
		{
			data.AddRange(new byte[] { (byte)(Linked >= 0 ? 4 : 2), 2 });
			Send(p_Type, data.ToArray());
			return;
		}
		if (Linked < 0)
			return;

		float fRoll = Flying ? Sticks[0] * 0.3f : HandRoll, fPitch = Flying ? Sticks[1] * 0.3f : HandPitch;
		int nMotor = Flying ? 1000 + Sticks[3] * 5 : 0;
		switch (p_Type)
		{
			case 0x31:
				data.AddRange(new byte[] { ModePetrone, 0x10, ModeFlight, 1, 1, 1, (byte)Math.Ceiling(Battery) });
				break;
			case 0x32:
				foreach (float value in new[] { fRoll, fPitch, Yaw })
					Put(data, (short)value, 2);
				break;
			case 0x35:
				foreach (short value in Trim)
					Put(data, value, 2);
				break;
			case 0x50:
				foreach (float value in new[] { -fPitch * 200f, fRoll * 200f, 4000f, Sticks[0] * 10f, Sticks[1] * 10f, Sticks[2] * 10f, fRoll, fPitch, Yaw })
					Put(data, (short)value, 2);
				break;
			case 0x51:
				Put(data, 0, 4);
				Put(data, 0, 4);
				Put(data, 2500, 4);
				Put(data, (long)(Height * 1000f), 4);
				break;
			case 0x52:
				Put(data, Flying ? Sticks[0] * 10 : 0, 4);
				Put(data, Flying ? Sticks[1] * 10 : 0, 4);
				break;
			case 0x55:
				for (int i = 0; i < 4; i++)
				{
					Put(data, nMotor, 2);
					Put(data, 0, 2);
				}
				break;
			case 0x57:
				for (int i = 0; i < 5; i++)
					Put(data, 0, 2);
				Put(data, (long)(Height * 1000f), 2);
				break;
			default:
				Log.WriteLine("request for 0x{0:X2}, which this drone does not have", p_Type);
				return;
		}
		Send(p_Type, data.ToArray());
	}

	void Send(byte p_Type, byte[] p_Payload)
	{
		Send(p_Type, 0, 0, p_Payload);
	}
}
