using UnityEngine;

// A joystick controller on a serial port, read for the simulator.
public class RobotConnectorBoard : SerialConnector
{
	public int		_LX, _LY, _RX, _RY;
	public int		_nL1;
	public int		_nTrim_U, _nTrim_D, _nTrim_L, _nTrim_R;
	public int		_nHome;
	public int		_nPower;
	public float	_fRFCounter_TakeOff;
	public float	_fRFCounter_PowerLanding;

	public int[]	_nADC		= new int[8];
	public string	_strPortC	= "00000000";

	public float	_fCon1Count;
	public float	_fCon2Count;
	public float	_fCon3Count;

	public void Send_DummyCode() { }
}
