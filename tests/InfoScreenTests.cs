/*
 * Each test builds its own scene, either sets the first robot connector's roll and pitch or
 * reports counts through the drone manager, and then reads back what the info screen shows. The
 * checks cover the direction code the ball mini-game reads, the alpha of the roll and pitch bars,
 * the sprite swapped in when the mini-map is clicked, and the count labels.
 */
using Xunit;

// The info screens' mini-map reads which way the drone leans, and the counts it reports.
public class InfoScreenTests
{
	/// <summary>
	/// xUnit makes a new instance of the class for every test, so this initializer gives each test
	/// a freshly built scene.
	/// </summary>
	readonly Scene _scene = Scene.Build();

	/// <summary>
	/// A 30 degree tilt on one or both axes picks a direction, while the last row shows that a 5
	/// degree tilt either way still reads as L_NONE.
	/// </summary>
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

		// No frame is stepped, so the direction comes straight from the angles set just above.
		Assert.Equal(expected, DroneManager.Instance.GetEventBallMiniGame());
	}

	/// <summary>
	/// Only roll changes here, so pitch keeps whatever value it had before.
	/// </summary>
	void Lean(int roll, int frames)
	{
		_scene.Main._RobotConnector[0].AngleRoll = roll;
		for (int i = 0; i < frames; i++)
			_scene.Frame();
	}

	[Fact]
	public void Ball_map_bars_light_the_way_the_drone_leans_and_fade_when_it_levels()
	{
		MiniMapEvent map = _scene.Get<MiniMapEvent>();
		Lean(-30, 2);
		// Forty level frames must fade the left-side bar 2 below half alpha, while two frames
		// leaning right leave bar 18 partly lit but not fully opaque.
		Lean(0, 40);
		Assert.InRange(map.RollBar[2].color.a, 0f, 0.5f);
		Lean(30, 2);
		Assert.InRange(map.RollBar[18].color.a, 0.5f, 0.99f);
		Lean(0, 40);
		Assert.InRange(map.PitchBar[5].color.a, 0f, 0.5f);
	}

	[Fact]
	public void A_clicked_mini_map_stays_shown_until_clicked_again()
	{
		DeviceValues values = _scene.Get<DeviceValues>();
		_scene.Get<MainMenuUI>().session = 2;
		// The first click shows the map for session 2, and a second click puts back the sprite
		// whose name ends in the suffix checked below.
		UIEventListener.Get(values.miniMap.gameObject).OnClick();
		_scene.Frame();
		Assert.Same(values.miniMaps[2], values.miniMap.overrideSprite);

		UIEventListener.Get(values.miniMap.gameObject).OnClick();
		_scene.Frame();
		Assert.EndsWith("TEXTURE_UI_ABOUTPETRONE_2", values.miniMap.overrideSprite.name);
	}

	[Fact]
	public void Counts_reported_by_the_drone_are_shown()
	{
		DroneManager.Instance.SetCount(new Protocol.Count { countTakeOff = 12, countLanding = 11, countAccident = 1 });
		Commands commands = new Commands(_scene);
		commands.Run("frames 2");

		// After two frames, Count[0] shows the take-off count and Count[2] shows the accident
		// count.
		Assert.Equal("12", commands.Resolve("DeviceValues.Count[0].text"));
		Assert.Equal("1", commands.Resolve("DeviceValues.Count[2].text"));
	}
}
