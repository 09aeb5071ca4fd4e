using System.IO;
using Xunit;

// The simulator flown from joystick controllers, run through the host against the controller stand-ins.
public class ControllerTests : DeviceTests<Controller>
{
	// The connection screen searches its ports at the start and takes no connection for a moment after.
	public ControllerTests() : base(new Controller(2))
	{
		Run("frames 10");
	}

	string Plug(int board, string port)
	{
		return Run("set SimulationConnect[" + board + "]._UIPortList.value " + port, "click SimulationConnect[" + board + "].Connect_Port", "frames 10");
	}

	// A second controller of the given kind on /dev/ttyUSB91.
	static Controller Second(int p_nKind)
	{
		Controller controller = new Controller(p_nKind) { Log = TextWriter.Null };
		controller.Start("/dev/ttyUSB91");
		return controller;
	}

	// L1 held for a second and a quarter: take-off on the ground, landing in flight.
	void HoldL1(Controller p_Controller, int p_nFramesAfter)
	{
		p_Controller.Command("press L1");
		Run("frames 75");
		p_Controller.Command("release L1");
		Run("frames " + p_nFramesAfter);
	}

	[Fact]
	public void Sticks_and_L1_take_off_fly_and_land_sim_drone_1()
	{
		Each_SimDrone drone = _scene.Get<SimulationManager>()._Each_SimDrone1;
		Connect("CoDrone II", "/dev/ttyUSB99");
		Assert.Contains("SimulationConnect[0]._lblDisconnect: Disconnect /dev/ttyUSB90", Plug(0, "/dev/ttyUSB90"));
		Run("click main.Start_Sim", "frames 5");

		HoldL1(_device, 120);
		Assert.Equal(EDroneState.FLY, drone._eDroneState);

		float height = drone.transform.localPosition.y;
		_device.Command("stick L 0 80");
		Run("frames 60");
		_device.Command("stick L 0 0");
		Assert.True(drone.transform.localPosition.y > height + 30);

		HoldL1(_device, 600);
		Assert.Equal(EDroneState.READY, drone._eDroneState);
	}

	[Fact]
	public void Dead_zone_keys_change_the_dead_zone()
	{
		SimulationManager sim = _scene.Get<SimulationManager>();
		Plug(0, "/dev/ttyUSB90");
		Run("click main.Start_Sim", "frames 5");
		int deadZone = sim._nDeadZoneXL;

		Run("tap D", "frames 2");
		Assert.Equal(deadZone + 4, sim._nDeadZoneXL);
	}

	[Fact]
	public void Connection_screen_shows_the_plugged_controller_and_a_mismatch()
	{
		Connect("CoDrone II", "/dev/ttyUSB99");
		Plug(0, "/dev/ttyUSB90");
		Run("frames 10");
		Assert.True(_scene.Main._sprController2.enabled);
		Assert.False(_scene.Main._sprMismatch.enabled);

		using (Controller board = Second(1))
		{
			Run("click SimulationConnect[0].Disconnect_Port", "frames 70");
			Assert.False(_scene.Main._sprController2.enabled);

			Plug(0, "/dev/ttyUSB91");
			Run("frames 10");
			Assert.True(_scene.Main._sprController1.enabled);
			Assert.True(_scene.Main._sprMismatch.enabled);
		}
	}

	[Fact]
	public void A_port_that_does_not_open_shows_fail()
	{
		Assert.Contains("SimulationConnect[0]._lblDisconnect: Fail", Plug(0, "/dev/ttyUSB99"));
	}

	[Fact]
	public void Older_board_sticks_reach_the_sim_drone()
	{
		Each_SimDrone drone = _scene.Get<SimulationManager>()._Each_SimDrone1;
		using (Controller board = Second(1))
		{
			Run("set main._UIDroneList.value \"Rokit Drone\"", "click main.Change_Drone");
			Plug(0, "/dev/ttyUSB91");
			Run("click main.Start_Sim", "frames 5");
			board.Command("stick L 50 -60");
			Run("frames 10");

			Assert.Equal(25f, drone._fJoyXL, 0);
			Assert.Equal(-30f, drone._fJoyYL, 0);
		}
	}

	[Fact]
	public void A_second_controller_flies_sim_drone_2_in_soccer()
	{
		Each_SimDrone drone = _scene.Get<SimulationManager>()._Each_SimDrone2;
		using (Controller second = Second(2))
		{
			Connect("CoDrone II", "/dev/ttyUSB99");
			Plug(0, "/dev/ttyUSB90");
			Plug(1, "/dev/ttyUSB91");
			Run("click main.Start_Sim", "frames 5", "tap F2", "frames 2", "tap F2", "frames 2");
			Assert.Equal(3, _scene.Get<SimulationManager>()._nBG);

			HoldL1(second, 120);
			Assert.Equal(EDroneState.FLY, drone._eDroneState);
			Assert.Equal(EDroneState.READY, _scene.Get<SimulationManager>()._Each_SimDrone1._eDroneState);
		}
	}

	[Fact]
	public void A_press_and_a_held_report_read_in_one_frame_count_as_the_press()
	{
		using (Line line = new Line { Log = TextWriter.Null })
		{
			line.Start("/dev/ttyUSB92");
			RobotConnectorBoard board = _scene.Main._RobotConnectorBoard_4;
			board.portName = "/dev/ttyUSB92";
			board.Connect();
			line.Packet(0x70, 0x01, 0x00, 1);
			line.Packet(0x70, 0x01, 0x00, 2);
			System.Threading.Thread.Sleep(100);
			Run("frames 1");

			Assert.Equal(1, board._nL1);
			Run("frames 1");
			Assert.Equal(0, board._nL1);
		}
	}
}
