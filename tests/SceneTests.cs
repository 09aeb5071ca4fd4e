using System.IO.Ports;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs that need no drone, driven through the start's scene and commands.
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
		Assert.Equal(SerialPort.GetPortNames().OrderBy(p => p), _scene.Main._UIPortList.items);
		Assert.Equal("2", _scene.Main._lblControlModeText.text);
	}

	[Fact]
	public void Simulator_panels_slide_in_when_it_starts()
	{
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
		Run("tap LeftShift");
		Run("frames 120");

		Assert.Equal(EDroneState.FLY, drone._eDroneState);
		Assert.True(drone.transform.localPosition.y > 50);

		Run("tap Space");
		Run("frames 300");

		Assert.Equal(EDroneState.READY, drone._eDroneState);
		Assert.Equal(0f, drone.transform.localPosition.y);
	}

	[Fact]
	public void Game3_scores_when_a_bullet_meets_a_black_ball()
	{
		SimulationManager sim = _scene.Get<SimulationManager>();
		sim._nCurBullet = 10;
		for (int i = 0; i < 12; i++)
			sim.UpdateShot();
		sim.SpawnBlackBall();
		Bullet bullet = Object.FindObjectOfType<Bullet>();
		BlackBall ball = Object.FindObjectOfType<BlackBall>();

		PlayerLoop.Touch(bullet.gameObject, ball.gameObject, "OnTriggerEnter");

		Assert.Equal(1, sim._Game3GetPoint);
		Assert.Contains("SimulationManager._lblGame3GetPoint: 1", Run("frames 1"));
		Assert.Null(Object.FindObjectOfType<BlackBall>());
	}
}
