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

	// Sends 0A 55, the header (type, length and, in Drone 4 frames, from and to), the payload and its CRC16.
	protected void Send(byte[] p_Header, byte[] p_Data)
	{
		Write(Frame(p_Header, p_Data));
	}

	// Hands each whole packet at the front of _lstReceive to Parse; p_nHeader is the header's size after 0A 55.
	protected void Receive(int p_nHeader)
	{
		byte[] header, data;
		ushort crc;
		while (TakePacket(_lstReceive, p_nHeader, out header, out data, out crc))
			Parse(header[0], data);
	}

	// 0A 55, the header, the payload and the CRC16 of header and payload, low byte first.
	public static byte[] Frame(byte[] p_Header, byte[] p_Data)
	{
		List<byte> packet = new List<byte> { 0x0A, 0x55 };
		packet.AddRange(p_Header);
		packet.AddRange(p_Data);
		ushort crc = Crc16(packet, 2, packet.Count - 2);
		packet.Add((byte)crc);
		packet.Add((byte)(crc >> 8));
		return packet.ToArray();
	}

	// Takes the next whole packet off the front of p_lstBuffer: its header (p_nHeader bytes after 0A 55: 2, or 4 with
	// from and to), payload and CRC. Bytes before a start code and packets with a bad CRC are dropped; a packet cut
	// short stays for the rest to arrive, and the answer is false.
	public static bool TakePacket(List<byte> p_lstBuffer, int p_nHeader, out byte[] p_Header, out byte[] p_Data, out ushort p_Crc)
	{
		while (true)
		{
			int nStart = 0;
			while (nStart + 1 < p_lstBuffer.Count && (p_lstBuffer[nStart] != 0x0A || p_lstBuffer[nStart + 1] != 0x55))
				nStart++;
			p_lstBuffer.RemoveRange(0, nStart);

			p_Header = p_Data = null;
			p_Crc = 0;
			if (p_lstBuffer.Count < p_nHeader + 4 || p_lstBuffer.Count < p_lstBuffer[3] + p_nHeader + 4)
				return false;

			int nLength = p_lstBuffer[3];
			p_Crc = (ushort)(p_lstBuffer[nLength + p_nHeader + 2] | (p_lstBuffer[nLength + p_nHeader + 3] << 8));
			if (p_Crc == Crc16(p_lstBuffer, 2, nLength + p_nHeader))
			{
				p_Header = p_lstBuffer.GetRange(2, p_nHeader).ToArray();
				p_Data = p_lstBuffer.GetRange(p_nHeader + 2, nLength).ToArray();
				p_lstBuffer.RemoveRange(0, nLength + p_nHeader + 4);
				return true;
			}
			p_lstBuffer.RemoveRange(0, 2);
		}
	}

	// Signed values as little-endian 16-bit fields.
	protected static byte[] Shorts(params int[] p_nValues)
	{
		byte[] data = new byte[p_nValues.Length * 2];
		for (int i = 0; i < p_nValues.Length; i++)
		{
			data[i * 2] = (byte)p_nValues[i];
			data[i * 2 + 1] = (byte)(p_nValues[i] >> 8);
		}
		return data;
	}

	// The p_nIndex-th little-endian signed 16-bit field of a payload.
	public static int S16(byte[] p_Data, int p_nIndex)
	{
		return (short)(p_Data[p_nIndex * 2] | (p_Data[p_nIndex * 2 + 1] << 8));
	}

	protected virtual void Parse(byte p_Type, byte[] p_Data)
	{
	}

	// The fields of T in order, little-endian, from a payload of p_nSize bytes; a shorter payload leaves T empty.
	protected static T Read<T>(byte[] p_Data, int p_nSize) where T : struct
	{
		object value = new T();
		if (p_Data.Length < p_nSize)
			return (T)value;

		int nOffset = 0;
		foreach (System.Reflection.FieldInfo field in typeof(T).GetFields())
		{
			Type type = field.FieldType;
			int nSize = System.Runtime.InteropServices.Marshal.SizeOf(type);
			ulong nBits = 0;
			for (int i = nSize - 1; i >= 0; i--)
				nBits = (nBits << 8) | p_Data[nOffset + i];
			nOffset += nSize;

			if (type == typeof(float))
				field.SetValue(value, BitConverter.ToSingle(BitConverter.GetBytes((uint)nBits), 0));
			else if (type == typeof(short))
				field.SetValue(value, (short)nBits);
			else
				field.SetValue(value, Convert.ChangeType(nBits, type));
		}
		return (T)value;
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
