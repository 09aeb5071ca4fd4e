// Stand-in for a Drone Fighter ("Rokit Drone", devices stand-in, see Device.cs), 57600, in the packets RobotConnector
// works out for it: each control packet (0x10: roll, pitch, yaw, throttle, event) is answered with the drone's state
// (0x31: team, flight status, energy, battery, missiles). It flies once the throttle is raised and lands on the
// landing/stop event (0xA1); its battery drains while flying; a missile (0x10) counts its missiles down; the team events
// (0xC0/0xC1) change its team; "hit" on the console takes one energy. Events are printed as they arrive.
using System;
using System.Collections.Generic;

public class DroneFighter : Device
{
	static readonly Dictionary<byte, string>	Events	= new Dictionary<byte, string>
	{
		{ 0x10, "missile" }, { 0x11, "shield" }, { 0x12, "demon" }, { 0x13, "water bomb" }, { 0x14, "booster" }, { 0x15, "heading lock" },
		{ 0x81, "pitch trim +" }, { 0x82, "pitch trim -" }, { 0x83, "yaw trim +" }, { 0x84, "yaw trim -" }, { 0x85, "roll trim -" }, { 0x86, "roll trim +" },
		{ 0xA1, "landing/stop" }, { 0xB1, "reset yaw" }, { 0xC0, "team red" }, { 0xC1, "team blue" },
		{ 0xD0, "beginner" }, { 0xD1, "expert" }, { 0xE0, "absolute" }, { 0xE1, "normal" },
	};

	public byte		Team;
	public bool		Flying;
	public int		Energy		= 6;
	public float	Battery		= 200f;
	public int		Missiles	= 10;
	public int[]	Trim		= new int[3];	// roll, pitch, yaw
	public sbyte[]	Sticks		= new sbyte[4];	// roll, pitch, yaw, throttle

	readonly List<byte>	_lstEvents	= new List<byte>();
	byte				_LastEvent;

	public DroneFighter() : base(false)
	{
	}

	// The events received so far, a run of the same event counted once.
	public byte[] EventsSeen()
	{
		lock (_lock)
			return _lstEvents.ToArray();
	}

	protected override void Receive(byte p_Type, byte p_To, byte[] p_Payload, ushort p_Crc)
	{
		if (p_Type != 0x10 || p_Payload.Length != 5)
		{
			Log.WriteLine("packet 0x{0:X2} of {1} bytes", p_Type, p_Payload.Length);
			return;
		}
		TakeSticks(Sticks, p_Payload);
		if (Sticks[3] > 0)
			Flying = true;

		byte eventByte = p_Payload[4];
		if (eventByte != 0 && eventByte != _LastEvent)
			Execute(eventByte);
		_LastEvent = eventByte;

		Send(0x31, 0, 0, new byte[] { Team, (byte)(Flying ? 1 : 0), (byte)Energy, (byte)Math.Ceiling(Battery), (byte)Missiles });
	}

	void Execute(byte p_Event)
	{
		string strName;
		Log.WriteLine("event 0x{0:X2} {1}", p_Event, Events.TryGetValue(p_Event, out strName) ? strName : "unknown");
		_lstEvents.Add(p_Event);
		if (p_Event == 0x10 && Missiles > 0)
			Missiles--;
		else if (p_Event == 0xA1)
			Flying = false;
		else if (p_Event == 0xC0 || p_Event == 0xC1)
			Team = (byte)(p_Event - 0xC0);
		else if (p_Event >= 0x81 && p_Event <= 0x86)
			Trim[new[] { 1, 1, 2, 2, 0, 0 }[p_Event - 0x81]] += new[] { 1, -1, 1, -1, -1, 1 }[p_Event - 0x81];
	}

	protected override bool Typed(string[] p_strWords)
	{
		if (p_strWords.Length != 1 || p_strWords[0] != "hit")
			return false;
		Energy = Math.Max(0, Energy - 1);
		Log.WriteLine("hit: energy {0}", Energy);
		return true;
	}

	protected override void Tick(float p_fSeconds)
	{
		if (Flying)
			Battery = Math.Max(0f, Battery - p_fSeconds * 2f);
	}
}
