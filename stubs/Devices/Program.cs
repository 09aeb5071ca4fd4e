// Stand-in for the devices (see Device.cs): the console program. Devices.exe MODE PORT, then lines typed for the device; "quit" ends.
using System;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 2)
		{
			Console.WriteLine("Devices.exe codrone2 /dev/ttyUSB90");
			return 1;
		}
		using (Device device = Device.Create(args[0]))
		{
			device.Start(args[1]);
			string strLine;
			while ((strLine = Console.ReadLine()) != null && strLine != "quit")
				device.Command(strLine);
		}
		return 0;
	}
}
