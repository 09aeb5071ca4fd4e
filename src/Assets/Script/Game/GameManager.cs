/*
 * Mirrors the robot's reported energy, missile count, flight state and team onto the HUD, and
 * turns key presses into control codes sent through _main.Send_Control. Each frame Update polls
 * _RobotConnector and redraws sprites only when a polled value differs from the cached field, so
 * those fields act as change detectors. Item keys act once on key-down and keep their button
 * highlight lit while held. All of this is skipped while _GroupControlManager reports group
 * control.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public main _main;
	
	public RobotConnector _RobotConnector;
	
	public GroupControlManager _GroupControlManager;
	
	public UISprite _sprTeamColor;
	public UISprite _sprTeamColor2;
	public UISprite _sprTeamColor2m;
	public UILabel _lblTeamColorText;
	public UISprite _sprCN_TeamColor;
	
	/// <summary>
	/// Compared with _RobotConnector._nTeam (0 means red) in Update_TeamCheck, and picks the code
	/// ChangeTeam sends.
	/// </summary>
	public bool _bIsRedTeam = true;
	
	/// <summary>
	/// Starts true, so a robot reporting flight status 1 causes no redraw on the first frame.
	/// </summary>
	public bool _bIsFlying = true;
	
	public int _nEnergy = 6;                            // 에너지
	public UISprite[] _sprEnergy = new UISprite[6];     // 에너지
	public int _nMissileQuantity = 10;                  // 미사일 수량
	public UISprite[] _sprMissile = new UISprite[10];   // 미사일 수량
	public UISprite[] _UISprGameUI = new UISprite[6];   // 게임아이템 표시
	
	/// <summary>
	/// Current alpha of _main._texBG_Blue, shared by Blue_Up and Blue_Down so a reversed fade
	/// resumes from where the other one stopped.
	/// </summary>
	private float _fBlueAlpha;
	
	public Transform _trBatteryBar;
	public UISprite _UISprBatteryEF;
	
	public UISprite _sprBackSpace;
	public UISprite _sprEnterBtn;
	public UISprite _spr1Btn;
	public UISprite _spr2Btn;
	public UISprite _spr3Btn;
	public UISprite _spr4Btn;
	public UISprite _spr5Btn;
	
	public AutoAlpha _scrGameItem;
	
	/// <summary>
	/// Draws the HUD from the default counts (6 energy, 10 missiles) before the first Update sync
	/// with the robot.
	/// </summary>
	void Start () {
		ShowEnergy();
		MissileQuantity();
	}
	
	// 캡쳐
	public void Capture () {
	}
	
	/// <summary>
	/// Each item method sends its control code and lights its slot: missile sends 16 for slot 0, up
	/// to heading lock sending 21 for slot 5.
	/// </summary>
	public void Fire_Missile () {
		_main.Send_Control(16);
		Show_GameUI(0);
	}
	
	public void Game_Shild () {
		_main.Send_Control(17);
		Show_GameUI(1);
	}
	
	public void Game_Demon () {
		_main.Send_Control(18);
		Show_GameUI(2);
	}
	
	public void Game_WaterBomb () {
		_main.Send_Control(19);
		Show_GameUI(3);
	}
	
	public void Game_Booster () {
		_main.Send_Control(20);
		Show_GameUI(4);
	}
	
	public void Game_HeadingLock () {
		_main.Send_Control(21);
		Show_GameUI(5);
	}
	
	/// <summary>
	/// Hides every item slot, shows only the chosen one, then flashes the item icon.
	/// </summary>
	void Show_GameUI (int p_Num) {
		
		foreach (UISprite _spr in _UISprGameUI) {
			_spr.enabled = false;
		}
		
		if (_UISprGameUI[p_Num] != null) {
			_UISprGameUI[p_Num].enabled = true;
		}
		
		_scrGameItem.FlashIcon();
	}
	
	public void MissileQuantity () { // 미사일 수량 틀
		// Example: a quantity of 3 shows sprites 0–2 and hides 3–9; a value above 10 shows all,
		// zero or less hides all.
		for (int i=0 ; i<10 ; i++ ) {
			if (i >= _nMissileQuantity) {
				_sprMissile[i].enabled = false;
			} else {
				_sprMissile[i].enabled = true;
			}
		}
	}
	
	public void ShowEnergy () { // 에너지 틀
		for (int i=0 ; i<6 ; i++ ) {
			if (i >= _nEnergy) {
				_sprEnergy[i].enabled = false;
			} else {
				_sprEnergy[i].enabled = true;
			}
		}
	}
	
	public void HideEnergy () { // 에너지 끔
		for (int i=0 ; i<6 ; i++ ) {
			_sprEnergy[i].enabled = false;
		}
	}	
	
	/// <summary>
	/// Only sends the request (193 while red, 192 while blue); the HUD changes team later, when
	/// _RobotConnector._nTeam changes.
	/// </summary>
	public void ChangeTeam () { // 팀 변경
		if (_bIsRedTeam) {
			_main.Send_Control(193);
		} else {
			_main.Send_Control(192);
		}
	}
	
	/// <summary>
	/// Reschedules itself every 0.01 s, raising alpha by half the frame's deltaTime; the color is
	/// applied before the increment, so the last applied value is the first one at or above 1.
	/// </summary>
	void Blue_Up () { // 블루 업
		_main._texBG_Blue.color = new Color(1f, 1f, 1f, _fBlueAlpha);
		if (_fBlueAlpha < 1f) {
			_fBlueAlpha += Time.deltaTime*0.5f;
			Invoke("Blue_Up", 0.01f);
		}
	}
	
	void Blue_Down () { // 블루 다운
		_main._texBG_Blue.color = new Color(1f, 1f, 1f, _fBlueAlpha);
		if (_fBlueAlpha > 0f) {
			_fBlueAlpha -= Time.deltaTime*0.5f;
			Invoke("Blue_Down", 0.01f);
		}
	}
	
	void Update () {
		
		// 그룹컨트롤 중일 때는
		if (_GroupControlManager._bIsGroupControl) {
			return;
		}
		
		Update_EnergyCheck();
		Update_MissileCheck();
		
		Update_Key_BackSpace();
		Update_Key_Enter();
		Update_Key1();
		Update_Key2();
		Update_Key3();
		Update_Key4();
		Update_Key5();
		
		Update_FlightStateCheck();
		Update_TeamCheck();
	}
	
	void Update_EnergyCheck () {
		// Skips the redraw when the robot's energy has not changed.
		if (_nEnergy == _RobotConnector._nEnergy) return;
		_nEnergy = _RobotConnector._nEnergy;
		ShowEnergy();
	}
	
	void Update_MissileCheck () {
		if (_nMissileQuantity == _RobotConnector._nMissile) return;
		_nMissileQuantity = _RobotConnector._nMissile;
		MissileQuantity();
	}
	
	void Update_Key_BackSpace () {
		if (Input.GetKeyDown (KeyCode.Backspace)) { Capture();}
		
		// GetKey stays true while held, unlike GetKeyDown above, so the highlight lasts as long as
		// the key is down.
		if (Input.GetKey (KeyCode.Backspace)) { _sprBackSpace.enabled = true; }
		else { _sprBackSpace.enabled = false;}
	}
	
	void Update_Key_Enter () {
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) { Fire_Missile();}
		
		if (Input.GetKey (KeyCode.Return) || Input.GetKey (KeyCode.KeypadEnter)) { _sprEnterBtn.enabled = true; }
		else { _sprEnterBtn.enabled = false;}
	}
	
	void Update_Key1 () {
		if (Input.GetKeyDown (KeyCode.Alpha1) || Input.GetKeyDown (KeyCode.Keypad1)) { Game_Shild(); }
		
		if (Input.GetKey (KeyCode.Alpha1) || Input.GetKey (KeyCode.Keypad1)) { _spr1Btn.enabled = true; }
		else { _spr1Btn.enabled = false;}
	}
	
	void Update_Key2 () {
		if (Input.GetKeyDown (KeyCode.Alpha2) || Input.GetKeyDown (KeyCode.Keypad2)) { Game_Demon(); }
		
		if (Input.GetKey (KeyCode.Alpha2) || Input.GetKey (KeyCode.Keypad2)) { _spr2Btn.enabled = true; }
		else { _spr2Btn.enabled = false;}
	}
	
	void Update_Key3 () {
		if (Input.GetKeyDown (KeyCode.Alpha3) || Input.GetKeyDown (KeyCode.Keypad3)) { Game_WaterBomb(); }
		
		if (Input.GetKey (KeyCode.Alpha3) || Input.GetKey (KeyCode.Keypad3)) { _spr3Btn.enabled = true; }
		else { _spr3Btn.enabled = false;}
	}
	
	void Update_Key4 () {
		if (Input.GetKeyDown (KeyCode.Alpha4) || Input.GetKeyDown (KeyCode.Keypad4)) { Game_Booster(); }
		
		if (Input.GetKey (KeyCode.Alpha4) || Input.GetKey (KeyCode.Keypad4)) { _spr4Btn.enabled = true; }
		else { _spr4Btn.enabled = false;}
	}
	
	void Update_Key5 () {
		if (Input.GetKeyDown (KeyCode.Alpha5) || Input.GetKeyDown (KeyCode.Keypad5)) { Game_HeadingLock(); }
		
		if (Input.GetKey (KeyCode.Alpha5) || Input.GetKey (KeyCode.Keypad5)) { _spr5Btn.enabled = true; }
		else { _spr5Btn.enabled = false;}
	}
	
	void Update_FlightStateCheck () { // 기체 상태 체크
		// Any status other than exactly 1 is treated as landed by the branch below.
		if (_bIsFlying &&  _RobotConnector._nFlightStatus == 1f) return;
		if (!_bIsFlying && _RobotConnector._nFlightStatus == 0f) return;
		
		if (_RobotConnector._nFlightStatus == 1f) {
			_bIsFlying = true;
			ShowEnergy();
		} else {
			_bIsFlying = false;
			// Collapses the battery bar to zero width while landed.
			_trBatteryBar.localScale = new Vector3(0f, 1f, 1f );
			HideEnergy();
		}
	}
	
	void Update_TeamCheck () { // 팀 체인지
		if (_bIsRedTeam && _RobotConnector._nTeam == 0) return;
		if (!_bIsRedTeam && _RobotConnector._nTeam == 1) return;
		
		// Any team value other than 0 is handled as blue here.
		if (_RobotConnector._nTeam == 0) {
			_bIsRedTeam = true;
			
			_sprTeamColor.spriteName = "Img_Bar_Red";
			_sprTeamColor2.spriteName = "Img_Bar_Red";
			_sprTeamColor2m.spriteName = "Img_Bar_Red";
			_lblTeamColorText.text = "Team\nRed";
			_sprCN_TeamColor.spriteName = "CN_Team Red";
			
			// Cancels the opposite fade first so two self-rescheduling chains don't fight over
			// _fBlueAlpha.
			CancelInvoke("Blue_Up");
			Blue_Down();
		} else {
			_bIsRedTeam = false;
			
			_sprTeamColor.spriteName = "Img_Bar_Blue";
			_sprTeamColor2.spriteName = "Img_Bar_Blue";
			_sprTeamColor2m.spriteName = "Img_Bar_Blue";
			_lblTeamColorText.text = "Team\nBlue";
			_sprCN_TeamColor.spriteName = "CN_Team Blue";
			
			CancelInvoke("Blue_Down");
			Blue_Up();
		}
	}
}
