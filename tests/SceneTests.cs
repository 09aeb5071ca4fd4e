/*
 * The tests run the program with no drone attached, driving the scene through Commands text lines
 * and checking the fields of its managers. They cover the port list and control mode shown at
 * start, the error text from set for an unknown member, and the simulator: panel slide-in,
 * take-off and landing, damage, drag levels, RC and absolute arrows, turning, the three games,
 * backgrounds, target hits, wind, view and quitting. Most timing checks count frames stepped
 * through the frames command rather than real time.
 */
using System.IO.Ports;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the program does without a drone, driven through the host's scene and commands.
public class SceneTests
{
	readonly Scene _scene = Scene.Build();
	readonly Commands _commands;

	public SceneTests()
	{
		_commands = new Commands(_scene);
		Run("frames 2");
	}

	string Run(string line)
	{
		return string.Join("\n", _commands.Run(line));
	}

	[Fact]
	public void Start_lists_the_serial_ports_and_shows_control_mode_2()
	{
		// The port list must match the operating system's serial port names in sorted order, and
		// the control mode label must read 2.
		Assert.Equal(SerialPort.GetPortNames().OrderBy(p => p), _scene.Main._UIPortList.items);
		Assert.Equal("2", _scene.Main._lblControlModeText.text);
	}

	[Fact]
	public void Set_names_a_member_the_part_does_not_have()
	{
		// Run returns the error as text instead of throwing: the command is echoed and followed by
		// the exception type's name.
		Assert.Contains("set main._lblNone 1: MissingMemberException", Run("set main._lblNone 1"));
	}

	[Fact]
	public void Simulator_panels_slide_in_when_it_starts()
	{
		// Sixty frames after Start_Sim, the left panel must rest at the origin and the top buttons
		// must rest at y 80.
		Run("click main.Start_Sim");
		Run("frames 60");

		Assert.Equal(Vector3.zero, _scene.Main._autoMoveSim_Left.transform.localPosition);
		Assert.Equal(new Vector3(0, 80, 0), _scene.Main._autoMoveTopBtns.transform.localPosition);
	}

	[Fact]
	public void Simulator_drone_takes_off_with_shift_and_lands_with_space()
	{
		Each_SimDrone drone = _scene.Get<SimulationManager>()._Each_SimDrone1;
		Run("click main.Start_Sim");
		// A LeftShift tap followed by 120 frames must leave the drone in FLY above a height of 50.
		Run("tap LeftShift");
		Run("frames 120");

		Assert.Equal(EDroneState.FLY, drone._eDroneState);
		Assert.True(drone.transform.localPosition.y > 50);

		Vector3 before = drone.transform.localPosition;
		// Holding W and UpArrow together for 60 frames must raise the drone and move it forward,
		// each by more than 50.
		Run("press W");
		Run("press UpArrow");
		Run("frames 60");
		Run("release W");
		Run("release UpArrow");
		Assert.True(drone.transform.localPosition.y > before.y + 50);
		Assert.True(drone.transform.localPosition.z > before.z + 50);

		// Within 600 frames of Space, the drone must be READY again at a height of exactly 0.
		Run("tap Space");
		Run("frames 600");

		Assert.Equal(EDroneState.READY, drone._eDroneState);
		Assert.Equal(0f, drone.transform.localPosition.y);
	}

	[Fact]
	public void Simulator_drone_lands_and_does_not_stop_when_it_has_hit_the_walls_too_often()
	{
		Each_SimDrone drone = _scene.Get<SimulationManager>()._Each_SimDrone1;
		Run("click main.Start_Sim");
		Run("tap LeftShift");
		Run("frames 120");
		// Raising the damage to 11 in flight must put the drone into LANDING within five frames.
		Run("set SimulationManager._Each_SimDrone1._nDamage 11");
		Run("frames 5");

		Assert.Equal(EDroneState.LANDING, drone._eDroneState);
	}

	[Fact]
	public void Simulator_drag_level_gives_one_drag_whichever_button_reached_it()
	{
		Rigidbody drone = _scene.Get<SimulationManager>()._Each_SimDrone1._rbDrone;
		Run("click main.Start_Sim");
		// The drag after one Plus is compared with the drag after Plus, Plus and Minus, so the
		// same level reached two ways must give the same value.
		Run("click SimulationManager.Drag_Plus");
		float up = drone.drag;
		Run("click SimulationManager.Drag_Plus");
		Run("click SimulationManager.Drag_Minus");

		Assert.Equal(up, drone.drag);
	}

