using System.IO;
using UnityEngine;
using Xunit;

// Flying a CoDrone II, run through the host against the device stand-in on /dev/ttyUSB90.
public class CoDrone2Tests : DeviceTests<CoDrone2>
{
	public CoDrone2Tests() : base(new CoDrone2())
	{
	}

	string Connect(string drone = "CoDrone II", string port = "/dev/ttyUSB90")
	{
		return base.Connect(drone, port);
	}

	// F12, then a mode's code on the arrow keys.
	void Code(params string[] p_Arrows)
	{
		Run("tap F12");
		foreach (string arrow in p_Arrows)
			Run("tap " + arrow + "Arrow");
	}

	[Fact]
	public void Connects_on_the_stand_ins_port_fails_on_one_that_does_not_open_and_disconnects()
	{
		Assert.Contains("main._lblDisconnect: Fail", Connect(port: "/dev/ttyUSB99"));

		Connect();
		RobotConnector2 link = _scene.Main._RobotConnector2[0];
		Assert.True(link._opened);
		Assert.Equal(100, link.state.battery);

		Run("click main.Disconnect_Port");
		Assert.False(link._opened);
	}

	[Fact]
	public void Keys_fly_it()
	{
		Connect();
		Run("press W", "press UpArrow", "frames 30");
		sbyte[] sticks = (sbyte[])_device.Sticks.Clone();
		Run("release W", "release UpArrow");

		Assert.True(sticks[3] > 0);
		Assert.True(sticks[1] > 0);
	}

	[Fact]
	public void Takes_off_flips_changes_speed_lands_and_stops()
	{
		Connect("CoDrone MINI");
		Run("tap LeftShift", "frames 90");
		Assert.Equal(CoDrone2.FLIGHT, _device.ModeFlight);

		Run("press Tab", "frames 1", "click main.PressKey_Up", "release Tab", "frames 10");
		Assert.Equal(1, _device.Flips);

		Run("tap O", "frames 10");
		Assert.Equal(2, _device.ControlSpeed);

		Run("tap Space", "frames 10");
		Assert.Equal(CoDrone2.LANDING, _device.ModeFlight);
		Run("tap Space", "frames 10");
		Assert.Equal(CoDrone2.READY, _device.ModeFlight);
	}

	[Fact]
	public void Trim_keys_set_the_drones_trim_and_gyro_reset_clears_it()
	{
		Connect();
		string screen = Run("tap J", "frames 20");
		Assert.Equal(-10, _device.Trim[0]);
		Assert.Contains("CoDronSensorManager._lblTrim_Roll: -10", screen);

		Run("click main.ResetGyro", "frames 10");
		Assert.Equal(0, _device.Trim[0]);
	}

	[Fact]
	public void Telemetry_shows_battery_position_sensors_and_holds_the_height()
	{
		_device.Battery = 30f;
		Assert.Contains("CoDronSensorManager._lblTemperature: 25 ℃", Connect());

		Assert.Contains("main._lblPositionZ: 0.8", Run("tap LeftShift", "frames 90"));
		Assert.True(_scene.Get<CoDronSensorManager>()._sprWarningBatt.enabled);

		Run("click CoDronSensorManager.On_BottomSensorBox", "set CoDronSensorManager._scrAltSlide.value 1",
			"click CoDronSensorManager.ChangeAltSlide", "frames 240");
		Assert.True(_device.Height > 1.1f);
	}

	[Fact]
	public void Led_sliders_colour_the_drone()
	{
		Connect();
		Run("set CoDronSensorManager._slRed.value 1", "set CoDronSensorManager._slGreen.value 0",
			"set CoDronSensorManager._slBlue.value 0.5", "click CoDronSensorManager.ChangeLED", "frames 10");

		Assert.Equal(new byte[] { 255, 0, 127 }, _device.Light);
	}

	[Fact]
	public void Twin_control_after_the_F12_code_flies_two_drones()
	{
		using (CoDrone2 second = new CoDrone2 { Log = TextWriter.Null })
		{
			second.Start("/dev/ttyUSB91");
			Connect();
			Code("Up", "Down", "Left", "Right", "Left", "Up", "Left", "Up", "Right", "Right", "Right", "Down");
			Run("frames 2", "click GroupControlManager.Select_ConnectDron_2_Twin");
			Connect(port: "/dev/ttyUSB91");

			Run("press W", "press UpArrow", "frames 30");
			sbyte first = _device.Sticks[1], other = second.Sticks[1];
			Run("release W", "release UpArrow");
			Assert.True(_scene.Get<GroupControlManager>()._bIsTwinControl);
			Assert.True(first > 0);
			Assert.True(other > 0);
		}
	}

	[Fact]
	public void Group_control_flies_a_drone_in_slot_2_after_slot_1_turns_to_another_type()
	{
		using (CoDrone2 first = new CoDrone2 { Log = TextWriter.Null })
		{
			first.Start("/dev/ttyUSB91");
			Connect(port: "/dev/ttyUSB91");
			Code("Up", "Down", "Left", "Right", "Up", "Up", "Up", "Left", "Right", "Left", "Right", "Down");
			Run("click main.Disconnect_Port", "frames 20", "set main._UIDroneList.value \"Rokit Drone\"", "click main.Change_Drone");
			Run("click GroupControlManager.Select_ConnectDron_2");
			Connect();
			Run("click GroupControlManager.Toggle_Drone_2", "press W", "frames 30");
			sbyte throttle = _device.Sticks[3];
			Run("release W");

			Assert.True(_scene.Get<GroupControlManager>()._bIsGroupControl);
			Assert.True(throttle > 0);
		}
	}

	[Fact]
	public void Ball_game_follows_the_drones_attitude()
	{
		Connect();
		_device.Command("tilt 20 0");
		Run("click MiniGameManager.MiniGame_OnOff", "frames 60");

		Assert.Equal(340f, _scene.Get<MiniGameManager>()._trCam.localEulerAngles.z, 1);
	}

	[Fact]
	public void F1_shows_the_drones_flight_counts()
	{
		Connect();
		Run("tap LeftShift", "frames 30");

		Assert.Contains("main._lblCount: F. 00:00     T. 1     L. 0     A. 0", Run("tap F1", "frames 10"));
		Assert.Equal("1", _commands.Resolve("DeviceValues.Count[0].text"));
	}

	[Fact]
	public void Packets_with_a_bad_crc_or_cut_short_are_dropped_and_reading_goes_on()
	{
		using (Line line = new Line { Log = TextWriter.Null })
		{
			line.Start("/dev/ttyUSB92");
			RobotConnector2 link = _scene.Main._RobotConnector2[3];
			link.portName = "/dev/ttyUSB92";
			link.enabled = true;
			link.Connect();

			line.Send(0x0A, 0x55, 0x40, 0x08, 0x10, 0x70, 0x10, 0x10, 0x10, 0x10, 0x02, 0x01, 0x01, 77, 0x92, 0x24);
			line.Send(0x0A, 0x55, 0x40, 0x08, 0x10, 0x70, 0x10, 0x10, 0x10, 0x10, 0x02, 0x01, 0x01, 50, 0x00, 0x00);
			line.Send(0x0A, 0x55, 0x52, 0x08, 0x10, 0x70, 0x05);
			line.Send(0x0A, 0x55, 0x52, 0x08, 0x10, 0x70, 0x05, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x87, 0x39);
			Run("frames 10");

			Assert.Equal(77, link.state.battery);
			Assert.Equal(5, link.trim.roll);
		}
	}
}
