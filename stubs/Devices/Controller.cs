// Stand-in for the simulator's joystick controllers (devices stand-in, see Device.cs), in the packets
// RobotConnectorBoard reads: the CoDrone II controller (mode controller2: Joystick and Button packets), the older
// CoDrone controller board (mode controller) and the RF module (mode rfmodule) (both: the ADC packet). A Ping starts
// its reports, every 50 ms. Its console sets the sticks and buttons: "stick L X Y", "stick R X Y" (-100..100),
// "press NAME", "release NAME" with NAME one of L1 L2 R1 R2 HOME POWER UP LEFT RIGHT DOWN BL BR, or STOP on the board.
using System;
using System.Collections.Generic;

public class Controller : Device
{
	static readonly Dictionary<string, int>	Buttons	= new Dictionary<string, int>
	{
		{ "L1", 0x0001 }, { "L2", 0x0002 }, { "R1", 0x0004 }, { "R2", 0x0008 }, { "HOME", 0x0010 }, { "POWER", 0x0020 },
		{ "UP", 0x0040 }, { "LEFT", 0x0080 }, { "RIGHT", 0x0100 }, { "DOWN", 0x0200 }, { "BL", 0x0400 }, { "BR", 0x0800 },
	};

	// 1 the CoDrone controller board, 2 the CoDrone II controller, 3 the RF module (EController).
	readonly int	_nKind;

	public sbyte[]	Sticks		= new sbyte[4];	// left x, left y, right x, right y
	public int		Held;						// CoDrone II controller buttons held
	public bool		Stop;						// the board's stop button (port C bit 7)
	public bool		Reporting;

	float	_fReport;

	public Controller(int p_nKind) : base(true)
	{
		_nKind = p_nKind;
	}

	protected override void Receive(byte p_Type, byte p_To, byte[] p_Payload, ushort p_Crc)
	{
		if (p_Type == 0x01 && p_To == 0x20)
		{
			Log.WriteLine("ping: reporting");
			Reporting = true;
		}
		else
			Log.WriteLine("packet 0x{0:X2} of {1} bytes", p_Type, p_Payload.Length);
	}

	protected override bool Typed(string[] p_strWords)
	{
		if (p_strWords.Length == 4 && p_strWords[0] == "stick" && (p_strWords[1] == "L" || p_strWords[1] == "R"))
		{
			int nStick = p_strWords[1] == "L" ? 0 : 2;
			Sticks[nStick] = (sbyte)Math.Max(-100, Math.Min(100, int.Parse(p_strWords[2])));
			Sticks[nStick + 1] = (sbyte)Math.Max(-100, Math.Min(100, int.Parse(p_strWords[3])));
			return true;
		}
		if (p_strWords.Length != 2 || (p_strWords[0] != "press" && p_strWords[0] != "release"))
			return false;

		bool bPress = p_strWords[0] == "press";
		if (p_strWords[1] == "STOP" && _nKind != 2)
		{
			Stop = bPress;
			return true;
		}
		int nButton;
		if (_nKind != 2 || Buttons.TryGetValue(p_strWords[1], out nButton) == false)
			return false;
		Held = bPress ? Held | nButton : Held & ~nButton;
		if (Reporting)
			Button(nButton, bPress ? 1 : 3);
		return true;
	}

	void Button(int p_nButton, int p_nEvent)
	{
		Send(0x70, 0x20, 0x70, new byte[] { (byte)p_nButton, (byte)(p_nButton >> 8), (byte)p_nEvent });
	}

	protected override void Tick(float p_fSeconds)
	{
		_fReport += p_fSeconds;
		if (Reporting == false || _fReport < 0.05f)
			return;
		_fReport = 0f;

		if (_nKind == 2)
		{
			Send(0x71, 0x20, 0x70, new byte[] { (byte)Sticks[0], (byte)Sticks[1], 0, 0, (byte)Sticks[2], (byte)Sticks[3], 0, 0 });
			if (Held != 0)
				Button(Held, 2);
			return;
		}

		// Sticks as 10-bit values centred on 512; the x axes read inverted (Each_SimDrone).
		List<byte> data = new List<byte> { (byte)_nKind, (byte)(Stop ? 0x80 : 0) };
		int[] adc = { 512, 512, 512, 512 - Sticks[0] * 512 / 100, 512 + Sticks[1] * 512 / 100, 512 - Sticks[2] * 512 / 100, 512 + Sticks[3] * 512 / 100, 512 };
		foreach (int value in adc)
			Put(data, Math.Min(1023, value), 2);
		Send(0x80, 0x20, 0x70, data.ToArray());
	}
}
