using UnityEngine;
using Xunit;

// Flying a CoDrone through its BLE link dongle, run through the host against the device stand-in.
public class CoDroneTests : DeviceTests<CoDrone>
{
	public CoDroneTests() : base(new CoDrone())
	{
	}

	// Picks "CoDrone", connects the dongle, waits out the scan and links the second drone found.
	string Link()
	{
		string screen = Connect("CoDrone") + Run("frames 130", "click main.ConnectBLE2", "frames 150");
		Assert.Equal(1, _device.Linked);
		return screen;
	}

	[Fact]
	public void Connects_the_dongle_at_115200()
	{
		Assert.Contains("main._lblDisconnect: Disconnect", Connect("CoDrone"));
		Assert.True(_scene.Main._RobotConnector[0]._opened);
		Assert.Equal(115200, _scene.Main._RobotConnector[0].baudrate);
	}

	[Fact]
	public void Discovers_after_a_port_that_did_not_open_links_bookmarks_and_relinks_my_drone_when_the_link_drops()
	{
		PlayerPrefs.SetString("BookMark", "PETRONE 0000");
		Connect("CoDrone", "/dev/ttyUSB98");
		Assert.False(_scene.Main._RobotConnector[0]._opened);
		string screen = Link() + Run("frames 300");
		Assert.Contains("main._lblBLE_Name[1]: CODRONE 5C03", screen);
		Assert.Contains("main._lblBLE_Distance[1]: -63", screen);
		Assert.Contains("main._lblSelectedBLE_Name: CODRONE 5C03   v2.5", screen);

		Run("click main.Disconnect_Port", "frames 30");
		Connect("CoDrone");
		Run("frames 130");
		Assert.Equal("CODRONE 5C03", _scene.Main._lblMyDrone.text);
		Run("click main.ConnectMyDrone", "frames 150");
		Assert.Equal(1, _device.Linked);

		_device.Command("drop");
		Run("frames 10");
		Assert.True(_scene.Main._sprDisconnectRedBox.enabled);
		Run("frames 150");
		Assert.Equal(1, _device.Linked);
	}

	[Fact]
	public void Keys_fly_it()
	{
		Link();
		Run("press W", "press D", "frames 20");
		sbyte[] sticks = (sbyte[])_device.Sticks.Clone();
		Run("release W", "release D");

		Assert.True(sticks[3] > 0);
		Assert.True(sticks[2] > 0);
	}

	[Fact]
	public void Takes_off_lands_and_switches_to_drive_mode()
	{
		Link();
		Run("click main.Set_RC", "frames 10");
		Assert.Equal(0x20, _device.ModePetrone);
		Assert.True(_scene.Main._sprMpde_Drive.enabled);

		Run("click main.Set_Absolute", "tap LeftShift", "frames 90");
		Assert.Equal(3, _device.ModeFlight);
		Run("tap Space", "frames 10");
		Assert.Equal(6, _device.ModeFlight);
	}

	[Fact]
	public void Trims_are_saved_a_second_after_the_last_change_and_gyro_reset_clears_them()
	{
		Link();
		Run("frames 30", "tap J", "frames 30", "tap J", "frames 30");
		Assert.Equal(0, _device.Trim[0]);
		Run("frames 40");
		Assert.Equal(-20, _device.Trim[0]);

		Run("click main.ResetGyro", "frames 10");
		Assert.Equal(0, _device.Trim[0]);
		Assert.True(_device.GyroResets > 0);
	}

	[Fact]
	public void Telemetry_shows_battery_warning_motors_and_sensors()
	{
		_device.Battery = 30f;
		string screen = Link() + Run("tap LeftShift", "frames 90");

		Assert.True(_scene.Get<CoDronSensorManager>()._sprWarningBatt.enabled);
		Assert.Contains("CoDronSensorManager._lblMotorFL: 1000", screen);
		Assert.Contains("CoDronSensorManager._lblTemperature: 25.00 ℃", screen);
		Assert.Contains("CoDronSensorManager._lblBottom: ", screen);
	}

	[Fact]
	public void Led_sliders_colour_eyes_and_arms()
	{
		Link();
		Run("set CoDronSensorManager._slRed.value 0", "set CoDronSensorManager._slGreen.value 1",
			"set CoDronSensorManager._slBlue.value 0", "click CoDronSensorManager.ChangeLED", "frames 10");

		Assert.Equal(new byte[] { 17, 0, 255, 0, 255, 65, 0, 255, 0, 255 }, _device.Led);
	}

	[Fact]
	public void Ball_game_follows_the_drones_attitude()
	{
		Link();
		_device.Command("tilt 0 25");
		Run("click MiniGameManager.MiniGame_OnOff", "frames 60");

		Assert.Equal(25f, _scene.Get<MiniGameManager>()._trCam.localEulerAngles.x, 1);
	}
}
