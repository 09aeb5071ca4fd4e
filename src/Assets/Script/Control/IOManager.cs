/*
 * Saves and loads the program editor's cell list as text, with the file picked through FileProcess
 * dialogs. Saving flattens ProgramManager's cells into "time MOVE flag" records joined by '@'.
 * Loading parses the same format into CellData objects. The editor's cells are replaced only when
 * every record parses.
 */
using UnityEngine;
using System.IO;

using OpenSaveWinForm;
using System.Collections.Generic;

public class IOManager : MonoBehaviour {

	public ProgramManager	_ProgramManager;

	public string			_strIOData;
	private FileStream		_fsSave;
	private StreamWriter	_swSave;

	private StreamReader	_srLoad;

	private FileProcess 	_fpIO;

	/// <summary>
	/// Result from FileProcess: entry [0] null means no file to use, entry [1] holds the path, and
	/// entry [3] selects append versus create when saving.
	/// </summary>
	public string[]			_strIOFileInfo = new string[254];
	public List<CellData>	_lstLoadData = new List<CellData>();

	public string[]			_strCellDatas;
	int 					_nCellCounter;

	public void SaveFile () 
	{
		_fpIO = new FileProcess();
		_strIOFileInfo = _fpIO.SaveFileProcess();
		if (_strIOFileInfo[0] == null)
		{
			return;
		}
		Convert_String();
		
		// With entry [3] null the file is created or overwritten. Otherwise the record text is
		// appended to the existing file.
		if (_strIOFileInfo[3] == null)
		{
			_fsSave = new FileStream(_strIOFileInfo[1], FileMode.Create, FileAccess.Write);
		}
		else
		{
			_fsSave = new FileStream(_strIOFileInfo[1], FileMode.Append, FileAccess.Write);
		}
		
		// Writes UTF-16 text. WriteLine adds a line break after the last record, which the loader
		// tolerates by reading only the first character of each flag.
		_swSave = new StreamWriter(_fsSave, System.Text.Encoding.Unicode);
		_swSave.WriteLine(_strIOData);
		_swSave.Close();
	}

	public void LoadFile()
	{
		_fpIO = new FileProcess ();
		_strIOFileInfo = _fpIO.OpenFileProcess ();

		if (_strIOFileInfo [0] == null) 
		{
			return;
		}

		_srLoad = new StreamReader (_strIOFileInfo [1]);
		_strIOData = _srLoad.ReadToEnd();
		_srLoad.Close ();

		Set_CellData ();
	}

	void Convert_String()
	{
		_strIOData = string.Empty;

		foreach ( Each_Cell _cell in _ProgramManager._lstCell )
		{
			// Example: cells (10, UP, on) and (5, LANDING, off) become "10 UP 1@5 LANDING 0@"
			// before the trailing '@' is trimmed. An empty cell list yields an empty string.
			_strIOData = _strIOData + _cell._nTime.ToString() +" " + _cell._eCurMove.ToString () + " " + ( _cell._bIsOn ? 1 : 0 ).ToString() + "@";
		}

		if ( _strIOData.Length > 1 )
		{
			_strIOData = _strIOData.Substring(0, _strIOData.Length-1);
		}
	}

	void Set_CellData()
	{
		bool l_errorCheck = false;
		_nCellCounter = 0;
		_lstLoadData.Clear ();

		// One CellData is created per '@'-separated record up front, so record i fills
		// _lstLoadData[i].
		_strCellDatas = _strIOData.Split ('@');

		for (int i = 0; i < _strCellDatas.Length; i++) 
		{
			CellData tempCellData = new CellData();
			_lstLoadData.Add( tempCellData );
		}

		for (int i = 0; i < _strCellDatas.Length; i++) 
		{
			string[] _tempStrings;
			_tempStrings = _strCellDatas[i].Split(' ');
			// Every record needs exactly three space-separated fields. Text with no record, such
			// as an empty file, splits into a single one-field record and fails here.
			if ( _tempStrings.Length != 3 )
			{
				l_errorCheck = true;
				break;
			}

			// Convert.ToInt32 throws on a non-numeric time field rather than setting the error
			// flag.
			_lstLoadData[i]._nTime = System.Convert.ToInt32( _tempStrings[0] );

			switch ( _tempStrings[1] )
			{
			case "UP":
				_lstLoadData[i]._eCurMove = EMove.UP; // mode
				break;
			case "DOWN":
				_lstLoadData[i]._eCurMove = EMove.DOWN; // mode
				break;
			case "LEFT":
				_lstLoadData[i]._eCurMove = EMove.LEFT; // mode
				break;
			case "RIGHT":
				_lstLoadData[i]._eCurMove = EMove.RIGHT; // mode
				break;
			case "FORWARD":
				_lstLoadData[i]._eCurMove = EMove.FORWARD; // mode
				break;
			case "BACKWARD":
				_lstLoadData[i]._eCurMove = EMove.BACKWARD; // mode
				break;
			case "LEFT_TURN":
				_lstLoadData[i]._eCurMove = EMove.LEFT_TURN; // mode
				break;
			case "RIGHT_TURN":
				_lstLoadData[i]._eCurMove = EMove.RIGHT_TURN; // mode
				break;
			case "RESET_YAW":
				_lstLoadData[i]._eCurMove = EMove.RESET_YAW; // mode
				break;
			case "LANDING":
				_lstLoadData[i]._eCurMove = EMove.LANDING; // mode
				break;
			default:
				l_errorCheck = true;
				break;
			}


			if ( l_errorCheck )
			{
				break;
			}
			
			// Only the first character is checked, because the last record still carries the line
			// break written on save. Any other character is logged and leaves the default of true.
			if ( _tempStrings[2].Substring(0, 1) == "1" )
			{
				_lstLoadData[i]._bIsOn = true;
			}
			else if ( _tempStrings[2].Substring(0, 1) == "0" )
			{
				_lstLoadData[i]._bIsOn = false;
			}
			else
			{
				Debug.Log("ERROR!!!!!!!!!!!!!!!!!!! " + _tempStrings[2]);
			}
		}

		// On any format error the method returns before the editor is touched, so the existing
		// cells stay.
		if ( l_errorCheck == true )
		{
			Debug.Log("Error");
			return;
		}

		Set_CellDataSequence ();
	}

	void Set_CellDataSequence()
	{

		// Clears the editor before adding the loaded cells in file order, so a load replaces the
		// program instead of appending to it.
		_ProgramManager.Delete_AllCells();

		foreach ( CellData _cellData in _lstLoadData )
		{
			Debug.Log( _cellData._nTime + "   " + _cellData._eCurMove + "   " + _cellData._bIsOn );
			_ProgramManager.Set_CellData(_cellData._nTime, _cellData._eCurMove, _cellData._bIsOn);
		}
		
		_ProgramManager.EnableCell();
	}
}

public class CellData
{
	public int		_nTime;
	public EMove 	_eCurMove;
	/// <summary>
	/// Defaults to true, which is the value kept when a loaded flag field is neither "0" nor "1".
	/// </summary>
	public bool		_bIsOn = true;
}
