using UnityEngine;

// A joystick controller on a serial port, read for the simulator.
// CoDrone II controller (EController.CONTROLLER_CM, the second kind): Drone 4 frames from 0x20, Joystick (0x71) and
// Button (0x70); a Ping to 0x20 starts its reports. L1 is FrontLeftTop. Of the two hold counters Each_SimDrone
// reads, _fRFCounter_TakeOff counts the seconds FrontRightTop (R1) is held, _fRFCounter_PowerLanding the seconds
// FrontRightBottom (R2) is held.
// Older CoDrone controller board (CONTROLLER_C2, the first kind) and RF module (RF_MODULE, the third), as
// Each_SimDrone and main.Update_ControllerUI read them: a Drone 4 frame from 0x20 of type 0x80, 18 bytes:
// kind u8 (1 or 3), port C u8, then eight 10-bit ADC values u16 (sticks at 3-6, centred on 512).
// A button event (_nL1, _nTrim_*, _nHome, _nPower) holds the Buttons.Event that came in a frame for that frame.
public class RobotConnectorBoard : SerialConnector
{
	const byte	TYPE_PING		= 0x01;
	const byte	TYPE_BUTTON		= 0x70;
	const byte	TYPE_JOYSTICK	= 0x71;
	const byte	TYPE_ADC		= 0x80;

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

	// Buttons held now, as Buttons.Controller.ButtonType flags.
	int		_nHeld;

	public void Send_DummyCode()
	{
		// A Ping to 0x20 is what starts the controller's reports (see the class comment).
		Send(new byte[] { TYPE_PING, 0, 0x70, 0x20 }, new byte[0]);
	}

	void Update()
	{
		// A frame of each kind sets its count to 1, and the count runs down to 0 one second after
		// the last such frame. A non-zero count therefore means that device sent data within the
		// last second.
		_fCon1Count = Mathf.Max(0f, _fCon1Count - Time.deltaTime);
		_fCon2Count = Mathf.Max(0f, _fCon2Count - Time.deltaTime);
		_fCon3Count = Mathf.Max(0f, _fCon3Count - Time.deltaTime);
		// Events are cleared before reading, so each one holds only what arrived in this frame's
		// data.
		_nL1 = _nTrim_U = _nTrim_D = _nTrim_L = _nTrim_R = _nHome = _nPower = 0;

		if (_opened == false)
			return;

		Read();
		Receive(4);

		// Bit 0x0004 is R1 and 0x0008 is R2. A counter drops back to 0 in the frame its button is
		// no longer held.
		_fRFCounter_TakeOff = (_nHeld & 0x0004) != 0 ? _fRFCounter_TakeOff + Time.deltaTime : 0f;
		_fRFCounter_PowerLanding = (_nHeld & 0x0008) != 0 ? _fRFCounter_PowerLanding + Time.deltaTime : 0f;
	}

	// A press or release read in this frame stays over the held reports that follow it.
	static int Event(int p_nOld, int p_nEvent)
	{
		// Values 1 and 3 win over later events. For example, a press (1) followed by another
		// report in the same frame still leaves 1.
		return p_nOld == 1 || p_nOld == 3 ? p_nOld : p_nEvent;
	}

	protected override void Parse(byte p_Type, byte[] p_Data)
	{
		if (p_Type == TYPE_JOYSTICK && p_Data.Length >= 8)
		{
			_fCon2Count = 1f;
			_LX = p_Data[0];
			_LY = p_Data[1];
			_RX = p_Data[4];
			_RY = p_Data[5];
		}
		else if (p_Type == TYPE_BUTTON && p_Data.Length >= 3)
		{
			_fCon2Count = 1f;
			// The button mask is 16 bits, low byte first.
			int nButton = p_Data[0] | (p_Data[1] << 8);
			int nEvent = p_Data[2];
			// Event 3 removes these buttons from the held set; every other event adds them.
			_nHeld = nEvent == 3 ? _nHeld & ~nButton : _nHeld | nButton;

			if ((nButton & 0x0001) != 0)
				_nL1 = Event(_nL1, nEvent);
			if ((nButton & 0x0010) != 0)
				_nHome = Event(_nHome, nEvent);
			if ((nButton & 0x0020) != 0)
				_nPower = Event(_nPower, nEvent);
			if ((nButton & 0x0040) != 0)
				_nTrim_U = Event(_nTrim_U, nEvent);
			if ((nButton & 0x0080) != 0)
				_nTrim_L = Event(_nTrim_L, nEvent);
			if ((nButton & 0x0100) != 0)
				_nTrim_R = Event(_nTrim_R, nEvent);
			if ((nButton & 0x0200) != 0)
				_nTrim_D = Event(_nTrim_D, nEvent);
		}
		else if (p_Type == TYPE_ADC && p_Data.Length >= 18)
		{
			// Kind 3 is the RF module; any other kind counts as the controller board.
			if (p_Data[0] == 3)
				_fCon3Count = 1f;
			else
				_fCon1Count = 1f;

			char[] bits = new char[8];
			for (int i = 0; i < 8; i++)
			{
				// Bit 0 becomes the first character, so port C 0x05 gives "10100000".
				bits[i] = (p_Data[1] & (1 << i)) != 0 ? '1' : '0';
				// Values are little-endian pairs starting at byte 2: ADC i is bytes 2+2i and 3+2i.
				_nADC[i] = p_Data[2 + i * 2] | (p_Data[3 + i * 2] << 8);
			}
			_strPortC = new string(bits);
		}
	}
}
