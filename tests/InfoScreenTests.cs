using Xunit;

// The info screens' mini-map reads which way the drone leans, and the counts it reports.
public class InfoScreenTests
{
	readonly Scene _scene = Scene.Build();

	[Theory]
	[InlineData(-30, 0, DeviceData.L_LEFT)]
	[InlineData(30, 30, DeviceData.L_RIGHT_UP)]
	[InlineData(-30, -30, DeviceData.L_LEFT_DOWN)]
	[InlineData(0, -30, DeviceData.L_BACK)]
	[InlineData(5, -5, DeviceData.L_NONE)]
	public void Ball_map_follows_the_way_the_drone_leans(int roll, int pitch, int expected)
	{
		_scene.Main._RobotConnector[0].AngleRoll = roll;
		_scene.Main._RobotConnector[0].AnglePitch = pitch;

		Assert.Equal(expected, DroneManager.Instance.GetEventBallMiniGame());
	}

	[Fact]
	public void Counts_reported_by_the_drone_are_shown()
	{
		DroneManager.Instance.SetCount(new Protocol.Count { countTakeOff = 12, countLanding = 11, countAccident = 1 });
		Commands commands = new Commands(_scene);
		commands.Run("frames 2");

		Assert.Equal("12", commands.Resolve("DeviceValues.Count[0].text"));
		Assert.Equal("1", commands.Resolve("DeviceValues.Count[2].text"));
	}
}
