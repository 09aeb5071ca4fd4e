using UnityEngine;

// The link to a CoDrone II, DIY or MINI through its controller's USB serial port.
public class RobotConnector2 : SerialConnector
{
	public Controls.Quad8		quad8;

	public Protocol.State		state;
	public Protocol.Trim		trim;
	public Protocol.Motion		motion;
	public Protocol.Altitude	altitude;
	public Protocol.Range		range;
	public Protocol.Position	position;
	public Protocol.Flow		flow;

	// Each counter asks for its command to be sent that many times.
	public int	takeoffPressed;
	public int	landingPressed;
	public int	stopPressed;
	public int	trimPressed;
	public int	clearbiasPressed;
	public int	SpeedPressed;
	public int	Flip_Front, Flip_Back, Flip_Left, Flip_Right;
	public int	lightSend;
	public int	Count;

	public int	trimRoll, trimPitch, trimYaw, trimThrottle;
	public int	_nSpeed		= 1;
	public int	lightRed, lightGreen, lightBlue;

	public bool	_bIsAllSensor;
	public bool	_bIsDetailAxis;
	public bool	_bIsDetailImageFlow;
	public bool	_bIsDetailRange;
	public bool	_bIsDetailSensor;
}
