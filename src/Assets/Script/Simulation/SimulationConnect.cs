/*
 * Runs the serial-port connection UI for RobotConnectorBoard. It fills a popup with found ports,
 * connects to the chosen one and swaps the Connect and Disconnect buttons. A port search sets a
 * flag that blocks Connect_Port until 0.1 s after the search-completed callback. A disconnect,
 * from the button or a board event, starts a new search 0.2 s later.
 */
using UnityEngine;

public class SimulationConnect : MonoBehaviour {

	
	public	main 					_main;
	public	RobotConnectorBoard 		_RobotConnectorBoard;
	
	
	public	UIPopupList				_UIPortList;
	
	
	
	
	public UISprite	_UISprConnectBtn;
	
	public	GameObject 				_BtnConnect;
	public	GameObject 				_BtnDisconnect;
	
	public	UILabel 				_lblDisconnect;
	public	UISprite 				_sprDisconnect;
	
	/// <summary>
	/// True from Search_Ports until 0.1 s after OnSearchCompleted; Connect_Port ignores presses
	/// during that window.
	/// </summary>
	private	bool 					_bProhibitionTime;
	
	public bool 					_bIsConnectingBoard;
	public AutoFlicker				_iconConnectFail;

	// Use this for initialization
	void Start () 
	{
		// The handlers are attached before the first Search_Ports so that the search-completed
		// callback is received.
		_RobotConnectorBoard.OnConnected 		+=  OnConnected;
		_RobotConnectorBoard.OnConnectionFailed 	+=  OnConnectionFailed;
		_RobotConnectorBoard.OnDisconnected		+=	OnDisconnected;
		_RobotConnectorBoard.OnSearchCompleted	+=	OnSearchCompleted;
		Search_Ports();
		
		ToggleConnectingUI(true);
		
		_iconConnectFail.gameObject.SetActive(false);
	}
	
	// BTN_COM_Search.Search_Ports Input
	#region SCAN PORTS /////////////////////////////////////////////////////////

	public void Search_Ports()
	{
		_bProhibitionTime = true;
		_RobotConnectorBoard.PortSearch();
	}
	
	private void Clear_ProhibitionTime()
	{
		_bProhibitionTime = false;
	}
	#endregion
	
	#region CONNECT PORTS //////////////////////////////////////////////////////
	
	public void Connect_Port()
	{
		if(_bProhibitionTime) return;
		
		_RobotConnectorBoard.portName = _UIPortList.value;
		
		
		// An empty selection, such as the blank entry added when no port was found, triggers a
		// rescan instead of a connect.
		if(_RobotConnectorBoard.portName == string.Empty)
		{
			Search_Ports();
			return;
		}
		
		_RobotConnectorBoard.Connect();
		
		ToggleConnectingUI(false);
		_bIsConnectingBoard = true;

		// _opened is read right after Connect. On failure the fail icon shows with reset alpha and
		// phase, and CancelInvoke restarts its 5 s hide timer if an earlier failure is still
		// shown.
		if(_RobotConnectorBoard._opened == false)
		{
			//LBLDISCONNECT
			_lblDisconnect.text = "Fail";
			_sprDisconnect.spriteName = "CN_Fail";
			_iconConnectFail._spr.alpha = 0;
			_iconConnectFail._fRadian = 0;
			_iconConnectFail.gameObject.SetActive(true);
			CancelInvoke("HideConnectFail");
			Invoke("HideConnectFail", 5f);
			return;	
		}
	}
	#endregion
	
	#region DISCONNECT PORTS ///////////////////////////////////////////////////
	public void Disconnect_Port()
	{
		_RobotConnectorBoard.Disconnect();
		
		
		
		Invoke("Search_Ports", 0.2f);
		
		_bIsConnectingBoard = false;
	}
	#endregion
	
	#region TOGGLE LIGHT UI ////////////////////////////////////////////////////
	private void ToggleConnectingUI(bool p_Con)
	{
		_BtnConnect.SetActive(p_Con);
		_BtnDisconnect.SetActive(!p_Con);
	}
	#endregion
	
	#region Callback from RobotConnectorBoard //////////////////////////////////
	public void HideConnectFail()
	{
		_iconConnectFail.gameObject.SetActive(false);
	}
	
	private void OnConnected(object sender, System.EventArgs e)
	{
		if(_UIPortList.value == null)
			return;
		
			// Strips "COM" from the port name, so "COM3" shows as "Disconnect 3".
			_lblDisconnect.text = "Disconnect " + _UIPortList.value.Replace("COM", string.Empty);
		
		_sprDisconnect.spriteName = "CN_Disconnect";
		_RobotConnectorBoard.Send_DummyCode();
	}
	
	//접속시도 하고 에러상황일 때
	private void OnConnectionFailed(object sender, System.EventArgs e)
	{
	}
	
	private void OnDisconnected(object sender, System.EventArgs e)
	{
		ToggleConnectingUI(true);
		
		Invoke("Search_Ports", 0.2f);
	}
	
	private void OnSearchCompleted(object sender, System.EventArgs e)
	{
		_UIPortList.items.Clear();
		
		if(_RobotConnectorBoard.portNames.Count > 0)
		{
			for(int i=0; i<_RobotConnectorBoard.portNames.Count; i++)
			{
				_UIPortList.items.Add(_RobotConnectorBoard.portNames[i]);
			}
			
			// The first found port is preselected so Connect_Port has a value to use.
			_UIPortList.value = _UIPortList.items[0];

		}else if(_RobotConnectorBoard.portNames.Count == 0)
		{
			// 검색이 안될 경우 Com 목록 표시되도록 예외처리
			_UIPortList.items.Add(string.Empty);
		}
		

		// Lifts the connect block only after a short delay following the refreshed port list.
		Invoke("Clear_ProhibitionTime", 0.1f);
	}
	#endregion
}
