using System;
using System.IO;
using System.Linq;

// The host's scene with a device stand-in on /dev/ttyUSB90, for the tests on a drone or controller.
public abstract class DeviceTests<T> : IDisposable where T : Device
{
	protected readonly Scene	_scene	= Scene.Build();
	protected readonly Commands	_commands;
	protected readonly T		_device;

	protected DeviceTests(T p_Device)
	{
		_device = p_Device;
		_device.Log = TextWriter.Null;
		_device.Start("/dev/ttyUSB90");
		_commands = new Commands(_scene);
		Run("frames 2");
	}

	public void Dispose()
	{
		Run("quit");
		_device.Dispose();
	}

	protected string Run(params string[] lines)
	{
		return string.Join("\n", lines.SelectMany(line => _commands.Run(line)));
	}

	protected string Connect(string drone, string port = "/dev/ttyUSB90")
	{
		return Run("set main._UIDroneList.value \"" + drone + "\"", "click main.Change_Drone",
			"set main._UIPortList.value " + port, "click main.Connect_Port", "frames 20");
	}
}

// A Drone 4 line that sends what a test gives it: raw bytes, or packets from a controller (0x20) to the program.
public class Line : Device
{
	public Line() : base(true)
	{
	}

	protected override void Receive(byte p_Type, byte p_To, byte[] p_Payload, ushort p_Crc)
	{
	}

	public void Send(params byte[] p_Bytes)
	{
		Write(p_Bytes);
	}

	public void Packet(byte p_Type, params byte[] p_Payload)
	{
		Send(p_Type, 0x20, 0x70, p_Payload);
	}
}
