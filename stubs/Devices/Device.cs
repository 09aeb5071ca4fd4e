// Stand-in for the devices the program talks to over serial ports (drones, the BLE link dongle, joystick controllers):
// socat makes a pty pair, links the program's end at the given name (e.g. /dev/ttyUSB90, which the program's port
// search lists) and a Device plays one device on the other end. Written from the program's callers and
// the devices' protocol facts, not from any maker's code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

public abstract class Device : IDisposable
{
	// Tests set it to TextWriter.Null; the console program prints each packet in words.
	public TextWriter	Log		= Console.Out;

	protected readonly object	_lock		= new object();

	// Drone 4 frames (CoDrone II and its controller) carry from and to after the length; the Petrone link's do not.
	readonly bool		_bAddressed;
	readonly List<byte>	_lstBuffer	= new List<byte>();
	Process				_socat;
	FileStream			_stream;
	string[]			_strLinks;
	bool				_bRunning;

	protected Device(bool p_bAddressed)
	{
		_bAddressed = p_bAddressed;
	}

	public static Device Create(string p_strMode)
	{
		switch (p_strMode)
		{
			case "codrone2":	return new CoDrone2();
			case "codrone":		return new CoDrone();
			case "dronefighter":	return new DroneFighter();
			case "controller":	return new Controller(1);
			case "controller2":	return new Controller(2);
			case "rfmodule":	return new Controller(3);
		}
		throw new ArgumentException("modes: codrone2, codrone, dronefighter, controller, controller2, rfmodule");
	}

	public void Start(string p_strPortName)
	{
		string strEnd = "/tmp/devices" + p_strPortName.Replace('/', '_');
		_strLinks = new[] { p_strPortName, strEnd };
		foreach (string strLink in _strLinks)
			File.Delete(strLink);
		_socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + p_strPortName + " pty,raw,echo=0,link=" + strEnd) { UseShellExecute = false });
		for (int i = 0; i < 100 && !(File.Exists(p_strPortName) && File.Exists(strEnd)); i++)
			Thread.Sleep(20);
		_stream = new FileStream(strEnd, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
		_bRunning = true;
		new Thread(ReadLoop) { IsBackground = true }.Start();
		new Thread(TickLoop) { IsBackground = true }.Start();
		Log.WriteLine(GetType().Name + " on " + p_strPortName);
	}

	public void Dispose()
	{
		_bRunning = false;
		try
		{
			_socat.Kill();
			_socat.WaitForExit();
		}
		catch (InvalidOperationException)
		{
		}
		_stream.Dispose();
		foreach (string strLink in _strLinks)
			File.Delete(strLink);
	}

	void ReadLoop()
	{
		byte[] buffer = new byte[256];
		while (_bRunning)
		{
			int nCount;
			try
			{
				nCount = _stream.Read(buffer, 0, buffer.Length);
			}
			catch (IOException)
			{
				return;
			}
			lock (_lock)
			{
				for (int i = 0; i < nCount; i++)
					_lstBuffer.Add(buffer[i]);
				Frames();
			}
		}
	}

	void TickLoop()
	{
		while (_bRunning)
		{
			Thread.Sleep(20);
			lock (_lock)
				Tick(0.02f);
		}
	}

	// Each whole packet with a good CRC goes to Receive; anything else is skipped up to the next start code.
	void Frames()
	{
		byte[] header, payload;
		ushort crc;
		while (SerialConnector.TakePacket(_lstBuffer, _bAddressed ? 4 : 2, out header, out payload, out crc))
			Receive(header[0], _bAddressed ? header[3] : (byte)0, payload, crc);
	}

	protected abstract void Receive(byte p_Type, byte p_To, byte[] p_Payload, ushort p_Crc);

	// State that changes with time (battery, height, …), every 20 ms.
	protected virtual void Tick(float p_fSeconds)
	{
	}

	// A line typed on the device's console (e.g. "hit", "stick L 0 60").
	public void Command(string p_strLine)
	{
		lock (_lock)
		{
			if (Typed(p_strLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) == false)
				Log.WriteLine("unknown command: " + p_strLine);
		}
	}

	protected virtual bool Typed(string[] p_strWords)
	{
		return false;
	}

	protected void Send(byte p_Type, byte p_From, byte p_To, byte[] p_Payload)
	{
		byte[] header = _bAddressed ? new[] { p_Type, (byte)p_Payload.Length, p_From, p_To } : new[] { p_Type, (byte)p_Payload.Length };
		Write(SerialConnector.Frame(header, p_Payload));
	}

	protected void Write(byte[] p_Bytes)
	{
		try
		{
			_stream.Write(p_Bytes, 0, p_Bytes.Length);
			_stream.Flush();
		}
		catch (IOException)
		{
		}
	}

	// Control sticks (roll, pitch, yaw, throttle) from the payload's first four bytes, printed when they change.
	protected void TakeSticks(sbyte[] p_Sticks, byte[] p_Payload)
	{
		bool bChanged = false;
		for (int i = 0; i < 4; i++)
		{
			bChanged |= p_Sticks[i] != (sbyte)p_Payload[i];
			p_Sticks[i] = (sbyte)p_Payload[i];
		}
		if (bChanged)
			Log.WriteLine("control: roll {0} pitch {1} yaw {2} throttle {3}", p_Sticks[0], p_Sticks[1], p_Sticks[2], p_Sticks[3]);
	}

	// Little-endian payload writing; SerialConnector.S16 reads a 16-bit field.
	protected static void Put(List<byte> p_lst, long p_nValue, int p_nSize)
	{
		for (int i = 0; i < p_nSize; i++)
			p_lst.Add((byte)(p_nValue >> (8 * i)));
	}

	protected static void Put(List<byte> p_lst, float p_fValue)
	{
		p_lst.AddRange(BitConverter.GetBytes(p_fValue));
	}}
