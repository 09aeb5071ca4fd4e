using System;
using System.Collections.Generic;
using System.IO.Ports;
using UnityEngine;

// What RobotConnector, RobotConnector2 and RobotConnectorBoard share: the serial port, its search and the four events the screens listen to.
public class SerialConnector : MonoBehaviour
{
	public string			portName	= string.Empty;
	public List<string>		portNames	= new List<string>();
	public int				baudrate	= 57600;
	public bool				_opened		= false;

	public event EventHandler	OnConnected;
	public event EventHandler	OnConnectionFailed;
	public event EventHandler	OnDisconnected;
	public event EventHandler	OnSearchCompleted;

	protected SerialPort	_serialPort;
	protected List<byte>	_lstReceive	= new List<byte>();

	public void PortSearch()
	{
		portNames.Clear();
		portNames.AddRange(SerialPort.GetPortNames());
		portNames.Sort();

		if (OnSearchCompleted != null)
			OnSearchCompleted(this, EventArgs.Empty);
	}

	public void Connect()
	{
		try
		{
			_serialPort = new SerialPort(portName, baudrate, Parity.None, 8, StopBits.One);
			_serialPort.ReadTimeout = 1;
			_serialPort.WriteTimeout = 100;
			_serialPort.Open();
			_opened = true;
		}
		catch (Exception)
		{
			_serialPort = null;
			_opened = false;
		}

		_lstReceive.Clear();

		if (_opened)
		{
			Connected();
			if (OnConnected != null)
				OnConnected(this, EventArgs.Empty);
		}
		else if (OnConnectionFailed != null)
		{
			OnConnectionFailed(this, EventArgs.Empty);
		}
	}

	public void Disconnect()
	{
		if (_serialPort != null)
		{
			try
			{
				_serialPort.Close();
			}
			catch (Exception)
			{
			}
			_serialPort = null;
		}

		bool bWasOpened = _opened;
		_opened = false;

		if (bWasOpened && OnDisconnected != null)
			OnDisconnected(this, EventArgs.Empty);
	}

	// Called once the port has opened, before OnConnected.
	protected virtual void Connected()
	{
	}

	protected void Write(byte[] data)
	{
		if (_opened == false)
			return;

		try
		{
			_serialPort.Write(data, 0, data.Length);
		}
		catch (Exception)
		{
			Disconnect();
		}
	}

	// Moves what the port holds into _lstReceive.
	protected void Read()
	{
		if (_opened == false)
			return;

		try
		{
			int nCount = _serialPort.BytesToRead;
			if (nCount <= 0)
				return;
			byte[] buffer = new byte[nCount];
			nCount = _serialPort.Read(buffer, 0, nCount);
			for (int i = 0; i < nCount; i++)
				_lstReceive.Add(buffer[i]);
		}
		catch (TimeoutException)
		{
		}
		catch (Exception)
		{
			Disconnect();
		}
	}

	// CRC-16/XMODEM: polynomial 0x1021, initial value 0.
	public static ushort Crc16(IList<byte> data, int offset, int count)
	{
		ushort crc = 0;
		for (int i = offset; i < offset + count; i++)
		{
			crc ^= (ushort)(data[i] << 8);
			for (int j = 0; j < 8; j++)
				crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
		}
		return crc;
	}

	void OnApplicationQuit()
	{
		Disconnect();
	}
}