	[Fact]
	public void Simulator_arrows_move_the_drone_alike_in_RC_and_absolute_mode_and_D_turns_it()
	{
		Transform drone = _scene.Get<SimulationManager>()._Each_SimDrone1.transform;
		Run("click main.Start_Sim");
		Run("tap LeftShift");
		Run("frames 180");
		// The loop measures the x movement in each RC mode, 30 frames pressed and 60 frames
		// coasting, toggling the mode after each run; precision 0 means the two distances must
		// match once rounded to whole units.
		float[] moved = new float[2];
		for (int mode = 0; mode < 2; mode++)
		{
			float x = drone.localPosition.x;
			Run("press RightArrow");
			Run("frames 30");
			Run("release RightArrow");
			Run("frames 60");
			moved[mode] = drone.localPosition.x - x;
			Run("click SimulationManager.Change_RCMode");
		}
		Run("press D");
		Run("frames 60");
		Run("release D");

		Assert.True(moved[0] > 50);
		Assert.Equal(moved[0], moved[1], 0);
		// Holding D for 60 frames must turn the yaw to between 10 and 90 degrees.
		Assert.InRange(drone.localEulerAngles.y, 10f, 90f);
	}

	[Fact]
	public void Game3_fires_from_drone_1_and_scores_when_a_bullet_meets_a_black_ball()
	{
		SimulationManager sim = _scene.Get<SimulationManager>();
		// The drone is placed at a known point, and UpdateShot is called 12 times with no frame in
		// between; after one frame a bullet must exist within 30 units of the drone.
		sim._Each_SimDrone1.transform.position = new Vector3(100, 200, 300);
		sim._nCurBullet = 10;
		sim._nGame3Step = 1;
		for (int i = 0; i < 12; i++)
			sim.UpdateShot();
		sim.SpawnBlackBall();
		Run("frames 1");
		Bullet bullet = Object.FindObjectOfType<Bullet>();
		BlackBall ball = Object.FindObjectOfType<BlackBall>();
		Assert.True(Vector3.Distance(bullet.transform.position, sim._Each_SimDrone1.transform.position) < 30);
		Assert.NotNull(ball);

		// Sending OnTriggerEnter between the bullet and the ball must score one point, show it on
		// the label by the next frame, and remove the black ball.
		PlayerLoop.Touch(bullet.gameObject, ball.gameObject, "OnTriggerEnter");

		Assert.Equal(1, sim._Game3GetPoint);
		Assert.Contains("SimulationManager._lblGame3GetPoint: 1", Run("frames 1"));
		Assert.Null(Object.FindObjectOfType<BlackBall>());
	}

	[Fact]
	public void Simulator_F2_cycles_the_backgrounds_and_the_target_ball_counts_hits()
	{
		SimulationManager sim = _scene.Get<SimulationManager>();
		Run("click main.Start_Sim");
		Run("frames 2");

		// The touch command's output lists the labels it changed; one TargetBall hit sets the
		// count to 1, and F2 goes 2, 3 and then back to 1.
		Assert.Contains("SimulationManager._lblCount: 1", Run("touch SimulationManager._Each_SimDrone1 TargetBall"));
		foreach (int background in new[] { 2, 3, 1 })
		{
			Run("tap F2");
			Assert.Equal(background, sim._nBG);
		}
	}

	[Fact]
	public void Simulator_games_score_balls_numbers_in_order_and_yellow_balls()
	{
		SimulationManager sim = _scene.Get<SimulationManager>();
		Run("click main.Start_Sim");
		Run("frames 2");
		// Four GameBall1 touches must count 4 and show the first high score, GameNum1 then
		// GameNum3 must leave game 2 at step 1999, and one yellow ball must read 1/20.
		for (int i = 0; i < 4; i++)
			Run("touch SimulationManager._Each_SimDrone1 GameBall1");
		Run("touch SimulationManager._Each_SimDrone1 GameNum1");
		Run("touch SimulationManager._Each_SimDrone1 GameNum3");
		string yellow = Run("touch SimulationManager._Each_SimDrone1 YellowBall");

		Assert.Equal(4, sim._nGame1Ball);
		Assert.True(sim._goHighScore1.activeSelf);
		Assert.Equal(1999, sim._nGame2Step);
		Assert.Contains("SimulationManager._lblGetYellowBall: 1/20", yellow);
		Assert.Contains("SimulationManager._lblHighScore4: 1", yellow);
	}

	[Fact]
	public void Simulator_toggles_wind_view_and_RC_then_quits()
	{
		Run("click main.Start_Sim");
		Run("frames 2");

		// Switching RC mode shows Absolute and switching view shows B; 30 frames with wind on must
		// give a nonzero wind force, and Quit_Sim must disable SimulationManager.
		Assert.Contains("SimulationManager._lblRCAbsoluteText: Absolute", Run("click SimulationManager.Change_RCMode"));
		Assert.Contains("SimulationManager._lblViewModeText: B", Run("click SimulationManager.Change_View"));
		Run("click SimulationManager.Wind_OnOff");
		Run("frames 30");
		Assert.NotEqual(Vector3.zero, _scene.Get<SimulationManager>()._v3WindPower);

		Run("click main.Quit_Sim");
		Assert.False(_scene.Get<SimulationManager>().enabled);
	}
}
