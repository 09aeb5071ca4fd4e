using System;
using System.IO;
using System.Linq;

// The start's scene with a device stand-in on /dev/ttyUSB90, for the jobs on a drone or controller.
public abstract class DeviceTests<T> : IDisposable where T : Device, new()
{
	protected readonly Scene	_scene	= Scene.Build();
	protected readonly Commands	_commands;
	protected readonly T		_device	= new T { Log = TextWriter.Null };

	protected DeviceTests()
	{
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
