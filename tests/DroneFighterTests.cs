using Xunit;

// Flying a Drone Fighter ("Rokit Drone"), run through the host against the device stand-in.
public class DroneFighterTests : DeviceTests<DroneFighter>
{
	public DroneFighterTests() : base(new DroneFighter())
	{
		Connect("Rokit Drone");
	}

	[Fact]
	public void Connects_at_57600_once_the_drone_answers()
	{
		Assert.Equal(57600, _scene.Main._RobotConnector[0].baudrate);
		Assert.Equal(1, _scene.Main._RobotConnector[0].ConnectOk);
	}

	[Fact]
	public void Keys_fly_it_with_the_sticks_and_event_byte()
	{
		Run("press W", "press RightArrow", "frames 20");
		sbyte[] sticks = (sbyte[])_device.Sticks.Clone();
		Run("release W", "release RightArrow", "tap Alpha4", "frames 5");

		Assert.True(sticks[3] > 0);
		Assert.True(sticks[0] > 0);
		Assert.True(_device.Flying);
		Assert.Contains((byte)0x14, _device.EventsSeen());
	}

	[Fact]
	public void Flight_events_reset_yaw_land_stop_and_switch_modes()
	{
		Run("click main.Set_Expert", "frames 5", "click main.Set_Beginner", "frames 5", "click main.Set_RC", "frames 5",
			"click main.Set_Absolute", "frames 5", "tap LeftShift", "frames 30", "press W", "frames 10", "release W",
			"tap Space", "frames 30", "tap Space", "frames 30");

		Assert.Equal(new byte[] { 0xD1, 0xD0, 0xE1, 0xE0, 0xB1, 0xA1, 0xA1 }, _device.EventsSeen());
		Assert.False(_device.Flying);
		Assert.Equal(_scene.Get<GameManager>()._UISprBatteryEF.alpha, _scene.Main._UISprBatteryEFCoD.alpha);
	}

	[Fact]
	public void Trim_keys_trim_it()
	{
		Run("tap J", "frames 5", "tap K", "frames 5", "tap O", "frames 5");

		Assert.Equal(new[] { -1, -1, 1 }, _device.Trim);
	}

	[Fact]
	public void Battery_bar_follows_the_drones_battery()
	{
		_device.Battery = 100f;
		Run("frames 10");

		Assert.Equal(0.5f, _scene.Get<GameManager>()._trBatteryBar.localScale.x, 2);
	}

	[Fact]
	public void Battle_fires_missiles_changes_team_and_follows_energy_and_flight()
	{
		GameManager game = _scene.Get<GameManager>();
		Run("tap Return", "frames 10");
		Assert.Equal(9, _device.Missiles);
		Assert.False(game._sprMissile[9].enabled);

		Assert.Contains("GameManager._lblTeamColorText: Team\\nBlue", Run("click GameManager.ChangeTeam", "frames 10"));

		Run("press W", "frames 10", "release W", "frames 5");
		_device.Command("hit");
		Run("frames 10");
		Assert.True(game._sprEnergy[4].enabled);
		Assert.False(game._sprEnergy[5].enabled);

		Run("tap Space", "frames 30");
		Assert.False(game._sprEnergy[0].enabled);
	}
}
