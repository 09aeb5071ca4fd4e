/*
 * Runs a ground-control screen for up to ten drones. Keyboard keys and on-screen buttons become
 * two virtual sticks, and the current control mode maps those sticks to up/down, forward/back,
 * lateral and turn values. Each tick these values go out over serial, BLE or the second connector
 * type. Unity calls Awake, Start and Update; Start launches ContinuousSend, which calls
 * Send_Control(0) every _fSandInterval seconds, while buttons send one-off event bytes through the
 * same method. Shared state is the ten-slot arrays indexed by
 * _GroupControlManager._nCurConnectDrone - 1, the _bIsSetUI flag toggled by UI_Centrol and
 * UI_Outside, and the landing, stop and take-off latches. Connecting runs Search_Ports,
 * OnSearchCompleted, Connect_Port and Select_Drone in that order.
 */
using UnityEngine;

public class main : MonoBehaviour
{
    /// <summary>
    /// Current UI language. F1 flips it between ENGLISH and CHINESE, and Start uses it to choose
    /// which of the two logo sprites is shown.
    /// </summary>
    public ELanguage _eCurLanguage;
    /// <summary>
    /// Filled once in Awake from the active Each_Language objects in the scene. Update_Key_F1
    /// switches only these and the three entries of each ProgramManager cell, so objects that
    /// appear later are not switched unless they are cells.
    /// </summary>
    public Each_Language[] _arrEach_language;

    public UISprite _sprLogo_Tortetix;
    public UISprite _sprLogo_Galbetro;
    /// <summary>
    /// The ten-slot arrays share one index. Slot i uses _RobotConnector[i] for serial and BLE
    /// drones and _RobotConnector2[i] for CODRONE2 drones, and _eCurDroneType[i] decides which one
    /// Send_Control writes to. Start, Update_ShowBattery and Send_Control loop over indices 0-9, so
    /// each array must hold ten entries.
    /// </summary>
    public RobotConnector[] _RobotConnector = new RobotConnector[10];
    public RobotConnector2[] _RobotConnector2 = new RobotConnector2[10];
    /// <summary>
    /// Set by Connect_Port and cleared by Disconnect_Port for the selected slot only.
    /// </summary>
    public bool[] _bIsConnecting = new bool[10];
    public TrimManager[] _TrimManager = new TrimManager[10];

    /// <summary>
    /// Update_ControllerUI turns the _fCon1Count and _fCon2Count counters on these boards into
    /// indicator sprites. Board 1 also decides the mismatch warning against slot 0's drone type.
    /// </summary>
    public RobotConnectorBoard _RobotConnectorBoard_1;
    public RobotConnectorBoard _RobotConnectorBoard_2;
    public RobotConnectorBoard _RobotConnectorBoard_3;
    public RobotConnectorBoard _RobotConnectorBoard_4;

    public UISprite _sprController1;
    public UISprite _sprController2;
    public UISprite _sprController3;
    public UISprite _sprMismatch;

    public UISprite _sprController2_2;
    public UISprite _sprController2_3;
    public UISprite _sprController2_4;

    public UILabel _lblSelectedBLE_Name;

    public UIPopupList _UIPortList;

    public GameObject _BtnConnect;
    public GameObject _BtnDisconnect;
    public UILabel _lblDisconnect;
    public UISprite _sprDisconnect;
    public AutoFlicker _iconConnectFail;

    public UIPopupList _UIDroneList;
    public GameObject _BtnDroneList;
    public GameObject _BtnDeviceManager;

    public GameObject _BtnSimQuit;
    public GameObject _BtnSim;
    public GameObject _BtnSimReset;
    public GameObject _BtnSimView;
    public GameObject _BtnSimMode;
    public GameObject _BtnSimRC_Abs;
    public GameObject _goSimGameUI;

    /// <summary>
    /// _bIsSetUI is true while the flight panels are shown (UI_Centrol); it gates Send_Control, the
    /// polling in ContinuousSend and disconnect handling. _bIsSimUI is true while the simulator
    /// panels are shown. Both false means the connect screen, where Update_ControllerUI and F2 are
    /// active.
    /// </summary>
    public bool _bIsSetUI = false;
    public bool _bIsSimUI = false;
    public Transform _trGear;
    public GameObject _goBLESelectSet;
    /// <summary>
    /// While true, Update_BLE calls BleDiscovery on every frame. DiscoveryBLE sets it, and a
    /// finished scan, a BLE connect or a disconnect clears it.
    /// </summary>
    bool _bIsDiscovery = false;
    public GameObject _goBtnDiscovery;
    public GameObject _goDiscoveryRotor;
    public GameObject _goConnectingRotor;
    public GameObject _goBtnMyDroneConnect;
    public UILabel _lblMyDrone;
    /// <summary>
    /// Scan slot 0-5 of the last device whose raw name matched the saved bookmark. ConnectMyDrone
    /// maps it onto ConnectBLE1-6; it stays 0 until a match is found.
    /// </summary>
    int _nMyDroneListNumber;
    public UISprite _sprDisconnectRedBox;
    /// <summary>
    /// The selected slot's LinkStateDisconnect from the previous frame, so Update_DisconnectDroneUI
    /// reacts to changes only and not to a steady value.
    /// </summary>
    public int _nLinkStateDisconnectCheck;

    /// <summary>
    /// Seconds spent scanning since DiscoveryBLE reset it. Once past 6, Update_BLE forces the scan
    /// to end and then stays idle until the next discovery.
    /// </summary>
    public float _fScanTimeOut = 0;

    public ProgramManager _ProgramManager;
    /// <summary>
    /// Per-slot drone type, set by Change_Drone. Slot 0 also drives the battery, speed, position,
    /// flip, mode and key-handler checks, whichever slot is selected.
    /// </summary>
    public EDroneType[] _eCurDroneType = new EDroneType[10];
    public GameManager _GameManager;
    public GameObject _goGameUIBox;
    public GameObject _goCoDroneUIBox;
    public GroupControlManager _GroupControlManager;
    public CoDronSensorManager _CoDronSensorManager;
    public LockManager _LockManager;
    public SimulationManager _SimulationManager;
    public bool _bIsSimulation = false;
    public GameObject _goSimulationGroup;
    public GameObject _grpConnectingBoard;
    public MiniGameManager _MiniGameManager;

    /// <summary>
    /// Stick-to-axis layout A-D. The switch in Send_Control applies it, and Update_CheckKey uses it
    /// to name recorded moves.
    /// </summary>
    public EMode _eControlMode;
    public UILabel _lblControlModeText;
    public UISprite _sprModeL_U;
    public UISprite _sprModeL_D;
    public UISprite _sprModeL_L;
    public UISprite _sprModeL_R;
    public UISprite _sprModeL_F;
    public UISprite _sprModeL_B;
    public UISprite _sprModeL_LT;
    public UISprite _sprModeL_RT;
    public UISprite _sprModeR_U;
    public UISprite _sprModeR_D;
    public UISprite _sprModeR_L;
    public UISprite _sprModeR_R;
    public UISprite _sprModeR_F;
    public UISprite _sprModeR_B;
    public UISprite _sprModeR_LT;
    public UISprite _sprModeR_RT;

    public UILabel _lblKeyName_LU;
    public UILabel _lblKeyName_LD;
    public UILabel _lblKeyName_LL;
    public UILabel _lblKeyName_LR;
    public UILabel _lblKeyName_RU;
    public UILabel _lblKeyName_RD;
    public UILabel _lblKeyName_RL;
    public UILabel _lblKeyName_RR;
    public UISprite _sprCN_KeyName_LU;
    public UISprite _sprCN_KeyName_LD;
    public UISprite _sprCN_KeyName_LL;
    public UISprite _sprCN_KeyName_LR;
    public UISprite _sprCN_KeyName_RU;
    public UISprite _sprCN_KeyName_RD;
    public UISprite _sprCN_KeyName_RL;
    public UISprite _sprCN_KeyName_RR;

    public UITexture _texBG_Red;
    public UITexture _texBG_Blue;
    public AutoFade _autoFadeBG;

    /// <summary>
    /// Stick smoothing level, 0-10. At 0 a key jumps the virtual stick straight to its limit; above
    /// 0 the stick ramps at (11 - _nDelay) * 100 units per second in both directions.
    /// </summary>
    public int _nDelay;
    public UILabel _lblDelay;
    public UISprite _sprDelayBtn_M;
    public UISprite _sprDelayBtn_P;

    /// <summary>
    /// Offsets for the small drone icon after a trim key. X and Y are set to ±25, roll to ±45
    /// degrees, and Z (used as a scale) to 1.5 or 0.5. Update_OffsetUI_Drone eases them back to 0,
    /// 0, 0 and 1.
    /// </summary>
    public float _fOffsetX;
    public float _fOffsetY;
    public float _fOffsetRoll;
    public float _fOffsetZ;
    public UISprite _sprOffsetBtn_XM;
    public UISprite _sprOffsetBtn_XP;
    public UISprite _sprOffsetBtn_YM;
    public UISprite _sprOffsetBtn_YP;
    public UISprite _sprOffsetBtn_RollM;
    public UISprite _sprOffsetBtn_RollP;
    public UISprite _sprOffsetBtn_ZM;
    public UISprite _sprOffsetBtn_ZP;
    public GameObject _goOffsetDrone;
    public Transform _trOffsetDron;

    public UISprite _sprTrimBox;
    public GameObject _goBtnTrim_TurnL;
    public GameObject _goBtnTrim_TurnR;
    public GameObject _goBtnTrim_Up;
    public GameObject _goBtnTrim_Dn;
    public Transform _trTrimUI;

    public UISprite _sprLeftBtn_W;
    public UISprite _sprLeftBtn_S;
    public UISprite _sprLeftBtn_A;
    public UISprite _sprLeftBtn_D;
    public Transform _trValuePoint_L;
    /// <summary>
    /// Left virtual stick position in UI units, kept within ±_nLim_L_X and ±_nLim_L_Y. Send_Control
    /// and the value labels double it, so a limit of 50 gives commands of ±100.
    /// </summary>
    public float _fControl_L_X;
    public float _fControl_L_Y;
    public GameObject _goTabBtn;
    public UISprite _sprFlip_Tab;
    public UISprite _sprRightBtn_Up;
    public UISprite _sprRightBtn_Down;
    public UISprite _sprRightBtn_Left;
    public UISprite _sprRightBtn_Right;
    public Transform _trValuePoint_R;
    public float _fControl_R_X;
    public float _fControl_R_Y;
    public UISprite _sprIconFlip;

    public int _nSelectAxis;
    /// <summary>
    /// Per-axis stick limits. Mouse or Ctrl-key editing keeps them within 10-50, and Select_Drone
    /// sets them to 50 or 30. The power-area sprites are sized to twice these values, so the sprite
    /// frames the full travel of the dot.
    /// </summary>
    public int _nLim_L_X = 50;
    public int _nLim_L_Y = 50;
    public int _nLim_R_X = 50;
    public int _nLim_R_Y = 50;
    public UISprite _UISprPowerArea_L;
    public UISprite _UISprPowerArea_R;
    public UILabel _UILbl_Reduce;
    public UILabel _UILbl_Expand;
    public UILabel _UIlbl_Axis;
    public Transform _trKeyLeftBox;
    public Transform _trKeyRightBox;
    /// <summary>
    /// While one of these flags is set, Update_EditPower resizes that side's limits from the mouse
    /// on every frame. The on-screen handle press and release handlers set and clear them.
    /// </summary>
    public bool _bIsEditPower_L = false;
    public bool _bIsEditPower_R = false;
    public int _nAreaL_MousePosX;
    public int _nAreaL_MousePosY;
    public int _nAreaR_MousePosX;
    public int _nAreaR_MousePosY;
    public TrailRenderer _trL;
    public TrailRenderer _trR;

    /// <summary>
    /// Mode-mapped axis values, rebuilt from the sticks on every Send_Control call. Landing, stop
    /// and take-off zero them before the mode switch refills them in the same call.
    /// </summary>
    public float _fUpDn;
    public float _fFwBw;
    public float _fLR;
    public float _fTurn;

    /// <summary>
    /// Each direction has three flags. The _Click flag is held by the on-screen button handlers.
    /// The plain flag is the merged key-or-button state that the stick code reads. The _Old flag
    /// holds the last recorded state, so Update_CheckKey logs only changes.
    /// </summary>
    public bool _bIsW = false;
    public bool _bIsS = false;
    public bool _bIsA = false;
    public bool _bIsD = false;
    public bool _bIsW_Click = false;
    public bool _bIsS_Click = false;
    public bool _bIsA_Click = false;
    public bool _bIsD_Click = false;
    public bool _bIsW_Old = false;
    public bool _bIsS_Old = false;
    public bool _bIsA_Old = false;
    public bool _bIsD_Old = false;

    public bool _bIsUp = false;
    public bool _bIsDown = false;
    public bool _bIsLeft = false;
    public bool _bIsRight = false;
    public bool _bIsUp_Click = false;
    public bool _bIsDown_Click = false;
    public bool _bIsLeft_Click = false;
    public bool _bIsRight_Click = false;
    public bool _bIsUp_Old = false;
    public bool _bIsDown_Old = false;
    public bool _bIsLeft_Old = false;
    public bool _bIsRight_Old = false;
    /// <summary>
    /// _bFlipMode_Click is held by the on-screen flip button, and _bFlipMode is the merged
    /// Tab-or-button state. The Flip methods accept either flag.
    /// </summary>
    public bool _bFlipMode_Click = false;
    public bool _bFlipMode = false;

    public UILabel _lblValueLX;
    public UILabel _lblValueLY;
    public UILabel _lblValueRX;
    public UILabel _lblValueRY;

    /// <summary>
    /// D1 flags build slot 0's throttle and turn in twin control, and D2 flags build slot 1's. The
    /// key forms come from holding opposite keys together (A+D up, W+S down, Left+Right up, Up+Down
    /// down); the _Click forms come from the twin buttons.
    /// </summary>
    public bool _bIsUp_D1 = false;
    public bool _bIsDn_D1 = false;
    public bool _bIsUp_D2 = false;
    public bool _bIsDn_D2 = false;
    public bool _bIsUp_D1_Click = false;
    public bool _bIsDn_D1_Click = false;
    public bool _bIsLT_D1_Click = false;
    public bool _bIsRT_D1_Click = false;
    public bool _bIsUp_D2_Click = false;
    public bool _bIsDn_D2_Click = false;
    public bool _bIsLT_D2_Click = false;
    public bool _bIsRT_D2_Click = false;

    public UISprite _sprSpaceBtn;
    /// <summary>
    /// Landing, stop and take-off latches. Once triggered, Send_Control replaces the event byte on
    /// each further call until the counter passes its limit. For example, landing forces 0xA1 for
    /// 11 calls in a row, and take-off forces 0xB1 for 21.
    /// </summary>
    int _nLandingCount = 10;
    int _nCurLandingCount = 0;
    public bool _bIsLanding = false;
    int _nStopCount = 10;
    int _nCurStopCount = 0;
    public bool _bIsStop = false;

    public UISprite _sprShiftBtn;
    int _nResetYawCount = 20;
    int _nCurResetYawCount = 0;
    public bool _bIsResetYaw = false;
    /// <summary>
    /// Set to 1 by Set_Absolute and 2 by Set_RC. On event 0xE0 or 0xE1, Send_Control turns it into
    /// mode value 0x10 or 0x20 on every slot; these are the values Update_Show_FDMode shows as
    /// flight and drive.
    /// </summary>
    int _nCurChangeCoD_Mode = 1;

    public UISprite _sprMpde_Flight;
    public UISprite _sprMpde_Drive;
    public Transform _trBatteryBarCoD;
    public UISprite _UISprBatteryEFCoD;
    public UILabel _lblSpeed;
    public UISprite _sprOffsetBtn_Speed;
    public GameObject _goBtnSpeed;
    public GameObject _goBtn_Record;
    public GameObject _goBtn_Play;

    public GameObject _goGrp_Cell;

    public AutoMove _autoMoveTopBtns;
    public AutoMove _autoMoveControl;
    public AutoMove _autoMoveCell;
    public AutoMove _autoMoveGame_And_GControl;
    public AutoMove _autoMoveIcon;
    public AutoAlpha _autoAlphaLogo;

    public AutoMove _autoMoveSim_Left;
    public AutoMove _autoMoveSim_Right;
    public AutoMove _autoMoveSim_Bottom;

    public UILabel _lblAbsolute;
    public UILabel _lblNormal;
    public UISprite _sprCN_Absolute;
    public UISprite _sprCN_Normal;
    public UILabel _lblResetYaw;
    public UISprite _sprCN_ResetYaw;
    public UISprite _sprCN_TakeOff;
    public GameObject _btnBeginner;
    public GameObject _btnExpert;
    public GameObject _btnAbsolute;
    public GameObject _btnNormal;

    /// <summary>
    /// Altitude-hold correction and resulting throttles, recomputed inside Send_Control on every
    /// call that reaches the bottom-sensor or twin-sync branches.
    /// </summary>
    public int _nAdd_UpDn;
    public int _nAuto_UpDn;
    public int _nAuto_UpDn_Twin;

    /// <summary>
    /// Seconds between ContinuousSend ticks, read each time the loop reschedules. Change_Drone sets
    /// it only for the two entries that map to CODRONE (0.04 and 0.02), so other entries keep
    /// whichever interval was set last.
    /// </summary>
    public float _fSandInterval = 0.02f;
    public bool _bIsModeLink = true;

    public UISprite _sprResetYaw;
    public UISprite _sprResetYawCellBtn;
    public GameObject _goUIMoter;
    public GameObject _goUIRange3;
    public GameObject _goUIImageFlow;
    public Transform _trUIAxis;
    public Transform _trUISensor;

    public GameObject _goPositionXYZ;
    public UILabel _lblPositionX;
    public UILabel _lblPositionY;
    public UILabel _lblPositionZ;
    public GameObject _goBtnImageFlow;
    public GameObject _goBtnRange;
    public GameObject _goBtnAxis;
    public GameObject _goBtnSensor;

    /// <summary>
    /// Six scan-result slots. Update_BLE fills them from Devices[0..5], and ConnectBLE1-6 connect
    /// by the same index.
    /// </summary>
    public GameObject[] _goBLE_Button = new GameObject[6];
    public UILabel[] _lblBLE_Name = new UILabel[6];
    public UILabel[] _lblBLE_Distance = new UILabel[6];
    public UISprite[] _sprBookMark = new UISprite[6];

    /// <summary>
    /// Four propeller rotators with no code in this class.
    /// </summary>
    public AutoRotate[] _scrPropeller = new AutoRotate[4];

    /// <summary>
    /// Variant flags set by Change_Drone for the CODRONE2 entries. _bCoDroneMINI enables Tab flip
    /// mode and the 50-unit limits and hides the position, range and image-flow panels in
    /// Select_Drone.
    /// </summary>
    public bool _bCoDroneMINI = false;
    public bool _bCoDroneDIY = true;
    /// <summary>
    /// F2 toggles this on the connect screen; while true, the logo-connect group is slid up to y
    /// 390. Connect_Port clears it, slides the group back and disconnects simulation connectors
    /// 2-4.
    /// </summary>
    public bool _bConnect234_Show = false;
    public GameObject _goLogoConnect;
    public AutoMove _autoMove_Logo_Connect;
    public UILabel _lblCount;

    #region Unity
    /// <summary>
    /// Runs before Start. Panels begin at the same off-screen positions that UI_Outside moves them
    /// to, so the first UI_Centrol slides them in from there.
    /// </summary>
    void Awake()
    {
        Screen.SetResolution(1024, 600, false); //Check Point!! Write your default screen ratio here.

        _autoMoveTopBtns.gameObject.transform.localPosition = new Vector3(0, 80, 0);
        _autoMoveControl.gameObject.transform.localPosition = new Vector3(-780, 0, 0);
        _autoMoveCell.gameObject.transform.localPosition = new Vector3(0, 430, 0);
        _autoMoveGame_And_GControl.gameObject.transform.localPosition = new Vector3(0, -190, 0);
        _autoMoveIcon.gameObject.transform.localPosition = new Vector3(260, 0, 0);

        _autoMoveSim_Left.gameObject.transform.localPosition = new Vector3(-600, 0, 0);
        _autoMoveSim_Right.gameObject.transform.localPosition = new Vector3(512, 0, 0);
        _autoMoveSim_Bottom.gameObject.transform.localPosition = new Vector3(0, -240, 0);

        // Clears the four trim set-points of the selected slot. _nCurConnectDrone is 1-based here
        // as everywhere in this class, so it must be 1-10 or the index falls outside the arrays.
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimRollSet = 0;
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimPitchSet = 0;
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimYawSet = 0;
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimThrottleSet = 0;

        _arrEach_language = FindObjectsOfType<Each_Language>();
    }

    void Start()
    {
        // Both connectors of every slot start disabled. Connect_Port and Select_Drone later enable
        // only the one that matches the slot's drone type.
        for (int i = 0; i < 10; i++)
        {
            _RobotConnector[i].enabled = false;
            _RobotConnector2[i].enabled = false;
        }
        
        // Stretches both full-screen backgrounds to the current screen size.
        _texBG_Red.height = Screen.height;
        _texBG_Red.width = Screen.width;
        _texBG_Blue.height = Screen.height;
        _texBG_Blue.width = Screen.width;

        _sprController1.enabled = false;
        _sprController2.enabled = false;
        _sprController3.enabled = false;
        _sprMismatch.enabled = false;
        _iconConnectFail.gameObject.SetActive(false);

        // Delay starts at 0, so stick keys act at full limit instantly until the user raises it.
        _nDelay = 0;
        _lblDelay.text = _nDelay.ToString();

        _BtnDisconnect.SetActive(false);
        // Every connector of both kinds reports to the same four handlers. Those handlers always
        // act on the selected slot, not on the sender.
        foreach (var robotController in _RobotConnector)
        {
            robotController.OnConnected += OnConnected;
            robotController.OnConnectionFailed += OnConnectionFailed;
            robotController.OnDisconnected += OnDisconnected;
            robotController.OnSearchCompleted += OnSearchCompleted;
        }
        foreach (var robotController in _RobotConnector2)
        {
            robotController.OnConnected += OnConnected;
            robotController.OnConnectionFailed += OnConnectionFailed;
            robotController.OnDisconnected += OnDisconnected;
            robotController.OnSearchCompleted += OnSearchCompleted;
        }
        // Starts the port scan. The _bProhibitionTime flag it sets blocks Connect_Port until 0.1 s
        // after OnSearchCompleted has refilled the list.
        Search_Ports();

        // Advances the mode once to draw the key labels, so a serialized A appears as mode B
        // (label "2") after startup.
        Change_ControlMode();

        // Starts the send loop. It reschedules itself by name, so every extra call would start
        // another loop running alongside at the same rate.
        ContinuousSend();

        _autoAlphaLogo.ShowIMG();
        _goBLESelectSet.SetActive(false);
        _goBtnMyDroneConnect.SetActive(false);
        _goBtnDiscovery.SetActive(false);
        _BtnSimQuit.SetActive(false);
        _BtnSimMode.SetActive(false);
        _BtnSimReset.SetActive(false);
        _BtnSimView.SetActive(false);
        _BtnSimRC_Abs.SetActive(false);
        _goSimGameUI.SetActive(false);
        _SimulationManager.enabled = false;
        _SimulationManager._goGrpCamUI.SetActive(false);

        _goConnectingRotor.SetActive(false);
        TrailRenderer_Off();

        // Bookmark stars stay hidden until Update_BLE finds a scan result matching the saved name.
        _sprBookMark[0].enabled = false;
        _sprBookMark[1].enabled = false;
        _sprBookMark[2].enabled = false;
        _sprBookMark[3].enabled = false;
        _sprBookMark[4].enabled = false;
        _sprBookMark[5].enabled = false;

        // On macOS and Linux the device-manager button is moved to its hidden spot, because
        // Start_DeviceManager launches a Windows console. UI_Reset_DeviceManager skips these
        // platforms for the same reason.
        switch(Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXDashboardPlayer:
            case RuntimePlatform.LinuxPlayer:
                {
                    UI_Hide_DeviceManager();
                }
                break;
        }
        _goSimulationGroup.SetActive(false);
        _sprDisconnectRedBox.enabled = false;
        _sprLogo_Tortetix.enabled = false;
        _sprLogo_Galbetro.enabled = false;
        // Each language shows its own logo sprite; any other language value leaves both logos
        // hidden.
        if (_eCurLanguage == ELanguage.ENGLISH)
        {
            _sprLogo_Tortetix.enabled = true;
        }
        else if (_eCurLanguage == ELanguage.CHINESE)
        {
            _sprLogo_Galbetro.enabled = true;
        }
        _sprIconFlip.enabled = false;
    }
    /// <summary>
    /// Heartbeat of the program: it sends the current control state, polls telemetry, and then
    /// schedules itself again.
    /// </summary>
    void ContinuousSend()
    {
        // Runs on every tick whatever the state. Send_Control itself returns at once unless the
        // flight panels are up, so nothing is sent on the connect or sim screens.
        Send_Control(0);
        for (int i = 0; i < 10; i++)
        {
            // Polls only first-connector slots whose link is up and whose port is open, and only
            // while the flight panels are shown.
            if (_RobotConnector[i].LinkStateConnected == 1 && _RobotConnector[i]._opened && _bIsSetUI)
            {
                // Outside the mini game, each tick asks for flow data and sends requests 20 and 9,
                // plus 14 when motor 0 reports zero forward and reverse. During the mini game only
                // IMU data is requested.
                if (!_MiniGameManager._bIsMiniGame)
                {
                    _RobotConnector[i].GetFlow();
                    _RobotConnector[i].send(20);
                    _RobotConnector[i].send(9);
                    if (_RobotConnector[i].Motor[0].forward + _RobotConnector[i].Motor[0].reverse == 0)
                    {
                        _RobotConnector[i].send(14);
                    }
                }
                else
                {
                    _RobotConnector[i].GetImu();
                }
            }
        }
        // Invoke by name reads _fSandInterval on each call, so a change from Change_Drone takes
        // effect from the next tick without restarting the loop.
        Invoke("ContinuousSend", _fSandInterval);
    }

    /// <summary>
    /// UI_Centrol turns the stick trails on 0.6 s after it runs; UI_Outside cancels that and turns
    /// them off.
    /// </summary>
    void TrailRenderer_On()
    {
        _trL.enabled = true;
        _trR.enabled = true;
    }
    void TrailRenderer_Off()
    {
        _trL.enabled = false;
        _trR.enabled = false;
    }

    /// <summary>
    /// Opens the Windows device manager console through the shell; the button is moved aside on
    /// other platforms in Start and UI_Reset_DeviceManager.
    /// </summary>
    public void Start_DeviceManager()
    {
        System.Diagnostics.Process.Start("devmgmt.msc");
    }
    /// <summary>
    /// Moves the button 50 units up, its hidden position. UI_Reset_DeviceManager moves it back to y
    /// 0, except on the macOS and Linux players.
    /// </summary>
    public void UI_Hide_DeviceManager()
    {
        _BtnDeviceManager.transform.localPosition = new Vector3(152, 50, 0);
    }
    public void UI_Reset_DeviceManager()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXDashboardPlayer:
            case RuntimePlatform.LinuxPlayer:
                break;
            default:
                _BtnDeviceManager.transform.localPosition = new Vector3(152, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Runs only on the connect screen. It lights one controller indicator for each board counter
    /// above zero.
    /// </summary>
    void Update_ControllerUI()
    {
        if (_bIsSetUI)
        {
            return;
        }
        if (_bIsSimUI)
        {
            return;
        }
        _sprController1.enabled = false;
        _sprController2.enabled = false;
        _sprController3.enabled = false;
        // Board 1 has three counters with their own sprites; boards 2-4 report only counter 2,
        // which feeds the _2_2 to _2_4 sprites.
        if (_RobotConnectorBoard_1._fCon1Count > 0)
        {
            _sprController1.enabled = true;
        }
        else
        {
            _sprController1.enabled = false;
        }
        if (_RobotConnectorBoard_1._fCon2Count > 0)
        {
            _sprController2.enabled = true;
        }
        else
        {
            _sprController2.enabled = false;
        }
        if (_RobotConnectorBoard_1._fCon3Count > 0)
        {
            _sprController3.enabled = true;
        }
        else
        {
            _sprController3.enabled = false;
        }
        // Shows the mismatch sprite for counter 1 with a CODRONE2 slot 0, or for counter 2 with
        // any other type. When both counters are positive, the counter-1 test decides.
        if (_RobotConnectorBoard_1._fCon1Count > 0 || _RobotConnectorBoard_1._fCon2Count > 0)
        {
            if (_RobotConnectorBoard_1._fCon1Count > 0 && _eCurDroneType[0] == EDroneType.CODRONE2)
            {
                _sprMismatch.enabled = true;
            }
            else if (_RobotConnectorBoard_1._fCon1Count > 0 && _eCurDroneType[0] != EDroneType.CODRONE2)
            {
                _sprMismatch.enabled = false;
            }
            else if (_RobotConnectorBoard_1._fCon2Count > 0 && _eCurDroneType[0] != EDroneType.CODRONE2)
            {
                _sprMismatch.enabled = true;
            }
            else if (_RobotConnectorBoard_1._fCon2Count > 0 && _eCurDroneType[0] == EDroneType.CODRONE2)
            {
                _sprMismatch.enabled = false;
            }
        }
        else
        {
            _sprMismatch.enabled = false;
        }

        if (_RobotConnectorBoard_2._fCon2Count > 0)
        {
            _sprController2_2.enabled = true;
        }
        else
        {
            _sprController2_2.enabled = false;
        }
        if (_RobotConnectorBoard_3._fCon2Count > 0)
        {
            _sprController2_3.enabled = true;
        }
        else
        {
            _sprController2_3.enabled = false;
        }
        if (_RobotConnectorBoard_4._fCon2Count > 0)
        {
            _sprController2_4.enabled = true;
        }
        else
        {
            _sprController2_4.enabled = false;
        }
    }

    /// <summary>
    /// Lays out the trim box for one drone type. DRONE_FIGHTER shows only the turn buttons in a
    /// 160-wide box. CODRONE shows all four in a 210 box shifted 50 right. CODRONE2 hides them and
    /// shows the speed button. Any other type leaves the layout as it was.
    /// </summary>
    public void Change_TrimUI(EDroneType p_Drone)
    {
        if (p_Drone == EDroneType.DRONE_FIGHTER)
        {
            _sprTrimBox.width = 160;
            _goBtnTrim_TurnL.SetActive(true);
            _goBtnTrim_TurnR.SetActive(true);
            _goBtnTrim_Up.SetActive(false);
            _goBtnTrim_Dn.SetActive(false);
            _goBtnSpeed.SetActive(false);
            _trTrimUI.localPosition = new Vector3(0, 0, 0);
        }
        else if (p_Drone == EDroneType.CODRONE)
        {
            _sprTrimBox.width = 210;
            _goBtnTrim_TurnL.SetActive(true);
            _goBtnTrim_TurnR.SetActive(true);
            _goBtnTrim_Up.SetActive(true);
            _goBtnTrim_Dn.SetActive(true);
            _goBtnSpeed.SetActive(false);
            _trTrimUI.localPosition = new Vector3(50, 0, 0);
        }
        else if (p_Drone == EDroneType.CODRONE2)
        {
            _sprTrimBox.width = 160;
            _goBtnTrim_TurnL.SetActive(false);
            _goBtnTrim_TurnR.SetActive(false);
            _goBtnTrim_Up.SetActive(false);
            _goBtnTrim_Dn.SetActive(false);
            _goBtnSpeed.SetActive(true);
            _trTrimUI.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Runs every frame. Slot 0 feeds the main bars and warning, each of the ten slots feeds a
    /// group bar, and slots 0 and 1 feed the twin bars.
    /// </summary>
    public void Update_ShowBattery()
    {
        float fBattery = 0;
        if (_eCurDroneType[0] == EDroneType.DRONE_FIGHTER)
        {
            // DRONE_FIGHTER readings are divided by 200 and the other types by 100. A reading of
            // 100 therefore fills half a bar for that type and a full bar for the others.
            fBattery = _RobotConnector[0]._nBattery / 200.00f;
        }
        else if (_eCurDroneType[0] == EDroneType.CODRONE)
        {
            fBattery = _RobotConnector[0].State.battery / 100.00f;
            // Below 0.4 the low-battery warning is shown; for example, a reading of 35 gives 0.35.
            // The enabled check avoids rewriting the same value on every frame.
            if (fBattery >= 0.4f)
            {
                if (_CoDronSensorManager._sprWarningBatt.enabled)
                {
                    _CoDronSensorManager._sprWarningBatt.enabled = false;
                }
            }
            else if (fBattery < 0.4f)
            {
                if (!_CoDronSensorManager._sprWarningBatt.enabled)
                {
                    _CoDronSensorManager._sprWarningBatt.enabled = true;
                }
            }
        }
        else if (_eCurDroneType[0] == EDroneType.CODRONE2)
        {
            fBattery = _RobotConnector2[0].state.battery / 100.00f;
            if (fBattery >= 0.4f)
            {
                if (_CoDronSensorManager._sprWarningBatt.enabled)
                {
                    _CoDronSensorManager._sprWarningBatt.enabled = false;
                }
            }
            else if (fBattery < 0.4f)
            {
                if (!_CoDronSensorManager._sprWarningBatt.enabled)
                {
                    _CoDronSensorManager._sprWarningBatt.enabled = true;
                }
            }
            // Shows the speed level reported by the drone, so the label follows Change_Speed only
            // after the drone's state comes back. A reported value outside 1-3 leaves the text as
            // it was.
            if (_RobotConnector2[0].state.controlSpeed == 1)
            {
                _lblSpeed.text = "S1 (30%)";
            }
            else if (_RobotConnector2[0].state.controlSpeed == 2)
            {
                _lblSpeed.text = "S2 (70%)";
            }
            else if (_RobotConnector2[0].state.controlSpeed == 3)
            {
                _lblSpeed.text = "S3 (100%)";
            }
        }

        // Clamps to 0-1 so a reading above the scale never stretches the bar past full.
        if (fBattery > 1.0f)
        {
            fBattery = 1.0f;
        }
        else if (fBattery < 0)
        {
            fBattery = 0;
        }
        _GameManager._trBatteryBar.localScale = new Vector3(fBattery, 1, 1);
        _trBatteryBarCoD.localScale = new Vector3(fBattery, 1, 1);

        // Group bars scale on Y for all ten slots; the twin bars below scale on X for slots 0 and
        // 1 only.
        for (int i = 0; i < 10; i++)
        {
            if (_eCurDroneType[i] == EDroneType.DRONE_FIGHTER)
            {
                fBattery = _RobotConnector[i]._nBattery / 200.00f;
            }
            else if (_eCurDroneType[i] == EDroneType.CODRONE)
            {
                fBattery = _RobotConnector[i].State.battery / 100.00f;
            }
            else if (_eCurDroneType[i] == EDroneType.CODRONE2)
            {
                fBattery = _RobotConnector2[i].state.battery / 100.00f;
            }
            if (fBattery > 1.0f)
            {
                fBattery = 1.0f;
            }
            else if (fBattery < 0)
            {
                fBattery = 0;
            }
            _GroupControlManager._trUseDroneBattery[i].localScale = new Vector3(1, fBattery, 1);
        }

        for (int i = 0; i < 2; i++)
        {
            if (_eCurDroneType[i] == EDroneType.DRONE_FIGHTER)
            {
                fBattery = _RobotConnector[i]._nBattery / 200.00f;
            }
            else if (_eCurDroneType[i] == EDroneType.CODRONE)
            {
                fBattery = _RobotConnector[i].State.battery / 100.00f;
            }
            else if (_eCurDroneType[i] == EDroneType.CODRONE2)
            {
                fBattery = _RobotConnector2[i].state.battery / 100.00f;
            }
            if (fBattery > 1.0f)
            {
                fBattery = 1.0f;
            }
            else if (fBattery < 0)
            {
                fBattery = 0;
            }
            _GroupControlManager._trUseDroneBatteryTwin[i].localScale = new Vector3(fBattery, 1, 1);
        }
    }
    /// <summary>
    /// Fades the flash overlays by 0.2 every 0.1 s. ResetYaw sets the alpha to 1, so the flash
    /// lasts about five steps, or half a second; the CoDrone and twin overlays copy the same alpha.
    /// </summary>
    void BatteryBarEffect()
    {
        _GameManager._UISprBatteryEF.alpha = _GameManager._UISprBatteryEF.alpha - 0.2f;
        _UISprBatteryEFCoD.alpha = _GameManager._UISprBatteryEF.alpha;

        _GroupControlManager._UISprBatteryTwinEF[0].alpha = _GameManager._UISprBatteryEF.alpha;
        _GroupControlManager._UISprBatteryTwinEF[1].alpha = _GameManager._UISprBatteryEF.alpha;

        if (_GameManager._UISprBatteryEF.alpha > 0)
        {
            Invoke("BatteryBarEffect", 0.1f);
        }
    }
    /// <summary>
    /// For CODRONE on slot 0, shows the flight sprite for mode 0x10 and the drive sprite for 0x20,
    /// the values Set_Absolute and Set_RC request. Other mode values keep the last sprites; other
    /// types hide both.
    /// </summary>
    void Update_Show_FDMode()
    {
        if (_eCurDroneType[0] == EDroneType.CODRONE)
        {
            if (_RobotConnector[0].State.modePetrone == 0x10)
            {
                _sprMpde_Flight.enabled = true;
                _sprMpde_Drive.enabled = false;
            }
            else if (_RobotConnector[0].State.modePetrone == 0x20)
            {
                _sprMpde_Flight.enabled = false;
                _sprMpde_Drive.enabled = true;
            }
        }
        else
        {
            _sprMpde_Flight.enabled = false;
            _sprMpde_Drive.enabled = false;
        }
    }

    /// <summary>
    /// Reacts to changes in the selected slot's LinkStateDisconnect while the flight panels are up.
    /// A change to 0 hides the red box; a change to 1 aborts take-off, shows the box and starts
    /// reconnecting the bookmarked device.
    /// </summary>
    void Update_DisconnectDroneUI()
    {
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].LinkStateDisconnect == 0 && _nLinkStateDisconnectCheck != _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].LinkStateDisconnect && _bIsSetUI)
        {
            _sprDisconnectRedBox.enabled = false;
        }
        else if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].LinkStateDisconnect == 1 && _nLinkStateDisconnectCheck != _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].LinkStateDisconnect && _bIsSetUI)
        {
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Abort_TakeOff();
            _sprDisconnectRedBox.enabled = true;
            // ConnectMyDrone uses the scan index of the last bookmark match, so the reconnect goes
            // to that list position after ConnectBLE's 2 s delay.
            ConnectMyDrone();
        }

        // Stored on every frame, even on the connect screen, so a change there does not fire later
        // when the panels come up.
        _nLinkStateDisconnectCheck = _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].LinkStateDisconnect;
    }

    /// <summary>
    /// Shows slot 0's position with two decimals; for example, 1.234 becomes "1.23 m". Labels are
    /// not touched for other types.
    /// </summary>
    void Update_Position()
    {
        if (_eCurDroneType[0] != EDroneType.CODRONE2)
        {
            return;
        }
        _lblPositionX.text = string.Format("{0:f2}", _RobotConnector2[0].position.x) + " m";
        _lblPositionY.text = string.Format("{0:f2}", _RobotConnector2[0].position.y) + " m";
        _lblPositionZ.text = string.Format("{0:f2}", _RobotConnector2[0].position.z) + " m";
    }

    /// <summary>
    /// Together with Delay_Plus, keeps _nDelay within 0-10. The label is refreshed even when the
    /// value is already at its bound.
    /// </summary>
    public void Delay_Minus()
    {
        if (_nDelay > 0)
        {
            _nDelay = _nDelay - 1;
        }
        _lblDelay.text = _nDelay.ToString();
    }

    public void Delay_Plus()
    {
        if (_nDelay < 10)
        {
            _nDelay = _nDelay + 1;
        }
        _lblDelay.text = _nDelay.ToString();
    }

    /// <summary>
    /// Cycles the requested speed 1→2→3→1, starting from the level the drone last reported. It
    /// raises SpeedPressed to 3, the same value every request flag on this connector uses. A
    /// reported level outside 1-3 requests nothing.
    /// </summary>
    public void Change_Speed()
    {
        if (_RobotConnector2[0].state.controlSpeed == 1)
        {
            _RobotConnector2[0]._nSpeed = 2;
            _RobotConnector2[0].SpeedPressed = 3;
        }
        else if (_RobotConnector2[0].state.controlSpeed == 2)
        {
            _RobotConnector2[0]._nSpeed = 3;
            _RobotConnector2[0].SpeedPressed = 3;
        }
        else if (_RobotConnector2[0].state.controlSpeed == 3)
        {
            _RobotConnector2[0]._nSpeed = 1;
            _RobotConnector2[0].SpeedPressed = 3;
        }
    }

    /// <summary>
    /// Sends event 133 first, which reaches the drone only while the flight panels are up, then
    /// starts the icon nudge. DRONE_FIGHTER stops there. Other types get a roll request 10 below
    /// the drone's reported trim on the second connector and, when TrimSet is 1, a -10 step of
    /// TrimRollSet. Starting from 0 in steps of 10 this stops at -500: at -500 the next press is
    /// ignored.
    /// </summary>
    public void OffsetX_Minus()
    {
        Send_Control(133);

        _fOffsetX = -25;
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            return;
        }
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimRoll = _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trim.roll - 10;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPitch = _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trim.pitch;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPressed = 3;
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimSet == 1)
        {
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimRollSet > -500)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimRollSet -= 10;
                // Set_ChangeTrims runs only when the set-point actually moved, so a press at the
                // bound sends no trim update.
                _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
            }
        }
    }

    /// <summary>
    /// Mirror of OffsetX_Minus, with event 134, +10 roll on both connectors and an upper bound of
    /// 500.
    /// </summary>
    public void OffsetX_Plus()
    {
        Send_Control(134);

        _fOffsetX = 25;
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            return;
        }
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimRoll = _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trim.roll + 10;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPitch = _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trim.pitch;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPressed = 3;
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimSet == 1)
        {
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimRollSet < 500)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimRollSet += 10;
                _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
            }
        }
    }

    /// <summary>
    /// Sends event 129. On non-DRONE_FIGHTER types it raises both the second connector's pitch
    /// request and TrimPitchSet by 10. The icon is drawn with Y negated, so -25 moves it up.
    /// </summary>
    public void OffsetY_Minus()
    {
        Send_Control(129);

        _fOffsetY = -25;
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            return;
        }
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimRoll = _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trim.roll;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPitch = _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trim.pitch + 10;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPressed = 3;
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimSet == 1)
        {
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimPitchSet < 500)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimPitchSet += 10;
                _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
            }
        }
    }

    /// <summary>
    /// Mirror of OffsetY_Minus, with event 130, -10 pitch on both connectors and a lower bound of
    /// -500.
    /// </summary>
    public void OffsetY_Plus()
    {
        Send_Control(130);

        _fOffsetY = 25;
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            return;
        }
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimRoll = _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trim.roll;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPitch = _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trim.pitch - 10;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPressed = 3;
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimSet == 1)
        {
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimPitchSet > -500)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimPitchSet -= 10;
                _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
            }
        }
    }

    /// <summary>
    /// Sends event 132 and tilts the icon to +45 degrees. Yaw trim is stepped only on the first
    /// connector, by -10 down to -200; the second connector gets no yaw request here.
    /// </summary>
    public void OffsetRoll_Minus()
    {
        Send_Control(132);

        _fOffsetRoll = 45;
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            return;
        }
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimSet == 1)
        {
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimYawSet > -200)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimYawSet -= 10;
                _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
            }
        }
    }

    /// <summary>
    /// Mirror of OffsetRoll_Minus, with event 131, -45 icon tilt and TrimYawSet +10 up to 200.
    /// </summary>
    public void OffsetRoll_Plus()
    {
        Send_Control(131);

        _fOffsetRoll = -45;
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            return;
        }
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimSet == 1)
        {
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimYawSet < 200)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimYawSet += 10;
                _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
            }
        }
    }

    /// <summary>
    /// Sends no event. The type check comes before the icon change, so DRONE_FIGHTER gets no scale
    /// animation. Other types grow the icon to 1.5 and raise TrimThrottleSet by 10, up to 200.
    /// </summary>
    public void OffsetZ_Minus()
    {
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            return;
        }
        _fOffsetZ = 1.5f;
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimSet == 1)
        {
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimThrottleSet < 200)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimThrottleSet += 10;
                _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
            }
        }
    }

    /// <summary>
    /// Mirror of OffsetZ_Minus: shrinks the icon to 0.5 and lowers TrimThrottleSet by 10, down to
    /// -200.
    /// </summary>
    public void OffsetZ_Plus()
    {
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            return;
        }
        _fOffsetZ = 0.5f;
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimSet == 1)
        {
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimThrottleSet > -200)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimThrottleSet -= 10;
                _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
            }
        }
    }

    /// <summary>
    /// Zeroes every trim on both connectors of the selected slot, whatever the type, then pushes
    /// the cleared set-points through the slot's trim manager.
    /// </summary>
    public void ResetTrim()
    {
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimRoll = 0;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPitch = 0;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimYaw = 0;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimThrottle = 0;
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].trimPressed = 3;

        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimRollSet = 0;
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimPitchSet = 0;
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimYawSet = 0;
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].TrimThrottleSet = 0;

        _TrimManager[_GroupControlManager._nCurConnectDrone - 1].Set_ChangeTrims();
    }

    /// <summary>
    /// Requests a bias clear on the second connector. It then calls SetGyro six times on the first:
    /// once now and at 10 ms steps up to 50 ms. Each Invoke is scheduled on that connector object,
    /// so the later calls reach it even if the selected slot changes.
    /// </summary>
    public void ResetGyro()
    {
        _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].clearbiasPressed = 3;

        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].SetGyro();
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Invoke("SetGyro", 0.01f);
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Invoke("SetGyro", 0.02f);
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Invoke("SetGyro", 0.03f);
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Invoke("SetGyro", 0.04f);
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Invoke("SetGyro", 0.05f);
    }

    /// <summary>
    /// Power-area handles: press sets the edit flag and release clears it, and Update_EditPower
    /// reads the flags each frame.
    /// </summary>
    public void Start_PowerEdit_L()
    {
        _bIsEditPower_L = true;
    }
    public void Start_PowerEdit_R()
    {
        _bIsEditPower_R = true;
    }
    public void End_PowerEdit_L()
    {
        _bIsEditPower_L = false;
    }
    public void End_PowerEdit_R()
    {
        _bIsEditPower_R = false;
    }

    /// <summary>
    /// Button handlers only set the _Click flags. Update_Key_W and its siblings merge them with the
    /// keyboard each frame, so a held button acts like a held key.
    /// </summary>
    public void PressKey_W()
    {
        _bIsW_Click = true;
    }
    public void ReleaseKey_W()
    {
        _bIsW_Click = false;
    }
    public void PressKey_S()
    {
        _bIsS_Click = true;
    }
    public void ReleaseKey_S()
    {
        _bIsS_Click = false;
    }
    public void PressKey_A()
    {
        _bIsA_Click = true;
    }
    public void ReleaseKey_A()
    {
        _bIsA_Click = false;
    }
    public void PressKey_D()
    {
        _bIsD_Click = true;
    }
    public void ReleaseKey_D()
    {
        _bIsD_Click = false;
    }

    /// <summary>
    /// Arrow buttons also try a flip at once. It happens only in flip mode with slot 0 a connected
    /// CODRONE2.
    /// </summary>
    public void PressKey_Up()
    {
        _bIsUp_Click = true;
        Flip_Front();
    }
    public void ReleaseKey_Up()
    {
        _bIsUp_Click = false;
    }
    public void PressKey_Down()
    {
        _bIsDown_Click = true;
        Flip_Back();
    }
    public void ReleaseKey_Down()
    {
        _bIsDown_Click = false;
    }
    public void PressKey_Left()
    {
        _bIsLeft_Click = true;
        Flip_Left();
    }
    public void ReleaseKey_Left()
    {
        _bIsLeft_Click = false;
    }
    public void PressKey_Right()
    {
        _bIsRight_Click = true;
        Flip_Right();
    }
    public void ReleaseKey_Right()
    {
        _bIsRight_Click = false;
    }

    /// <summary>
    /// Holds flip mode while the on-screen flip button is down; Update_Key_Tab merges it with the
    /// Tab key.
    /// </summary>
    public void PressKey_Flip()
    {
        _bFlipMode_Click = true;
    }
    public void ReleaseKey_Flip()
    {
        _bFlipMode_Click = false;
    }

    /// <summary>
    /// Twin-control buttons for slot 0. In Send_Control, up and down add ±50 to its throttle, and
    /// LT and RT set its turn to -50 and +50.
    /// </summary>
    public void PressKey_Up_D1()
    {
        _bIsUp_D1_Click = true;
    }
    public void ReleaseKey_Up_D1()
    {
        _bIsUp_D1_Click = false;
    }
    public void PressKey_Dn_D1()
    {
        _bIsDn_D1_Click = true;
    }
    public void ReleaseKey_Dn_D1()
    {
        _bIsDn_D1_Click = false;
    }
    public void PressKey_LT_D1()
    {
        _bIsLT_D1_Click = true;
    }
    public void ReleaseKey_LT_D1()
    {
        _bIsLT_D1_Click = false;
    }
    public void PressKey_RT_D1()
    {
        _bIsRT_D1_Click = true;
    }
    public void ReleaseKey_RT_D1()
    {
        _bIsRT_D1_Click = false;
    }

    /// <summary>
    /// The same buttons for slot 1. LT and RT here feed nResultTwinLR, which becomes slot 1's third
    /// value or CODRONE2 yaw.
    /// </summary>
    public void PressKey_Up_D2()
    {
        _bIsUp_D2_Click = true;
    }
    public void ReleaseKey_Up_D2()
    {
        _bIsUp_D2_Click = false;
    }
    public void PressKey_Dn_D2()
    {
        _bIsDn_D2_Click = true;
    }
    public void ReleaseKey_Dn_D2()
    {
        _bIsDn_D2_Click = false;
    }
    public void PressKey_LT_D2()
    {
        _bIsLT_D2_Click = true;
    }
    public void ReleaseKey_LT_D2()
    {
        _bIsLT_D2_Click = false;
    }
    public void PressKey_RT_D2()
    {
        _bIsRT_D2_Click = true;
    }
    public void ReleaseKey_RT_D2()
    {
        _bIsRT_D2_Click = false;
    }

    /// <summary>
    /// Redraws the labels for the stored mode without advancing it, for example after the twin
    /// layout replaced them.
    /// </summary>
    public void Return_ControlMode()
    {
        if (_eControlMode == EMode.A)
        {
            Change_ControlMode_A();
        }
        else if (_eControlMode == EMode.B)
        {
            Change_ControlMode_B();
        }
        else if (_eControlMode == EMode.C)
        {
            Change_ControlMode_C();
        }
        else if (_eControlMode == EMode.D)
        {
            Change_ControlMode_D();
        }
    }

    /// <summary>
    /// Advances A→B→C→D→A. It is ignored during twin control, so the twin labels stay in place.
    /// </summary>
    public void Change_ControlMode()
    {
        if (_GroupControlManager._bIsTwinControl)
        {
            return;
        }
        if (_eControlMode == EMode.A)
        {
            Change_ControlMode_B();
        }
        else if (_eControlMode == EMode.B)
        {
            Change_ControlMode_C();
        }
        else if (_eControlMode == EMode.C)
        {
            Change_ControlMode_D();
        }
        else if (_eControlMode == EMode.D)
        {
            Change_ControlMode_A();
        }
    }
    /// <summary>
    /// Mode "1": left stick forward/back and turn, right stick up/down and lateral, matching case A
    /// in Send_Control.
    /// </summary>
    void Change_ControlMode_A()
    {
        _eControlMode = EMode.A;
        _lblControlModeText.text = "1";

        Clear_ControlModeUI();
        _sprModeL_F.enabled = true;
        _lblKeyName_LU.text = "Forward";
        _sprCN_KeyName_LU.spriteName = "CN_Forward";
        _sprModeL_B.enabled = true;
        _lblKeyName_LD.text = "Backward";
        _sprCN_KeyName_LD.spriteName = "CN_Backward";
        _sprModeL_LT.enabled = true;
        _lblKeyName_LL.text = "Left\nTurn";
        _sprCN_KeyName_LL.spriteName = "CN_Left Turn";
        _sprModeL_RT.enabled = true;
        _lblKeyName_LR.text = "Right\nTurn";
        _sprCN_KeyName_LR.spriteName = "CN_Right Turn";

        _sprModeR_U.enabled = true;
        _lblKeyName_RU.text = "Up";
        _sprCN_KeyName_RU.spriteName = "CN_Up";
        _sprModeR_D.enabled = true;
        _lblKeyName_RD.text = "Down";
        _sprCN_KeyName_RD.spriteName = "CN_Down";
        _sprModeR_L.enabled = true;
        _lblKeyName_RL.text = "Left";
        _sprCN_KeyName_RL.spriteName = "CN_Left";
        _sprModeR_R.enabled = true;
        _lblKeyName_RR.text = "Right";
        _sprCN_KeyName_RR.spriteName = "CN_right";
    }
    /// <summary>
    /// Mode "2": left stick up/down and turn, right stick forward/back and lateral, matching case
    /// B.
    /// </summary>
    void Change_ControlMode_B()
    {
        _eControlMode = EMode.B;
        _lblControlModeText.text = "2";

        Clear_ControlModeUI();
        _sprModeL_U.enabled = true;
        _lblKeyName_LU.text = "Up";
        _sprCN_KeyName_LU.spriteName = "CN_Up";
        _sprModeL_D.enabled = true;
        _lblKeyName_LD.text = "Down";
        _sprCN_KeyName_LD.spriteName = "CN_Down";
        _sprModeL_LT.enabled = true;
        _lblKeyName_LL.text = "Left\nTurn";
        _sprCN_KeyName_LL.spriteName = "CN_Left Turn";
        _sprModeL_RT.enabled = true;
        _lblKeyName_LR.text = "Right\nTurn";
        _sprCN_KeyName_LR.spriteName = "CN_Right Turn";

        _sprModeR_F.enabled = true;
        _lblKeyName_RU.text = "Forward";
        _sprCN_KeyName_RU.spriteName = "CN_Forward";
        _sprModeR_B.enabled = true;
        _lblKeyName_RD.text = "Backward";
        _sprCN_KeyName_RD.spriteName = "CN_Backward";
        _sprModeR_L.enabled = true;
        _lblKeyName_RL.text = "Left";
        _sprCN_KeyName_RL.spriteName = "CN_Left";
        _sprModeR_R.enabled = true;
        _lblKeyName_RR.text = "Right";
        _sprCN_KeyName_RR.spriteName = "CN_right";
    }
    /// <summary>
    /// Mode "3": left stick forward/back and lateral, right stick up/down and turn, matching case
    /// C.
    /// </summary>
    void Change_ControlMode_C()
    {
        _eControlMode = EMode.C;
        _lblControlModeText.text = "3";

        Clear_ControlModeUI();
        _sprModeL_F.enabled = true;
        _lblKeyName_LU.text = "Forward";
        _sprCN_KeyName_LU.spriteName = "CN_Forward";
        _sprModeL_B.enabled = true;
        _lblKeyName_LD.text = "Backward";
        _sprCN_KeyName_LD.spriteName = "CN_Backward";
        _sprModeL_L.enabled = true;
        _lblKeyName_LL.text = "Left";
        _sprCN_KeyName_LL.spriteName = "CN_Left";
        _sprModeL_R.enabled = true;
        _lblKeyName_LR.text = "Right";
        _sprCN_KeyName_LR.spriteName = "CN_right";

        _sprModeR_U.enabled = true;
        _lblKeyName_RU.text = "Up";
        _sprCN_KeyName_RU.spriteName = "CN_Up";
        _sprModeR_D.enabled = true;
        _lblKeyName_RD.text = "Down";
        _sprCN_KeyName_RD.spriteName = "CN_Down";
        _sprModeR_LT.enabled = true;
        _lblKeyName_RL.text = "Left\nTurn";
        _sprCN_KeyName_RL.spriteName = "CN_Left Turn";
        _sprModeR_RT.enabled = true;
        _lblKeyName_RR.text = "Right\nTurn";
        _sprCN_KeyName_RR.spriteName = "CN_Right Turn";
    }
    /// <summary>
    /// Mode "4": left stick up/down and lateral, right stick forward/back and turn, matching case
    /// D.
    /// </summary>
    void Change_ControlMode_D()
    {
        _eControlMode = EMode.D;
        _lblControlModeText.text = "4";

        Clear_ControlModeUI();
        _sprModeL_U.enabled = true;
        _lblKeyName_LU.text = "Up";
        _sprCN_KeyName_LU.spriteName = "CN_Up";
        _sprModeL_D.enabled = true;
        _lblKeyName_LD.text = "Down";
        _sprCN_KeyName_LD.spriteName = "CN_Down";
        _sprModeL_L.enabled = true;
        _lblKeyName_LL.text = "Left";
        _sprCN_KeyName_LL.spriteName = "CN_Left";
        _sprModeL_R.enabled = true;
        _lblKeyName_LR.text = "Right";
        _sprCN_KeyName_LR.spriteName = "CN_right";

        _sprModeR_F.enabled = true;
        _lblKeyName_RU.text = "Forward";
        _sprCN_KeyName_RU.spriteName = "CN_Forward";
        _sprModeR_B.enabled = true;
        _lblKeyName_RD.text = "Backward";
        _sprCN_KeyName_RD.spriteName = "CN_Backward";
        _sprModeR_LT.enabled = true;
        _lblKeyName_RL.text = "Left\nTurn";
        _sprCN_KeyName_RL.spriteName = "CN_Left Turn";
        _sprModeR_RT.enabled = true;
        _lblKeyName_RR.text = "Right\nTurn";
        _sprCN_KeyName_RR.spriteName = "CN_Right Turn";
    }
    /// <summary>
    /// Shows both sticks as forward/back and left/right, matching the twin branch of Send_Control,
    /// which sends each stick to its own drone. It sets no CN sprite names and leaves _eControlMode
    /// unchanged.
    /// </summary>
    public void Change_ControlMode_Twin()
    {
        _lblControlModeText.text = "T";

        Clear_ControlModeUI();
        _sprModeL_F.enabled = true;
        _lblKeyName_LU.text = "Forward";
        _sprModeL_B.enabled = true;
        _lblKeyName_LD.text = "Backward";
        _sprModeL_L.enabled = true;
        _lblKeyName_LL.text = "Left";
        _sprModeL_R.enabled = true;
        _lblKeyName_LR.text = "Right";

        _sprModeR_F.enabled = true;
        _lblKeyName_RU.text = "Forward";
        _sprModeR_B.enabled = true;
        _lblKeyName_RD.text = "Backward";
        _sprModeR_L.enabled = true;
        _lblKeyName_RL.text = "Left";
        _sprModeR_R.enabled = true;
        _lblKeyName_RR.text = "Right";
    }

    /// <summary>
    /// Hides all sixteen arrow sprites, so each mode method enables only its own eight.
    /// </summary>
    void Clear_ControlModeUI()
    {
        _sprModeL_U.enabled = false;
        _sprModeL_D.enabled = false;
        _sprModeL_L.enabled = false;
        _sprModeL_R.enabled = false;
        _sprModeL_F.enabled = false;
        _sprModeL_B.enabled = false;
        _sprModeL_LT.enabled = false;
        _sprModeL_RT.enabled = false;

        _sprModeR_U.enabled = false;
        _sprModeR_D.enabled = false;
        _sprModeR_L.enabled = false;
        _sprModeR_R.enabled = false;
        _sprModeR_F.enabled = false;
        _sprModeR_B.enabled = false;
        _sprModeR_LT.enabled = false;
        _sprModeR_RT.enabled = false;
    }

    /// <summary>
    /// Stores mode choice 1 and sends 224, which is 0xE0. Send_Control then sets mode 0x10 on all
    /// ten first connectors.
    /// </summary>
    public void Set_Absolute()
    {
        _nCurChangeCoD_Mode = 1;
        Send_Control(224);
    }

    /// <summary>
    /// Stores mode choice 2 and sends 225 (0xE1), which Send_Control turns into mode 0x20 on all
    /// ten first connectors.
    /// </summary>
    public void Set_RC()
    {
        _nCurChangeCoD_Mode = 2;
        Send_Control(225);
    }

    /// <summary>
    /// Only the DRONE_FIGHTER path of Send_Control passes the event byte on, so 208 and 209 reach
    /// only that type.
    /// </summary>
    public void Set_Beginner()
    {
        Send_Control(208);
    }

    public void Set_Expert()
    {
        Send_Control(209);
    }

    /// <summary>
    /// Sends 177, which is 0xB1, the take-off latch in Send_Control. While recording it is logged
    /// as RESET_YAW with the timer restarted. It then flashes the battery bars and ends the mini
    /// game.
    /// </summary>
    public void ResetYaw()
    {
        Send_Control(177);
        if (_ProgramManager._bIsREC)
        {
            _ProgramManager.Set_CellData(EMove.RESET_YAW, true);
            _ProgramManager._fREC_Time = 0;
        }

        _GameManager._UISprBatteryEF.alpha = 1;
        BatteryBarEffect();
        _CoDronSensorManager._MiniGameManager.MiniGame_Off();
    }

    /// <summary>
    /// Sends 161, which is 0xA1. A first press starts landing, and a press during the 11-call
    /// landing window becomes a stop. It also ends program playback and the bottom-sensor box.
    /// </summary>
    public void Landing()
    {
        Send_Control(161);
        if (_ProgramManager._bIsREC)
        {
            _ProgramManager.Set_CellData(EMove.LANDING, true);
            _ProgramManager._fREC_Time = 0;
        }
        _ProgramManager.Finish_ProgramPlay();
        _CoDronSensorManager.Off_BottomSensorBox();
    }

    /// <summary>
    /// Sends the same landing event, but logs no cell and does not end program playback.
    /// </summary>
    public void ProgramLanding()
    {
        Send_Control(161);
        _CoDronSensorManager.Off_BottomSensorBox();
    }

    /// <summary>
    /// Maps the popup text to a baud rate and drone type for the selected slot; text matching no
    /// entry changes nothing. The three CODRONE2 entries differ only in the two variant flags.
    /// </summary>
    public void Change_Drone()
    {
        if (_UIDroneList.value == "CoDrone DIY")
        {
            _bCoDroneDIY = true;
            _bCoDroneMINI = false;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].baudrate = 115200;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1]._eCurDroneType = EDroneType.CODRONE2;
            _eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] = EDroneType.CODRONE2;
        }
        else if (_UIDroneList.value == "CoDrone MINI")
        {
            _bCoDroneDIY = false;
            _bCoDroneMINI = true;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].baudrate = 115200;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1]._eCurDroneType = EDroneType.CODRONE2;
            _eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] = EDroneType.CODRONE2;
        }
        else if (_UIDroneList.value == "CoDrone II")
        {
            _bCoDroneDIY = false;
            _bCoDroneMINI = false;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].baudrate = 115200;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1]._eCurDroneType = EDroneType.CODRONE2;
            _eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] = EDroneType.CODRONE2;
        }
        else if (_UIDroneList.value == "CoDrone")
        {
            _bCoDroneDIY = false;
            _bCoDroneMINI = false;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].baudrate = 115200;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1]._eCurDroneType = EDroneType.CODRONE;
            _eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] = EDroneType.CODRONE;
            _fSandInterval = 0.04f;
        }
        else if (_UIDroneList.value == "CoDrone (BT)")
        {
            _bCoDroneDIY = false;
            _bCoDroneMINI = false;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].baudrate = 115200;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1]._eCurDroneType = EDroneType.CODRONE;
            _eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] = EDroneType.CODRONE;
            _fSandInterval = 0.02f;
        }
        else if (_UIDroneList.value == "Rokit Drone")
        {
            _bCoDroneDIY = false;
            _bCoDroneMINI = false;
            // This entry alone uses 57600 baud and the DRONE_FIGHTER type; all the others use
            // 115200.
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].baudrate = 57600;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1]._eCurDroneType = EDroneType.DRONE_FIGHTER;
            _eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] = EDroneType.DRONE_FIGHTER;
        }
    }

    /// <summary>
    /// Blocks Connect_Port from the start of a port search until 0.1 s after OnSearchCompleted, so
    /// a connect never reads a list that is being rebuilt.
    /// </summary>
    bool _bProhibitionTime = false;
    /// <summary>
    /// Search always runs on the first connector of the selected slot, even for CODRONE2, because
    /// OnSearchCompleted reads its portNames.
    /// </summary>
    public void Search_Ports()
    {
        _bProhibitionTime = true;
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].PortSearch();
    }

    void Clear_ProhibitionTime()
    {
        _bProhibitionTime = false;
    }

    public void Connect_Port()
    {
        if (_bProhibitionTime)
        {
            return;
        }

        // Non-CODRONE2 types connect through the first connector and CODRONE2 through the second.
        // The second connector's stop, landing and take-off request flags are cleared before it
        // connects.
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] != EDroneType.CODRONE2)
        {
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].enabled = true;
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].portName = _UIPortList.value;
            // An empty selection, the placeholder OnSearchCompleted leaves when no port was found,
            // restarts the search instead of connecting.
            if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].portName == string.Empty)
            {
                Search_Ports();
                return;
            }
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Connect();
        }
        else if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.CODRONE2)
        {
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].enabled = true;
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].stopPressed = 0;
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].landingPressed = 0;
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].takeoffPressed = 0;
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].portName = _UIPortList.value;
            if (_RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].portName == string.Empty)
            {
                Search_Ports();
                return;
            }
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].Connect();
        }
        // Marks the slot as linked in the group UI; slots 0 and 1 also appear in the twin UI.
        _bIsConnecting[_GroupControlManager._nCurConnectDrone - 1] = true;
        _GroupControlManager._sprLinlMark[_GroupControlManager._nCurConnectDrone - 1].enabled = true;
        _GroupControlManager._goUseBox[_GroupControlManager._nCurConnectDrone - 1].SetActive(true);
        _GroupControlManager._UILblPortName[_GroupControlManager._nCurConnectDrone - 1].text = _UIPortList.value;
        if (_GroupControlManager._nCurConnectDrone - 1 <= 1)
        {
            _GroupControlManager._sprLinlMark2[_GroupControlManager._nCurConnectDrone - 1].enabled = true;
            _GroupControlManager._UILblPortNameTwin[_GroupControlManager._nCurConnectDrone - 1].text = _UIPortList.value;
        }
        ToggleConnectingBtn(false);
        _BtnSim.SetActive(false);
        _grpConnectingBoard.SetActive(false);
        // CODRONE connects over BLE through this port, so discovery starts now; the user then
        // picks a device from the scan results.
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.CODRONE)
        {
            DiscoveryBLE();
        }
        // For CODRONE2, Select_Drone checks whether the port opened; the other types proceed to
        // the flight layout without that check.
        Select_Drone();
        if (_bConnect234_Show)
        {
            _bConnect234_Show = false;
            _autoMove_Logo_Connect._v3Destination = new Vector3(0, 0, 0);
            _autoMove_Logo_Connect.StartMove();
            _SimulationManager._SimulationConnect_2.Disconnect_Port();
            _SimulationManager._SimulationConnect_3.Disconnect_Port();
            _SimulationManager._SimulationConnect_4.Disconnect_Port();
        }
    }

    /// <summary>
    /// Switches panels, labels and stick limits to the selected slot's type, and enables exactly
    /// one of the slot's two connectors.
    /// </summary>
    void Select_Drone()
    {
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.CODRONE2)
        {
            // A CODRONE2 port that did not open shows "Fail" and a flickering icon for 5 s.
            // CancelInvoke restarts the timer, so a quick repeat failure does not hide the icon
            // early.
            if (!_RobotConnector2[_GroupControlManager._nCurConnectDrone - 1]._opened)
            {
                _lblDisconnect.text = "Fail";
                _sprDisconnect.spriteName = "CN_Fail";

                _iconConnectFail._spr.alpha = 0;
                _iconConnectFail._fRadian = 0;
                _iconConnectFail.gameObject.SetActive(true);
                CancelInvoke("HideConnectFail");
                Invoke("HideConnectFail", 5.0f);
                return;
            }
            Change_TrimUI(EDroneType.CODRONE2);

            _trGear.gameObject.SetActive(true);
            _goGameUIBox.SetActive(false);
            _goCoDroneUIBox.SetActive(true);
            // CODRONE2 and DRONE_FIGHTER slide the flight panels in at once. CODRONE waits until a
            // BLE device is chosen, when a ConnectBLE_Delay method calls UI_Centrol.
            UI_Centrol();
            _lblAbsolute.text = "Headless";
            _sprCN_Absolute.spriteName = "CN_Absolut";
            _lblNormal.text = "Normal";
            _sprCN_Normal.spriteName = "CN_Normal";
            _lblResetYaw.text = "Take Off";
            _sprCN_ResetYaw.enabled = false;
            _sprCN_TakeOff.enabled = true;
            _btnAbsolute.SetActive(false);
            _btnNormal.SetActive(false);
            _btnBeginner.SetActive(false);
            _btnExpert.SetActive(false);
            _sprResetYaw.spriteName = "Img_TakeOff";
            _sprResetYawCellBtn.spriteName = "Img_TakeOff";
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].enabled = true;
            _goBtnImageFlow.SetActive(true);
            _goUIMoter.SetActive(false);
            _goBtnRange.SetActive(true);
            _goBtnAxis.SetActive(true);
            _goBtnSensor.SetActive(true);

            // The MINI variant hides the position, range and image-flow panels, keeps 50-unit
            // limits and shows the flip tab. Other CODRONE2 variants use 30-unit limits, which cap
            // commands at ±60 after doubling.
            if (_bCoDroneMINI)
            {
                _goPositionXYZ.SetActive(false);
                _goUIRange3.SetActive(false);
                _goUIImageFlow.SetActive(false);
                _trUIAxis.localPosition = new Vector3(290f, 95f, 0f);
                _trUISensor.localPosition = new Vector3(500f, 95f, 0f);
                _nLim_L_X = 50;
                _nLim_L_Y = 50;
                _nLim_R_X = 50;
                _nLim_R_Y = 50;
                _UISprPowerArea_L.width = _nLim_L_X * 2;
                _UISprPowerArea_L.height = _nLim_L_Y * 2;
                _UISprPowerArea_R.width = _nLim_R_X * 2;
                _UISprPowerArea_R.height = _nLim_R_Y * 2;
                _goTabBtn.SetActive(true);
            }
            else
            {
                _goPositionXYZ.SetActive(true);
                _goUIRange3.SetActive(true);
                _goUIImageFlow.SetActive(true);
                _trUIAxis.localPosition = new Vector3(410f, 95f, 0f);
                _trUISensor.localPosition = new Vector3(520f, 95f, 0f);
                _nLim_L_X = 30;
                _nLim_L_Y = 30;
                _nLim_R_X = 30;
                _nLim_R_Y = 30;
                _UISprPowerArea_L.width = _nLim_L_X * 2;
                _UISprPowerArea_L.height = _nLim_L_Y * 2;
                _UISprPowerArea_R.width = _nLim_R_X * 2;
                _UISprPowerArea_R.height = _nLim_R_Y * 2;
                _goTabBtn.SetActive(false);
            }
        }
        else if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.CODRONE)
        {
            // CODRONE shows the BLE picker and the flight/drive buttons, and uses the first
            // connector with 50-unit limits.
            Change_TrimUI(EDroneType.CODRONE);

            _trGear.gameObject.SetActive(false);
            _goGameUIBox.SetActive(false);
            _goCoDroneUIBox.SetActive(true);
            _goBLESelectSet.SetActive(true);
            _lblAbsolute.text = "Flight";
            _sprCN_Absolute.spriteName = "CN_Flight";
            _lblNormal.text = "Drive";
            _sprCN_Normal.spriteName = "CN_Drive";
            _lblResetYaw.text = "Take Off";
            _sprCN_ResetYaw.enabled = false;
            _sprCN_TakeOff.enabled = true;
            _btnAbsolute.SetActive(true);
            _btnNormal.SetActive(true);
            _btnBeginner.SetActive(false);
            _btnExpert.SetActive(false);
            _sprResetYaw.spriteName = "Img_TakeOff";
            _sprResetYawCellBtn.spriteName = "Img_TakeOff";
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].enabled = true;
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
            _goUIMoter.SetActive(true);
            _goUIRange3.SetActive(false);
            _goUIImageFlow.SetActive(true);
            _goPositionXYZ.SetActive(false);
            _goBtnImageFlow.SetActive(false);
            _goBtnRange.SetActive(false);
            _goBtnAxis.SetActive(false);
            _goBtnSensor.SetActive(false);
            _trUIAxis.localPosition = new Vector3(410f, 95f, 0f);
            _trUISensor.localPosition = new Vector3(520f, 95f, 0f);
            _nLim_L_X = 50;
            _nLim_L_Y = 50;
            _nLim_R_X = 50;
            _nLim_R_Y = 50;
            _UISprPowerArea_L.width = _nLim_L_X * 2;
            _UISprPowerArea_L.height = _nLim_L_Y * 2;
            _UISprPowerArea_R.width = _nLim_R_X * 2;
            _UISprPowerArea_R.height = _nLim_R_Y * 2;
            _goTabBtn.SetActive(false);
        }
        else if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            // DRONE_FIGHTER uses the game panel, relabels the take-off button as Reset Yaw and
            // shows the beginner and expert buttons, the events only this type receives.
            Change_TrimUI(EDroneType.DRONE_FIGHTER);

            _trGear.gameObject.SetActive(false);
            _goGameUIBox.SetActive(true);
            _goCoDroneUIBox.SetActive(false);
            _lblAbsolute.text = "Absolute";
            _sprCN_Absolute.spriteName = "CN_Absolut";
            _lblNormal.text = "Normal";
            _sprCN_Normal.spriteName = "CN_Normal";
            _lblResetYaw.text = "Reset Yaw";
            _sprCN_ResetYaw.enabled = true;
            _sprCN_TakeOff.enabled = false;
            UI_Centrol();
            _btnAbsolute.SetActive(true);
            _btnNormal.SetActive(true);
            _btnBeginner.SetActive(true);
            _btnExpert.SetActive(true);
            _sprResetYaw.spriteName = "Img_ResetYaw";
            _sprResetYawCellBtn.spriteName = "Img_ResetYaw";
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].enabled = true;
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
            _goPositionXYZ.SetActive(false);
            _goBtnImageFlow.SetActive(false);
            _goBtnRange.SetActive(false);
            _goBtnAxis.SetActive(false);
            _goBtnSensor.SetActive(false);

            _nLim_L_X = 50;
            _nLim_L_Y = 50;
            _nLim_R_X = 50;
            _nLim_R_Y = 50;
            _UISprPowerArea_L.width = _nLim_L_X * 2;
            _UISprPowerArea_L.height = _nLim_L_Y * 2;
            _UISprPowerArea_R.width = _nLim_R_X * 2;
            _UISprPowerArea_R.height = _nLim_R_Y * 2;
            _goTabBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Ends the fail flash started in Select_Drone, and restores the logo-connect group if F2 had
    /// it shown.
    /// </summary>
    public void HideConnectFail()
    {
        _iconConnectFail.gameObject.SetActive(false);
        if (_bConnect234_Show)
        {
            _goLogoConnect.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the device list and connects to scan slot 0 after 2 s. The six variants differ only
    /// in the slot, because Invoke by name cannot pass an argument.
    /// </summary>
    public void ConnectBLE1()
    {
        _bIsDiscovery = false;
        _goBLESelectSet.SetActive(false);
        Invoke("ConnectBLE_Delay1", 2.0f);
        _goConnectingRotor.SetActive(true);
    }
    public void ConnectBLE2()
    {
        _bIsDiscovery = false;
        _goBLESelectSet.SetActive(false);
        Invoke("ConnectBLE_Delay2", 2.0f);
        _goConnectingRotor.SetActive(true);
    }
    public void ConnectBLE3()
    {
        _bIsDiscovery = false;
        _goBLESelectSet.SetActive(false);
        Invoke("ConnectBLE_Delay3", 2.0f);
        _goConnectingRotor.SetActive(true);
    }
    public void ConnectBLE4()
    {
        _bIsDiscovery = false;
        _goBLESelectSet.SetActive(false);
        Invoke("ConnectBLE_Delay4", 2.0f);
        _goConnectingRotor.SetActive(true);
    }
    public void ConnectBLE5()
    {
        _bIsDiscovery = false;
        _goBLESelectSet.SetActive(false);
        Invoke("ConnectBLE_Delay5", 2.0f);
        _goConnectingRotor.SetActive(true);
    }
    public void ConnectBLE6()
    {
        _bIsDiscovery = false;
        _goBLESelectSet.SetActive(false);
        Invoke("ConnectBLE_Delay6", 2.0f);
        _goConnectingRotor.SetActive(true);
    }
    /// <summary>
    /// Maps the bookmark index to its ConnectBLE method. With no bookmark match yet, the index is
    /// still 0, so slot 0 is used.
    /// </summary>
    public void ConnectMyDrone()
    {
        switch(_nMyDroneListNumber)
        {
            case 0:
                ConnectBLE1();
                break;
            case 1:
                ConnectBLE2();
                break;
            case 2:
                ConnectBLE3();
                break;
            case 3:
                ConnectBLE4();
                break;
            case 4:
                ConnectBLE5();
                break;
            case 5:
                ConnectBLE6();
                break;
        }
    }
    /// <summary>
    /// Connects BLE device 0 of the selected slot, slides the flight panels in, and saves that
    /// device's raw name as the bookmark.
    /// </summary>
    public void ConnectBLE_Delay1()
    {
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleConnect(0);
        UI_Centrol();
        Show_BLE_Name0(_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[0].DeviceName);
    }
    public void ConnectBLE_Delay2()
    {
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleConnect(1);
        UI_Centrol();
        Show_BLE_Name0(_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[1].DeviceName);
    }
    public void ConnectBLE_Delay3()
    {
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleConnect(2);
        UI_Centrol();
        Show_BLE_Name0(_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[2].DeviceName);
    }
    public void ConnectBLE_Delay4()
    {
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleConnect(3);
        UI_Centrol();
        Show_BLE_Name0(_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[3].DeviceName);
    }
    public void ConnectBLE_Delay5()
    {
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleConnect(4);
        UI_Centrol();
        Show_BLE_Name0(_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[4].DeviceName);
    }
    public void ConnectBLE_Delay6()
    {
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleConnect(5);
        UI_Centrol();
        Show_BLE_Name0(_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[5].DeviceName);
    }
    /// <summary>
    /// The label shows a renamed form of the name, while PlayerPrefs stores the raw name that
    /// Update_BLE compares with raw scan names. The firmware version is appended 5 s later.
    /// </summary>
    public void Show_BLE_Name0(string p_DroneName)
    {
        _lblSelectedBLE_Name.text = p_DroneName.Replace("PETRONE", "CODRONE");
        Invoke("Show_Ver", 5.0f);
        PlayerPrefs.SetString("BookMark", p_DroneName);
    }
    /// <summary>
    /// Appends "   v" plus the main and sub firmware numbers; for example, 1 and 2 give "   v1.2".
    /// A label longer than 22 characters is left as is, and nothing is added when slot 0 is
    /// CODRONE2.
    /// </summary>
    void Show_Ver()
    {
        if (_eCurDroneType[0] != EDroneType.CODRONE2)
        {
            if (_lblSelectedBLE_Name.text.Length > 22)
            {
                return;
            }
            _lblSelectedBLE_Name.text = _lblSelectedBLE_Name.text + "   v" + _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].FirmwareMainVersion.ToString() + "." + _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].FirmwareSubVersion.ToString();
        }
    }

    /// <summary>
    /// Hides old results, resets the 6 s timer and clears ScanStop. Update_BLE then waits for this
    /// scan to end instead of redrawing the previous results.
    /// </summary>
    public void DiscoveryBLE()
    {
        _goBLE_Button[0].SetActive(false);
        _goBLE_Button[1].SetActive(false);
        _goBLE_Button[2].SetActive(false);
        _goBLE_Button[3].SetActive(false);
        _goBLE_Button[4].SetActive(false);
        _goBLE_Button[5].SetActive(false);
        _goBtnDiscovery.SetActive(false);
        _goDiscoveryRotor.SetActive(true);
        _goConnectingRotor.SetActive(false);
        _goBtnMyDroneConnect.SetActive(false);
        _fScanTimeOut = 0;
        _bIsDiscovery = true;
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].ScanStop = 0;
    }

    /// <summary>
    /// Closes the selected slot by its type, then resets the slot's group UI, the connect buttons
    /// and the BLE picker.
    /// </summary>
    public void Disconnect_Port()
    {
        _sprDisconnectRedBox.enabled = false;

        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.DRONE_FIGHTER)
        {
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Disconnect();
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
        }
        else if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.CODRONE)
        {
            // CODRONE closing is repeated: BLE disconnect now and at 10, 20 and 30 ms, then port
            // disconnect at 100-120 ms. The helpers read the selected slot when they fire, not
            // when they are scheduled.
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleDisconnect();
            Invoke("RobotConnector_BleDisconnect", 0.01f);
            Invoke("RobotConnector_BleDisconnect", 0.02f);
            Invoke("RobotConnector_BleDisconnect", 0.03f);
            Invoke("RobotConnector_Disconnect", 0.1f);
            Invoke("RobotConnector_Disconnect", 0.11f);
            Invoke("RobotConnector_Disconnect", 0.12f);
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].initTrim = 0;
        }
        else if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.CODRONE2)
        {
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].Disconnect();
            _RobotConnector2[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
        }
        // Rescans 0.3 s later so the port list and its prohibition flag are rebuilt after the port
        // is released.
        Invoke("Search_Ports", 0.3f);
        _bIsConnecting[_GroupControlManager._nCurConnectDrone - 1] = false;
        _GroupControlManager._sprLinlMark[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
        _GroupControlManager._goUseBox[_GroupControlManager._nCurConnectDrone - 1].SetActive(false);
        _GroupControlManager._bIsUseDrone[_GroupControlManager._nCurConnectDrone - 1] = false;
        _GroupControlManager._sprUseDrone[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
        _GroupControlManager._UILblPortName[_GroupControlManager._nCurConnectDrone - 1].text = "_";
        if (_GroupControlManager._nCurConnectDrone - 1 <= 1)
        {
            _GroupControlManager._sprLinlMark2[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
            _GroupControlManager._UILblPortNameTwin[_GroupControlManager._nCurConnectDrone - 1].text = "_";
        }
        ToggleConnectingBtn(true);

        // Cancels pending BLE connects, so a device picked just before disconnecting is not
        // connected afterwards.
        CancelInvoke("ConnectBLE_Delay1");
        CancelInvoke("ConnectBLE_Delay2");
        CancelInvoke("ConnectBLE_Delay3");
        CancelInvoke("ConnectBLE_Delay4");
        CancelInvoke("ConnectBLE_Delay5");
        CancelInvoke("ConnectBLE_Delay6");
        // Only disconnecting slot 1 returns to the connect screen; other slots leave the flight
        // panels up.
        if (_GroupControlManager._nCurConnectDrone == 1)
        {
            UI_Outside();
            _BtnSim.SetActive(true);
            _grpConnectingBoard.SetActive(true);
        }
        _goBLESelectSet.SetActive(false);
        _bIsDiscovery = false;
        _goBtnDiscovery.SetActive(true);
        _goDiscoveryRotor.SetActive(false);
        _goConnectingRotor.SetActive(false);
        _goBtnMyDroneConnect.SetActive(false);
        _lblSelectedBLE_Name.text = string.Empty;
        _lblSpeed.text = string.Empty;
        if (_bConnect234_Show)
        {
            _goLogoConnect.SetActive(true);
        }
        _lblCount.text = string.Empty;
    }
    /// <summary>
    /// Helpers for the staggered CODRONE disconnect in Disconnect_Port; each acts on the slot
    /// selected when it runs.
    /// </summary>
    void RobotConnector_BleDisconnect()
    {
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleDisconnect();
    }
    void RobotConnector_Disconnect()
    {
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Disconnect();
        _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].enabled = false;
    }

    /// <summary>
    /// Switches the status label to "Disconnect"; CODRONE2 gets leading spaces in the text.
    /// </summary>
    public void ShowDisconnectPortNum(int p_Num)
    {
        if (_eCurDroneType[_GroupControlManager._nCurConnectDrone - 1] == EDroneType.CODRONE2)
        {
            _lblDisconnect.text = "     Disconnect";
        }
        else
        {
            _lblDisconnect.text = "Disconnect";
        }
        _sprDisconnect.spriteName = "CN_Disconnect";
    }
    /// <summary>
    /// Turns the gear by -5 degrees about Z on each call, so its spin follows the packet rate.
    /// </summary>
    public void ReceivePacket()
    { 
        _trGear.Rotate(0, 0, -5, Space.Self);
    }
    #endregion

    /// <summary>
    /// Switches to the simulator. It hides the connect controls, shows the sim buttons and disables
    /// the five managers used with real drones. It also sets _bIsSimulation, so Update skips
    /// everything except F1.
    /// </summary>
    public void Start_Sim()
    {
        _BtnConnect.SetActive(false);
        _BtnDisconnect.SetActive(false);
        _BtnDroneList.SetActive(false);
        UI_Hide_DeviceManager();

        _BtnSimQuit.SetActive(true);
        _BtnSimMode.SetActive(true);
        _BtnSimReset.SetActive(true);
        _BtnSimView.SetActive(true);
        _BtnSimRC_Abs.SetActive(true);

        _BtnSim.SetActive(false);
        _grpConnectingBoard.SetActive(false);

        _autoFadeBG.FadeOut();
        if (_bConnect234_Show)
        {
            _goLogoConnect.SetActive(false);
        }
        Sim_UI_Centrol();

        _SimulationManager.enabled = true;
        _SimulationManager.Init();
        _ProgramManager.enabled = false;
        _GameManager.enabled = false;
        _GroupControlManager.enabled = false;
        _CoDronSensorManager.enabled = false;
        _LockManager.enabled = false;

        // Cancels a DeactivateSim still pending from a recent Quit_Sim, so the group is not
        // switched off while the simulator runs.
        CancelInvoke("DeactivateSim");
        _goSimulationGroup.SetActive(true);
        _bIsSimulation = true;

        _SimulationManager.Change_KeyJoyMode();
        if (_SimulationManager._nBG == 2)
        {
            _goSimGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// Restores the connect screen and the managers. The sim group stays active for 1.2 s while
    /// UI_Outside slides the sim panels out, then DeactivateSim hides it.
    /// </summary>
    public void Quit_Sim()
    {
        ToggleConnectingBtn(true);
        _BtnSimQuit.SetActive(false);
        _BtnSimMode.SetActive(false);
        _BtnSimReset.SetActive(false);
        _BtnSimView.SetActive(false);
        _BtnSimRC_Abs.SetActive(false);
        _goSimGameUI.SetActive(false);

        _BtnSim.SetActive(true);
        _grpConnectingBoard.SetActive(true);

        _autoFadeBG.FadeIn();
        if (_bConnect234_Show)
        {
            _goLogoConnect.SetActive(true);
        }
        UI_Outside();

        _SimulationManager.enabled = false;
        _SimulationManager.TrailRenderer_Off();

        // A running sim game is stopped before leaving, so it does not resume in that state the
        // next time the sim opens.
        if (_SimulationManager._nBG == 2 && _SimulationManager._bGameMode)
        {
            _SimulationManager.GameStartStop();
        }

        _ProgramManager.enabled = true;
        _GameManager.enabled = true;
        _GroupControlManager.enabled = true;
        _CoDronSensorManager.enabled = true;
        _LockManager.enabled = true;

        Invoke("DeactivateSim", 1.2f);
        _bIsSimulation = false;
    }
    void DeactivateSim()
    {
        _goSimulationGroup.SetActive(false);
    }

    /// <summary>
    /// Moves the main panels out and the sim panels in, and resets the simulation. _bIsSetUI is
    /// left false, so Send_Control stays silent for the real drones.
    /// </summary>
    public void Sim_UI_Centrol()
    {
        _autoMoveTopBtns._v3Destination = new Vector3(0, 80, 0);
        _autoMoveTopBtns.StartMove();
        _autoMoveControl._v3Destination = new Vector3(-780, 0, 0);
        _autoMoveControl.StartMove();
        _autoMoveCell._v3Destination = new Vector3(0, 430, 0);
        _autoMoveCell.StartMove();
        _autoMoveGame_And_GControl._v3Destination = new Vector3(0, -190, 0);
        _autoMoveGame_And_GControl.StartMove();
        _autoMoveIcon._v3Destination = new Vector3(260, 0, 0);
        _autoMoveIcon.StartMove();

        _autoMoveSim_Left._v3Destination = new Vector3(0, 0, 0);
        _autoMoveSim_Left.StartMove();
        _autoMoveSim_Right._v3Destination = new Vector3(0, 0, 0);
        _autoMoveSim_Right.StartMove();
        _autoMoveSim_Bottom._v3Destination = new Vector3(0, 0, 0);
        _autoMoveSim_Bottom.StartMove();

        _SimulationManager._goGrpCamUI.SetActive(true);

        _autoAlphaLogo.HideIMG();
        _goConnectingRotor.SetActive(false);

        _SimulationManager.ResetSimulation();
        _bIsSetUI = false;
        _bIsSimUI = true;
    }

    /// <summary>
    /// Flight layout: main panels to 0 and sim panels out. Setting _bIsSetUI here enables sending,
    /// polling and disconnect handling.
    /// </summary>
    public void UI_Centrol()
    {
        _autoMoveTopBtns._v3Destination = new Vector3(0, 0, 0);
        _autoMoveTopBtns.StartMove();
        _autoMoveControl._v3Destination = new Vector3(0, 0, 0);
        _autoMoveControl.StartMove();
        _autoMoveCell._v3Destination = new Vector3(0, 0, 0);
        _autoMoveCell.StartMove();
        _autoMoveGame_And_GControl._v3Destination = new Vector3(0, 0, 0);
        _autoMoveGame_And_GControl.StartMove();
        _autoMoveIcon._v3Destination = new Vector3(0, 0, 0);
        _autoMoveIcon.StartMove();

        _autoMoveSim_Left._v3Destination = new Vector3(-600, 0, 0);
        _autoMoveSim_Left.StartMove();
        _autoMoveSim_Right._v3Destination = new Vector3(512, 0, 0);
        _autoMoveSim_Right.StartMove();
        _autoMoveSim_Bottom._v3Destination = new Vector3(0, -240, 0);
        _autoMoveSim_Bottom.StartMove();

        _SimulationManager._goGrpCamUI.SetActive(false);

        _autoAlphaLogo.HideIMG();
        _goConnectingRotor.SetActive(false);

        Invoke("TrailRenderer_On", 0.6f);
        _bIsSetUI = true;
        _bIsSimUI = false;
    }

    /// <summary>
    /// Connect-screen layout: moves every panel to the positions set in Awake and shows the logo.
    /// Clearing both UI flags stops sending and re-enables the connect-screen updates.
    /// </summary>
    public void UI_Outside()
    {
        _autoMoveTopBtns._v3Destination = new Vector3(0, 80, 0);
        _autoMoveTopBtns.StartMove();
        _autoMoveControl._v3Destination = new Vector3(-780, 0, 0);
        _autoMoveControl.StartMove();
        _autoMoveCell._v3Destination = new Vector3(0, 430, 0);
        _autoMoveCell.StartMove();
        _autoMoveGame_And_GControl._v3Destination = new Vector3(0, -190, 0);
        _autoMoveGame_And_GControl.StartMove();
        _autoMoveIcon._v3Destination = new Vector3(260, 0, 0);
        _autoMoveIcon.StartMove();

        _autoMoveSim_Left._v3Destination = new Vector3(-600, 0, 0);
        _autoMoveSim_Left.StartMove();
        _autoMoveSim_Right._v3Destination = new Vector3(512, 0, 0);
        _autoMoveSim_Right.StartMove();
        _autoMoveSim_Bottom._v3Destination = new Vector3(0, -240, 0);
        _autoMoveSim_Bottom.StartMove();

        _SimulationManager._goGrpCamUI.SetActive(false);

        _autoAlphaLogo.ShowIMG();

        // Cancels a trail switch-on still pending from UI_Centrol, so the trails stay off on the
        // connect screen.
        CancelInvoke("TrailRenderer_On");
        TrailRenderer_Off();
        _bIsSetUI = false;
        _bIsSimUI = false;
        UI_Reset_DeviceManager();
        _CoDronSensorManager.Off_BottomSensorBox();
    }

    /// <summary>
    /// Connect and drone-list buttons show together, and the disconnect button shows only when they
    /// are hidden.
    /// </summary>
    public void ToggleConnectingBtn(bool p_Con)
    {
        _BtnConnect.SetActive(p_Con);
        _BtnDisconnect.SetActive(!p_Con);
        _BtnDroneList.SetActive(p_Con);
    }

    /// <summary>
    /// Runs once per frame. F1 works even in the simulator; everything else is skipped there.
    /// </summary>
    void Update()
    {
        Update_Key_F1();
        if (_bIsSimulation)
        {
            return;
        }
        Update_BLE();
        Update_ControllerUI();

        Update_Delay_Minus();
        Update_Delay_Plus();
        Update_Change_Speed();

        //Trim
        Update_OffsetX_Minus();
        Update_OffsetX_Plus();
        Update_OffsetY_Minus();
        Update_OffsetY_Plus();
        Update_OffsetRoll_Minus();
        Update_OffsetRoll_Plus();
        Update_OffsetZ_Minus();
        Update_OffsetZ_Plus();

        //Key
        Update_Key_Tab();
        // While Ctrl is held, the movement-key readers are skipped and their flags keep last
        // frame's values. This lets Update_EditPowerKey use the same keys to resize the limits.
        if (!Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl))
        {
            Update_Key_W();
            Update_Key_S();
            Update_Key_A();
            Update_Key_D();
            Update_Key_Up();
            Update_Key_Down();
            Update_Key_Left();
            Update_Key_Right();
        }
        // Sticks are updated after the key flags they read, and before Send_Control's next tick
        // uses them.
        Update_Coltrol_L();
        Update_Coltrol_R();
        Update_Key_Space();
        Update_Key_Shift();
        Update_Key_WS();
        Update_Key_AD();
        Update_Key_UD();
        Update_Key_LR();
        Update_Key_F2();

        Update_OffsetUI_Drone();
        Update_REC_Time();
        Update_CheckKey();

        Update_EditPower();
        Update_EditPowerKey();

        Update_ShowBattery();

        Update_Show_FDMode();
        Update_DisconnectDroneUI();
        Update_Position();
    }

    /// <summary>
    /// Runs only off the flight panels. It times out a scan after 6 s, then fills the six result
    /// buttons and the bookmark shortcut.
    /// </summary>
    void Update_BLE()
    {
        if (_bIsSetUI)
        {
            return;
        }
        // After a timeout the method stays idle until DiscoveryBLE resets the timer.
        if (_fScanTimeOut > 6)
        {
            return;
        }
        // While the connector reports Scanning, only the timer runs. At 6 s the scan is forced to
        // end and the results are drawn in the same frame.
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Scanning == 1)
        {
            _fScanTimeOut += Time.deltaTime;
            if (_fScanTimeOut > 6)
            {
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Scanning = 0;
                _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].ScanStop = 1;
            }
            else
            {
                return;
            }
        }
        // ScanStop 1 means results are ready. This redraws them on every frame until the next
        // DiscoveryBLE, unless the 6 s timeout has passed.
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].ScanStop == 1)
        {
            for (int i = 0; i < 6; i++)
            {
                // A device number of 0xFF hides that slot's button.
                if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[i].DeviceNumber == 0xFF)
                {
                    _goBLE_Button[i].SetActive(false);
                }
                else
                {
                    _goBLE_Button[i].SetActive(true);
                    _lblBLE_Name[i].text = _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[i].DeviceName.Replace("PETRONE", "CODRONE");
                    // Shows Rssi minus 65536 (0x10000).
                    _lblBLE_Distance[i].text = (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[i].Rssi - 0x10000).ToString();

                    string bookMark = PlayerPrefs.GetString("BookMark");
                    string deviceFullName = _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].Devices[i].DeviceName;
                    // Compares only the first bookmark-length characters, so a saved name matches
                    // any scanned name that starts with it; for example, "AB_12" matches
                    // "AB_12xy". HasKey keeps devices from matching when no bookmark has been
                    // saved.
                    string devidceName = deviceFullName.Length >= bookMark.Length ? deviceFullName.Substring(0, bookMark.Length) : deviceFullName;
                    if (bookMark == devidceName && PlayerPrefs.HasKey("BookMark"))
                    {
                        _sprBookMark[i].enabled = true;
                        _goBtnMyDroneConnect.SetActive(true);
                        _lblMyDrone.text = _lblBLE_Name[i].text;
                        // With several matches, the last one sets the shortcut label and index.
                        _nMyDroneListNumber = i;
                    }
                    else
                    {
                        _sprBookMark[i].enabled = false;
                    }
                }
            }
            _bIsDiscovery = false;
            _goBtnDiscovery.SetActive(true);
            _goDiscoveryRotor.SetActive(false);
        }

        if (_bIsDiscovery)
        {
            _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].BleDiscovery();
        }
    }

    /// <summary>
    /// Minus or keypad minus lowers the delay once per press and lights the button while held. The
    /// same press-once, light-while-held pattern runs through the key helpers below.
    /// </summary>
    void Update_Delay_Minus()
    {
        if (Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            Delay_Minus();
        }

        if (Input.GetKey(KeyCode.Minus) || Input.GetKey(KeyCode.KeypadMinus))
        {
            _sprDelayBtn_M.enabled = true;
        }
        else
        {
            _sprDelayBtn_M.enabled = false;
        }
    }

    /// <summary>
    /// Equals or keypad plus raises the delay by one per press, up to 10.
    /// </summary>
    void Update_Delay_Plus()
    {
        if (Input.GetKeyDown(KeyCode.Equals) || Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            Delay_Plus();
        }

        if (Input.GetKey(KeyCode.Equals) || Input.GetKey(KeyCode.KeypadPlus))
        {
            _sprDelayBtn_P.enabled = true;
        }
        else
        {
            _sprDelayBtn_P.enabled = false;
        }
    }

    /// <summary>
    /// O changes speed only when slot 0 is CODRONE2. The yaw-trim O handler returns for that type,
    /// so one press never does both.
    /// </summary>
    void Update_Change_Speed()
    {
        if (_eCurDroneType[0] != EDroneType.CODRONE2)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            Change_Speed();
        }

        if (Input.GetKey(KeyCode.O))
        {
            _sprOffsetBtn_Speed.enabled = true;
        }
        else
        {
            _sprOffsetBtn_Speed.enabled = false;
        }
    }

    /// <summary>
    /// Trim keys: J/L roll, I/K pitch, U/O yaw, P and ; throttle. Each fires once per press, and
    /// its button lights while the key is held.
    /// </summary>
    void Update_OffsetX_Minus()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            OffsetX_Minus();
        }

        if (Input.GetKey(KeyCode.J))
        {
            _sprOffsetBtn_XM.enabled = true;
        }
        else
        {
            _sprOffsetBtn_XM.enabled = false;
        }
    }
    void Update_OffsetX_Plus()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            OffsetX_Plus();
        }

        if (Input.GetKey(KeyCode.L))
        {
            _sprOffsetBtn_XP.enabled = true;
        }
        else
        {
            _sprOffsetBtn_XP.enabled = false;
        }
    }
    void Update_OffsetY_Minus()
    {
        if (Input.GetKeyDown(KeyCode.I))
        {
            OffsetY_Minus();
        }

        if (Input.GetKey(KeyCode.I))
        {
            _sprOffsetBtn_YM.enabled = true;
        }
        else
        {
            _sprOffsetBtn_YM.enabled = false;
        }
    }
    void Update_OffsetY_Plus()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            OffsetY_Plus();
        }

        if (Input.GetKey(KeyCode.K))
        {
            _sprOffsetBtn_YP.enabled = true;
        }
        else
        {
            _sprOffsetBtn_YP.enabled = false;
        }
    }
    /// <summary>
    /// U and O yaw trim are skipped when slot 0 is CODRONE2, which leaves O for the speed change.
    /// </summary>
    void Update_OffsetRoll_Minus()
    {
        if (_eCurDroneType[0] == EDroneType.CODRONE2)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.U))
        {
            OffsetRoll_Minus();
        }

        if (Input.GetKey(KeyCode.U))
        {
            _sprOffsetBtn_RollM.enabled = true;
        }
        else
        {
            _sprOffsetBtn_RollM.enabled = false;
        }
    }
    void Update_OffsetRoll_Plus()
    {
        if (_eCurDroneType[0] == EDroneType.CODRONE2)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            OffsetRoll_Plus();
        }

        if (Input.GetKey(KeyCode.O))
        {
            _sprOffsetBtn_RollP.enabled = true;
        }
        else
        {
            _sprOffsetBtn_RollP.enabled = false;
        }
    }
    void Update_OffsetZ_Minus()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            OffsetZ_Minus();
        }

        if (Input.GetKey(KeyCode.P))
        {
            _sprOffsetBtn_ZM.enabled = true;
        }
        else
        {
            _sprOffsetBtn_ZM.enabled = false;
        }
    }
    void Update_OffsetZ_Plus()
    {
        if (Input.GetKeyDown(KeyCode.Semicolon))
        {
            OffsetZ_Plus();
        }

        if (Input.GetKey(KeyCode.Semicolon))
        {
            _sprOffsetBtn_ZP.enabled = true;
        }
        else
        {
            _sprOffsetBtn_ZP.enabled = false;
        }
    }

    /// <summary>
    /// Only the MINI variant has flip mode. Tab or the on-screen flip button holds it, and the icon
    /// follows the merged state.
    /// </summary>
    void Update_Key_Tab()
    {
        if (!_bCoDroneMINI)
        {
            return;
        }
        if (Input.GetKey(KeyCode.Tab))
        {
            _bFlipMode = true;
            _sprFlip_Tab.enabled = true;
        }
        else
        {
            if (!_bFlipMode_Click)
            {
                _bFlipMode = false;
            }
            else
            {
                _bFlipMode = true;
            }
            _sprFlip_Tab.enabled = false;
        }
        _sprIconFlip.enabled = _bFlipMode;
    }
    /// <summary>
    /// The keyboard wins while held; otherwise the on-screen button flag decides. Any movement key
    /// also ends the mini game.
    /// </summary>
    void Update_Key_W()
    {
        if (Input.GetKey(KeyCode.W))
        {
            _bIsW = true;
            _sprLeftBtn_W.enabled = true;
            _MiniGameManager.MiniGame_Off();
        }
        else
        {
            if (!_bIsW_Click)
            {
                _bIsW = false;
            }
            else
            {
                _bIsW = true;
            }
            _sprLeftBtn_W.enabled = false;
        }
    }
    void Update_Key_S()
    {
        if (Input.GetKey(KeyCode.S))
        {
            _bIsS = true;
            _sprLeftBtn_S.enabled = true;
            _MiniGameManager.MiniGame_Off();
        }
        else
        {
            if (!_bIsS_Click)
            {
                _bIsS = false;
            }
            else
            {
                _bIsS = true;
            }
            _sprLeftBtn_S.enabled = false;
        }
    }
    void Update_Key_A()
    {
        if (Input.GetKey(KeyCode.A))
        {
            _bIsA = true;
            _sprLeftBtn_A.enabled = true;
            _MiniGameManager.MiniGame_Off();
        }
        else
        {
            if (!_bIsA_Click)
            {
                _bIsA = false;
            }
            else
            {
                _bIsA = true;
            }
            _sprLeftBtn_A.enabled = false;
        }
    }
    void Update_Key_D()
    {
        if (Input.GetKey(KeyCode.D))
        {
            _bIsD = true;
            _sprLeftBtn_D.enabled = true;
            _MiniGameManager.MiniGame_Off();
        }
        else
        {
            if (!_bIsD_Click)
            {
                _bIsD = false;
            }
            else
            {
                _bIsD = true;
            }
            _sprLeftBtn_D.enabled = false;
        }
    }
    /// <summary>
    /// Holding an arrow retries the flip on every frame; Flip_Front itself checks flip mode and the
    /// connection.
    /// </summary>
    void Update_Key_Up()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            _bIsUp = true;
            _sprRightBtn_Up.enabled = true;
            _MiniGameManager.MiniGame_Off();
            Flip_Front();
        }
        else
        {
            if (!_bIsUp_Click)
            {
                _bIsUp = false;
            }
            else
            {
                _bIsUp = true;
            }
            _sprRightBtn_Up.enabled = false;
        }
    }
    void Update_Key_Down()
    {
        if (Input.GetKey(KeyCode.DownArrow))
        {
            _bIsDown = true;
            _sprRightBtn_Down.enabled = true;
            _MiniGameManager.MiniGame_Off();
            Flip_Back();
        }
        else
        {
            if (!_bIsDown_Click)
            {
                _bIsDown = false;
            }
            else
            {
                _bIsDown = true;
            }
            _sprRightBtn_Down.enabled = false;
        }
    }
    void Update_Key_Left()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            _bIsLeft = true;
            _sprRightBtn_Left.enabled = true;
            _MiniGameManager.MiniGame_Off();
            Flip_Left();
        }
        else
        {
            if (!_bIsLeft_Click)
            {
                _bIsLeft = false;
            }
            else
            {
                _bIsLeft = true;
            }
            _sprRightBtn_Left.enabled = false;
        }
    }
    void Update_Key_Right()
    {
        if (Input.GetKey(KeyCode.RightArrow))
        {
            _bIsRight = true;
            _sprRightBtn_Right.enabled = true;
            _MiniGameManager.MiniGame_Off();
            Flip_Right();
        }
        else
        {
            if (!_bIsRight_Click)
            {
                _bIsRight = false;
            }
            else
            {
                _bIsRight = true;
            }
            _sprRightBtn_Right.enabled = false;
        }
    }

    /// <summary>
    /// Moves the left virtual stick from the merged A/D and W/S flags. With _nDelay 0 it jumps to
    /// the limit; otherwise it moves (11 - _nDelay) * 100 units per second. For example, delay 6
    /// gives 500 per second and reaches a limit of 50 in 0.1 s.
    /// </summary>
    void Update_Coltrol_L()
    {
        if (_bIsA && !_bIsD) //Left
        {
            if (_nDelay == 0)
            {
                _fControl_L_X = -_nLim_L_X;
            }
            else
            {
                _fControl_L_X -= Time.deltaTime * (11 - _nDelay) * 100;
            }
        }
        else if (!_bIsA && _bIsD) //Right
        {
            if (_nDelay == 0)
            {
                _fControl_L_X = _nLim_L_X;
            }
            else
            {
                _fControl_L_X += Time.deltaTime * (11 - _nDelay) * 100;
            }
        }
        else if (_bIsA == _bIsD && _fControl_L_X != 0f)
        {
            if (_nDelay == 0)
            {
                _fControl_L_X = 0;
            }
            else
            {
                float fDistanseX = Mathf.Abs(_fControl_L_X);
                if (fDistanseX > 0)
                {
                    fDistanseX -= (Time.deltaTime * (11 - _nDelay) * 100);
                }
                if (fDistanseX < 0)
                {
                    _fControl_L_X = 0;
                }
                else
                {
                    if (_fControl_L_X > 0)
                    {
                        _fControl_L_X = fDistanseX;
                    }
                    else
                    {
                        _fControl_L_X = -fDistanseX;
                    }
                }
            }
        }

        if (_bIsW && !_bIsS) //Up
        {
            if (_nDelay == 0)
            {
                _fControl_L_Y = _nLim_L_Y;
            }
            else
            {
                _fControl_L_Y += Time.deltaTime * (11 - _nDelay) * 100;
            }
        }
        else if (!_bIsW && _bIsS) //Down
        {
            if (_nDelay == 0)
            {
                _fControl_L_Y = -_nLim_L_Y;
            }
            else
            {
                _fControl_L_Y -= Time.deltaTime * (11 - _nDelay) * 100;
            }
        }
        else if (_bIsW == _bIsS && _fControl_L_Y != 0f)
        {
            if (_nDelay == 0)
            {
                _fControl_L_Y = 0;
            }
            else
            {
                float fDistanseY = Mathf.Abs(_fControl_L_Y);
                if (fDistanseY > 0)
                {
                    fDistanseY -= (Time.deltaTime * (11 - _nDelay) * 100);
                }
                if (fDistanseY < 0)
                {
                    _fControl_L_Y = 0;
                }
                else
                {
                    if (_fControl_L_Y > 0)
                    {
                        _fControl_L_Y = fDistanseY;
                    }
                    else
                    {
                        _fControl_L_Y = -fDistanseY;
                    }
                }
            }
        }

        // Clamps after every path, so ramping, or a limit lowered while editing, never leaves the
        // stick outside the power area.
        if (_fControl_L_X > _nLim_L_X)
        {
            _fControl_L_X = _nLim_L_X;
        }
        else if (_fControl_L_X < -_nLim_L_X)
        {
            _fControl_L_X = -_nLim_L_X;
        }

        if (_fControl_L_Y > _nLim_L_Y)
        {
            _fControl_L_Y = _nLim_L_Y;
        }
        else if (_fControl_L_Y < -_nLim_L_Y)
        {
            _fControl_L_Y = -_nLim_L_Y;
        }

        // The dot is drawn at the raw value, and the label shows it doubled, the same scaling
        // Send_Control applies; for example, 50 shows as 100.
        _trValuePoint_L.localPosition = new Vector3(_fControl_L_X, _fControl_L_Y, -30);
        _lblValueLX.text = Mathf.Round(_fControl_L_X * 2).ToString();
        _lblValueLY.text = Mathf.Round(_fControl_L_Y * 2).ToString();
    }
    /// <summary>
    /// Same logic for the right stick, driven by the merged arrow flags and the R limits.
    /// </summary>
    void Update_Coltrol_R()
    {
        if (_bIsLeft && !_bIsRight) //Left
        {
            if (_nDelay == 0)
            {
                _fControl_R_X = -_nLim_R_X;
            }
            else
            {
                _fControl_R_X -= Time.deltaTime * (11 - _nDelay) * 100;
            }
        }
        else if (!_bIsLeft && _bIsRight) //Right
        {
            if (_nDelay == 0)
            {
                _fControl_R_X = _nLim_R_X;
            }
            else
            {
                _fControl_R_X += Time.deltaTime * (11 - _nDelay) * 100;
            }
        }
        else if (_bIsLeft == _bIsRight && _fControl_R_X != 0f)
        {
            if (_nDelay == 0)
            {
                _fControl_R_X = 0;
            }
            else
            {
                float fDistanseX = Mathf.Abs(_fControl_R_X);
                if (fDistanseX > 0)
                {
                    fDistanseX -= (Time.deltaTime * (11 - _nDelay) * 100);
                }
                if (fDistanseX < 0)
                {
                    _fControl_R_X = 0;
                }
                else
                {
                    if (_fControl_R_X > 0)
                    {
                        _fControl_R_X = fDistanseX;
                    }
                    else
                    {
                        _fControl_R_X = -fDistanseX;
                    }
                }
            }
        }

        if (_bIsUp && !_bIsDown) //Up
        {
            if (_nDelay == 0)
            {
                _fControl_R_Y = _nLim_R_Y;
            }
            else
            {
                _fControl_R_Y += Time.deltaTime * (11 - _nDelay) * 100;
            }
        }
        else if (!_bIsUp && _bIsDown) //Down
        {
            if (_nDelay == 0)
            {
                _fControl_R_Y = -_nLim_R_Y;
            }
            else
            {
                _fControl_R_Y -= Time.deltaTime * (11 - _nDelay) * 100;
            }
        }
        else if (_bIsUp == _bIsDown && _fControl_R_Y != 0f)
        {
            if (_nDelay == 0)
            {
                _fControl_R_Y = 0;
            }
            else
            {
                float fDistanseY = Mathf.Abs(_fControl_R_Y);
                if (fDistanseY > 0)
                {
                    fDistanseY -= (Time.deltaTime * (11 - _nDelay) * 100);
                }
                if (fDistanseY < 0)
                {
                    _fControl_R_Y = 0;
                }
                else
                {
                    if (_fControl_R_Y > 0)
                    {
                        _fControl_R_Y = fDistanseY;
                    }
                    else
                    {
                        _fControl_R_Y = -fDistanseY;
                    }
                }
            }
        }

        if (_fControl_R_X > _nLim_R_X)
        {
            _fControl_R_X = _nLim_R_X;
        }
        else if (_fControl_R_X < -_nLim_R_X)
        {
            _fControl_R_X = -_nLim_R_X;
        }

        if (_fControl_R_Y > _nLim_R_Y)
        {
            _fControl_R_Y = _nLim_R_Y;
        }
        else if (_fControl_R_Y < -_nLim_R_Y)
        {
            _fControl_R_Y = -_nLim_R_Y;
        }

        _trValuePoint_R.localPosition = new Vector3(_fControl_R_X, _fControl_R_Y, -30);
        _lblValueRX.text = Mathf.Round(_fControl_R_X * 2).ToString();
        _lblValueRY.text = Mathf.Round(_fControl_R_Y * 2).ToString();
    }

    /// <summary>
    /// Shift triggers ResetYaw, which sends the 0xB1 take-off event.
    /// </summary>
    void Update_Key_Shift()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
        {
            ResetYaw();
        }

        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            _sprShiftBtn.enabled = true;
        }
        else
        {
            _sprShiftBtn.enabled = false;
        }
    }
    /// <summary>
    /// Space lands, or stops when pressed again within the landing window, and ends the mini game.
    /// </summary>
    void Update_Key_Space()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Landing();
            _MiniGameManager.MiniGame_Off();
        }

        if (Input.GetKey(KeyCode.Space))
        {
            _sprSpaceBtn.enabled = true;
        }
        else
        {
            _sprSpaceBtn.enabled = false;
        }
    }
    /// <summary>
    /// W with S sets the D1 down flag, A with D the D1 up flag, and the arrow pairs do the same for
    /// D2. In Send_Control these give ±50 throttle to the twin drones, while the stick code treats
    /// the same pairs as centred.
    /// </summary>
    void Update_Key_WS()
    {
        if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.S))
        {
            _bIsDn_D1 = true;
        }
        else
        {
            _bIsDn_D1 = false;
        }
    }
    void Update_Key_AD()
    {
        if (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.D))
        {
            _bIsUp_D1 = true;
        }
        else
        {
            _bIsUp_D1 = false;
        }
    }
    void Update_Key_UD()
    {
        if (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow))
        {
            _bIsDn_D2 = true;
        }
        else
        {
            _bIsDn_D2 = false;
        }
    }
    void Update_Key_LR()
    {
        if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow))
        {
            _bIsUp_D2 = true;
        }
        else
        {
            _bIsUp_D2 = false;
        }
    }

    /// <summary>
    /// F1 flips the language and relocalizes every object found in Awake, plus the three localized
    /// parts of each program cell.
    /// </summary>
    void Update_Key_F1()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            if (_eCurLanguage == ELanguage.ENGLISH)
            {
                _eCurLanguage = ELanguage.CHINESE;
            }
            else if (_eCurLanguage == ELanguage.CHINESE)
            {
                _eCurLanguage = ELanguage.ENGLISH;
            }

            foreach (var temp in _arrEach_language)
            {
                if (_eCurLanguage == ELanguage.ENGLISH)
                {
                    temp.Language_EN();
                }
                else if (_eCurLanguage == ELanguage.CHINESE)
                {
                    temp.Language_CN();
                }
            }

            foreach (var item in _ProgramManager._lstCell)
            {
                if (_eCurLanguage == ELanguage.ENGLISH)
                {
                    item._each_Language[0].Language_EN();
                    item._each_Language[1].Language_EN();
                    item._each_Language[2].Language_EN();
                }
                else if (_eCurLanguage == ELanguage.CHINESE)
                {
                    item._each_Language[0].Language_CN();
                    item._each_Language[1].Language_CN();
                    item._each_Language[2].Language_CN();
                }
            }
        }
    }
    /// <summary>
    /// F2 works only on the connect screen. It slides the logo-connect group up to y 390 or back to
    /// 0.
    /// </summary>
    void Update_Key_F2()
    {
        if (_bIsSetUI)
        {
            return;
        }
        if (_bIsSimUI)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            _bConnect234_Show = !_bConnect234_Show;
            if (_bConnect234_Show)
            {
                _autoMove_Logo_Connect._v3Destination = new Vector3(0, 390, 0);
                _autoMove_Logo_Connect.StartMove();
            }
            else
            {
                _autoMove_Logo_Connect._v3Destination = new Vector3(0, 0, 0);
                _autoMove_Logo_Connect.StartMove();
            }
        }
    }
    /// <summary>
    /// Eases the trim icon back to rest and returns early once it is there. X and Y fall at 50
    /// units per second, so a 25 nudge settles in 0.5 s. Roll falls at 90 degrees per second. Scale
    /// moves toward 1 at 1 per second and snaps to 1 inside 0.99-1.01.
    /// </summary>
    public void Update_OffsetUI_Drone()
    {
        if (_fOffsetX == 0 && _fOffsetY == 0 && _fOffsetRoll == 0 && _fOffsetZ == 1)
        {
            return;
        }

        float fPowOffsetX = Mathf.Abs(_fOffsetX);
        if (fPowOffsetX > 0)
        {
            fPowOffsetX -= Time.deltaTime * 25 * 2;
        }
        if (fPowOffsetX < 0)
        {
            _fOffsetX = 0;
        }
        else
        {
            if (_fOffsetX > 0)
            {
                _fOffsetX = fPowOffsetX;
            }
            else
            {
                _fOffsetX = -fPowOffsetX;
            }
        }

        float fPowOffsetY = Mathf.Abs(_fOffsetY);
        if (fPowOffsetY > 0)
        {
            fPowOffsetY -= Time.deltaTime * 25 * 2;
        }
        if (fPowOffsetY < 0)
        {
            _fOffsetY = 0;
        }
        else
        {
            if (_fOffsetY > 0)
            {
                _fOffsetY = fPowOffsetY;
            }
            else
            {
                _fOffsetY = -fPowOffsetY;
            }
        }

        float fPowOffsetRoll = Mathf.Abs(_fOffsetRoll);
        if (fPowOffsetRoll > 0)
        {
            fPowOffsetRoll -= Time.deltaTime * 45 * 2;
        }
        if (fPowOffsetRoll < 0)
        {
            _fOffsetRoll = 0;
        }
        else
        {
            if (_fOffsetRoll > 0)
            {
                _fOffsetRoll = fPowOffsetRoll;
            }
            else
            {
                _fOffsetRoll = -fPowOffsetRoll;
            }
        }

        if (_fOffsetZ > 1)
        {
            _fOffsetZ -= Time.deltaTime * 1;
        }
        else if (_fOffsetZ < 1)
        {
            _fOffsetZ += Time.deltaTime * 1;
        }
        if (_fOffsetZ < 1.01f && _fOffsetZ > 0.99f)
        {
            _fOffsetZ = 1.0f;
        }

        // Y is negated, so a negative _fOffsetY moves the icon up.
        _trOffsetDron.localPosition = new Vector3(_fOffsetX, -_fOffsetY, 0);
        _trOffsetDron.localEulerAngles = new Vector3(0, 0, _fOffsetRoll);
        _trOffsetDron.localScale = new Vector3(_fOffsetZ, _fOffsetZ, 1);
    }

    /// <summary>
    /// Counts seconds since the last recorded event while recording and holds 0 otherwise;
    /// Set_CellData calls in this class reset it.
    /// </summary>
    void Update_REC_Time()
    {
        if (_ProgramManager._bIsREC)
        {
            _ProgramManager._fREC_Time += Time.deltaTime;
        }
        else
        {
            _ProgramManager._fREC_Time = 0;
        }
    }
    /// <summary>
    /// While recording, logs each press and release of the eight movement flags as a program cell,
    /// named through the current mode as the labels show. Each logged change restarts _fREC_Time,
    /// so cell timing counts from the previous event.
    /// </summary>
    void Update_CheckKey()
    {
        if (!_ProgramManager._bIsREC)
        {
            return;
        }
        if (_bIsW_Old != _bIsW)
        {
            _bIsW_Old = _bIsW;
            if (_eControlMode == EMode.A)
            {
                _ProgramManager.Set_CellData(EMove.FORWARD, _bIsW);
            }
            else if (_eControlMode == EMode.B)
            {
                _ProgramManager.Set_CellData(EMove.UP, _bIsW);
            }
            else if (_eControlMode == EMode.C)
            {
                _ProgramManager.Set_CellData(EMove.FORWARD, _bIsW);
            }
            else if (_eControlMode == EMode.D)
            {
                _ProgramManager.Set_CellData(EMove.UP, _bIsW);
            }
            _ProgramManager._fREC_Time = 0;
        }
        if (_bIsS_Old != _bIsS)
        {
            _bIsS_Old = _bIsS;
            if (_eControlMode == EMode.A)
            {
                _ProgramManager.Set_CellData(EMove.BACKWARD, _bIsS);
            }
            else if (_eControlMode == EMode.B)
            {
                _ProgramManager.Set_CellData(EMove.DOWN, _bIsS);
            }
            else if (_eControlMode == EMode.C)
            {
                _ProgramManager.Set_CellData(EMove.BACKWARD, _bIsS);
            }
            else if (_eControlMode == EMode.D)
            {
                _ProgramManager.Set_CellData(EMove.DOWN, _bIsS);
            }
            _ProgramManager._fREC_Time = 0;
        }
        if (_bIsA_Old != _bIsA)
        {
            _bIsA_Old = _bIsA;
            if (_eControlMode == EMode.A)
            {
                _ProgramManager.Set_CellData(EMove.LEFT_TURN, _bIsA);
            }
            else if (_eControlMode == EMode.B)
            {
                _ProgramManager.Set_CellData(EMove.LEFT_TURN, _bIsA);
            }
            else if (_eControlMode == EMode.C)
            {
                _ProgramManager.Set_CellData(EMove.LEFT, _bIsA);
            }
            else if (_eControlMode == EMode.D)
            {
                _ProgramManager.Set_CellData(EMove.LEFT, _bIsA);
            }
            _ProgramManager._fREC_Time = 0;
        }
        if (_bIsD_Old != _bIsD)
        {
            _bIsD_Old = _bIsD;
            if (_eControlMode == EMode.A)
            {
                _ProgramManager.Set_CellData(EMove.RIGHT_TURN, _bIsD);
            }
            else if (_eControlMode == EMode.B)
            {
                _ProgramManager.Set_CellData(EMove.RIGHT_TURN, _bIsD);
            }
            else if (_eControlMode == EMode.C)
            {
                _ProgramManager.Set_CellData(EMove.RIGHT, _bIsD);
            }
            else if (_eControlMode == EMode.D)
            {
                _ProgramManager.Set_CellData(EMove.RIGHT, _bIsD);
            }
            _ProgramManager._fREC_Time = 0;
        }
        if (_bIsUp_Old != _bIsUp)
        {
            _bIsUp_Old = _bIsUp;
            if (_eControlMode == EMode.A)
            {
                _ProgramManager.Set_CellData(EMove.UP, _bIsUp);
            }
            else if (_eControlMode == EMode.B)
            {
                _ProgramManager.Set_CellData(EMove.FORWARD, _bIsUp);
            }
            else if (_eControlMode == EMode.C)
            {
                _ProgramManager.Set_CellData(EMove.UP, _bIsUp);
            }
            else if (_eControlMode == EMode.D)
            {
                _ProgramManager.Set_CellData(EMove.FORWARD, _bIsUp);
            }
            _ProgramManager._fREC_Time = 0;
        }
        if (_bIsDown_Old != _bIsDown)
        {
            _bIsDown_Old = _bIsDown;
            if (_eControlMode == EMode.A)
            {
                _ProgramManager.Set_CellData(EMove.DOWN, _bIsDown);
            }
            else if (_eControlMode == EMode.B)
            {
                _ProgramManager.Set_CellData(EMove.BACKWARD, _bIsDown);
            }
            else if (_eControlMode == EMode.C)
            {
                _ProgramManager.Set_CellData(EMove.DOWN, _bIsDown);
            }
            else if (_eControlMode == EMode.D)
            {
                _ProgramManager.Set_CellData(EMove.BACKWARD, _bIsDown);
            }
            _ProgramManager._fREC_Time = 0;
        }
        if (_bIsLeft_Old != _bIsLeft)
        {
            _bIsLeft_Old = _bIsLeft;
            if (_eControlMode == EMode.A)
            {
                _ProgramManager.Set_CellData(EMove.LEFT, _bIsLeft);
            }
            else if (_eControlMode == EMode.B)
            {
                _ProgramManager.Set_CellData(EMove.LEFT, _bIsLeft);
            }
            else if (_eControlMode == EMode.C)
            {
                _ProgramManager.Set_CellData(EMove.LEFT_TURN, _bIsLeft);
            }
            else if (_eControlMode == EMode.D)
            {
                _ProgramManager.Set_CellData(EMove.LEFT_TURN, _bIsLeft);
            }
            _ProgramManager._fREC_Time = 0;
        }
        if (_bIsRight_Old != _bIsRight)
        {
            _bIsRight_Old = _bIsRight;
            if (_eControlMode == EMode.A)
            {
                _ProgramManager.Set_CellData(EMove.RIGHT, _bIsRight);
            }
            else if (_eControlMode == EMode.B)
            {
                _ProgramManager.Set_CellData(EMove.RIGHT, _bIsRight);
            }
            else if (_eControlMode == EMode.C)
            {
                _ProgramManager.Set_CellData(EMove.RIGHT_TURN, _bIsRight);
            }
            else if (_eControlMode == EMode.D)
            {
                _ProgramManager.Set_CellData(EMove.RIGHT_TURN, _bIsRight);
            }
            _ProgramManager._fREC_Time = 0;
        }
    }

    /// <summary>
    /// While dragging, the limit is the distance from the box to the mouse, clamped to 10-50; for
    /// example, box x 100 and mouse x 130 give 30 and a 60-wide area. Y uses 600 plus the box y
    /// minus the mouse y, 600 being the height set in Awake. The left side wins if both flags are
    /// set.
    /// </summary>
    public void Update_EditPower()
    {
        if (_bIsEditPower_L)
        {
            _nLim_L_X = (int)Mathf.Abs(_trKeyLeftBox.localPosition.x - Input.mousePosition.x);
            if (_nLim_L_X < 10)
            {
                _nLim_L_X = 10;
            }
            else if (_nLim_L_X > 50)
            {
                _nLim_L_X = 50;
            }
            _UISprPowerArea_L.width = _nLim_L_X * 2;

            _nLim_L_Y = (int)Mathf.Abs(600 + _trKeyLeftBox.localPosition.y - Input.mousePosition.y);
            if (_nLim_L_Y < 10)
            {
                _nLim_L_Y = 10;
            }
            else if (_nLim_L_Y > 50)
            {
                _nLim_L_Y = 50;
            }
            _UISprPowerArea_L.height = _nLim_L_Y * 2;
        }
        else if (_bIsEditPower_R)
        {
            _nLim_R_X = (int)Mathf.Abs(_trKeyRightBox.localPosition.x - Input.mousePosition.x);
            if (_nLim_R_X < 10)
            {
                _nLim_R_X = 10;
            }
            else if (_nLim_R_X > 50)
            {
                _nLim_R_X = 50;
            }
            _UISprPowerArea_R.width = _nLim_R_X * 2;

            _nLim_R_Y = (int)Mathf.Abs(600 + _trKeyRightBox.localPosition.y - Input.mousePosition.y);
            if (_nLim_R_Y < 10)
            {
                _nLim_R_Y = 10;
            }
            else if (_nLim_R_Y > 50)
            {
                _nLim_R_Y = 50;
            }
            _UISprPowerArea_R.height = _nLim_R_Y * 2;
        }
    }

    /// <summary>
    /// Ctrl with WASD steps the left limits, and Ctrl with the arrows the right limits, by 5 per
    /// press within 10-50.
    /// </summary>
    public void Update_EditPowerKey()
    {
        if (!Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl))
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            _nLim_L_X = _nLim_L_X + 5;
            if (_nLim_L_X > 50)
            {
                _nLim_L_X = 50;
            }
            _UISprPowerArea_L.width = _nLim_L_X * 2;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            _nLim_L_X = _nLim_L_X - 5;
            if (_nLim_L_X < 10)
            {
                _nLim_L_X = 10;
            }
            _UISprPowerArea_L.width = _nLim_L_X * 2;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            _nLim_L_Y = _nLim_L_Y + 5;
            if (_nLim_L_Y > 50)
            {
                _nLim_L_Y = 50;
            }
            _UISprPowerArea_L.height = _nLim_L_Y * 2;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            _nLim_L_Y = _nLim_L_Y - 5;
            if (_nLim_L_Y < 10)
            {
                _nLim_L_Y = 10;
            }
            _UISprPowerArea_L.height = _nLim_L_Y * 2;
        }


        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            _nLim_R_X = _nLim_R_X + 5;
            if (_nLim_R_X > 50)
            {
                _nLim_R_X = 50;
            }
            _UISprPowerArea_R.width = _nLim_R_X * 2;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            _nLim_R_X = _nLim_R_X - 5;
            if (_nLim_R_X < 10)
            {
                _nLim_R_X = 10;
            }
            _UISprPowerArea_R.width = _nLim_R_X * 2;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            _nLim_R_Y = _nLim_R_Y + 5;
            if (_nLim_R_Y > 50)
            {
                _nLim_R_Y = 50;
            }
            _UISprPowerArea_R.height = _nLim_R_Y * 2;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            _nLim_R_Y = _nLim_R_Y - 5;
            if (_nLim_R_Y < 10)
            {
                _nLim_R_Y = 10;
            }
            _UISprPowerArea_R.height = _nLim_R_Y * 2;
        }
    }

    #region Flip
    /// <summary>
    /// Only slot 0 flips, and only with its port open, type CODRONE2 and flip mode on from Tab or
    /// the button. The request flag is set to 3 for the connector to act on.
    /// </summary>
    public void Flip_Front()
    {
        if (_RobotConnector2[0]._opened && _eCurDroneType[0] == EDroneType.CODRONE2)
        {
            if (_bFlipMode || _bFlipMode_Click)
            {
                _RobotConnector2[0].Flip_Front = 3;
            }
        }
    }
    public void Flip_Back()
    {
        if (_RobotConnector2[0]._opened && _eCurDroneType[0] == EDroneType.CODRONE2)
        {
            if (_bFlipMode || _bFlipMode_Click)
            {
                _RobotConnector2[0].Flip_Back = 3;
            }
        }
    }
    public void Flip_Left()
    {
        if (_RobotConnector2[0]._opened && _eCurDroneType[0] == EDroneType.CODRONE2)
        {
            if (_bFlipMode || _bFlipMode_Click)
            {
                _RobotConnector2[0].Flip_Left = 3;
            }
        }
       
    }
    public void Flip_Right()
    {
        if (_RobotConnector2[0]._opened && _eCurDroneType[0] == EDroneType.CODRONE2)
        {
            if (_bFlipMode || _bFlipMode_Click)
            {
                _RobotConnector2[0].Flip_Right = 3;
            }
        }
    }
    #endregion

    /// <summary>
    /// Builds one control frame: applies the landing, stop and take-off latches, maps the sticks by
    /// mode, builds the twin values, then writes to the matching slots. Returns at once unless the
    /// flight panels are up.
    /// </summary>
    public void Send_Control(byte p_Event)
    {
        if (!_bIsSetUI)
        {
            return;
        }

        // A landing event while landing is latched becomes a stop. It stops every selected slot
        // and clears the landing and take-off latches.
        if (_bIsLanding && p_Event == 0xA1)
        {
            _bIsStop = true;
            _nCurLandingCount = 0;
            _bIsLanding = false;

            _nCurResetYawCount = 0;
            _bIsResetYaw = false;

            // In group control, unselected slots are skipped; otherwise all ten slots get the
            // command on both connectors, whatever their type.
            for (int i = 0; i < 10; i++)
            {
                if (_GroupControlManager._bIsGroupControl && !_GroupControlManager._bIsUseDrone[i])
                {//그룹 코절 중, 미선택자는 빠져나감
                    continue;
                }

                _RobotConnector[i].Stop();
                _RobotConnector2[i].stopPressed = 3;
                _fUpDn = 0;
                _fFwBw = 0;
                _fLR = 0;
                _fTurn = 0;
            }
        }
        if (p_Event == 0xA1 && !_bIsStop)
        {
            // A landing event outside the stop window starts landing. The stop branch above sets
            // _bIsStop first, so the same call never does both.
            _bIsLanding = true;

            _nCurResetYawCount = 0;
            _bIsResetYaw = false;

            for (int i = 0; i < 10; i++)
            {
                if (_GroupControlManager._bIsGroupControl && !_GroupControlManager._bIsUseDrone[i])
                {//그룹 코절 중, 미선택자는 빠져나감
                    continue;
                }

                _RobotConnector[i].Landing();
                _RobotConnector2[i].landingPressed = 3;
                _fUpDn = 0;
                _fFwBw = 0;
                _fLR = 0;
                _fTurn = 0;
            }
        }
        if (_bIsLanding)
        {
            // While landing is latched, every call sends 0xA1 whatever was passed. The counter
            // reaches 11 on the eleventh call and releases, so landing covers 11 calls, about 0.22
            // s at a 0.02 s tick.
            p_Event = 0xA1;
            if (_nCurLandingCount <= _nLandingCount)
            {
                _nCurLandingCount++;
            }
            if (_nCurLandingCount > _nLandingCount)
            {
                _nCurLandingCount = 0;
                _bIsLanding = false;
            }
        }

        //Stop
        if (_bIsStop)
        {
            // Stop uses the same scheme: 0xA1 for 11 calls. A third landing press in that window
            // neither stops again nor starts a new landing.
            p_Event = 0xA1;
            if (_nCurStopCount <= _nStopCount)
            {
                _nCurStopCount++;
            }
            if (_nCurStopCount > _nStopCount)
            {
                _nCurStopCount = 0;
                _bIsStop = false;
            }
        }

        //resetYaw
        if (p_Event == 0xB1)
        {
            // Take-off starts only when 0xB1 is still the event after the latches above. During
            // landing or stop, p_Event is already 0xA1, so a take-off request then is dropped.
            _bIsResetYaw = true;

            for (int i = 0; i < 10; i++)
            {
                if (_GroupControlManager._bIsGroupControl && !_GroupControlManager._bIsUseDrone[i])
                {//그룹 코절 중, 미선택자는 빠져나감
                    continue;
                }

                _RobotConnector[i].TakeOff();
                _RobotConnector2[i].takeoffPressed = 3;
                _fUpDn = 0;
                _fFwBw = 0;
                _fLR = 0;
                _fTurn = 0;
            }
        }
        if (_bIsResetYaw)
        {
            // Repeats 0xB1 for 21 calls. The check above runs before this override, so TakeOff
            // itself is not called again on the repeats.
            p_Event = 0xB1;
            if (_nCurResetYawCount <= _nResetYawCount)
            {
                _nCurResetYawCount++;
            }
            if (_nCurResetYawCount > _nResetYawCount)
            {
                _nCurResetYawCount = 0;
                _bIsResetYaw = false;
            }
        }

        // Either mode event sets the requested mode on the first connector of all ten slots,
        // whatever their type or connection.
        if (p_Event == 0xE0 || p_Event == 0xE1)
        {
            for (int i = 0; i < 10; i++)
            {
                if (_nCurChangeCoD_Mode == 1)
                {
                    _RobotConnector[i].SetPetroneMode(0x10);
                }
                else if (_nCurChangeCoD_Mode == 2)
                {
                    _RobotConnector[i].SetPetroneMode(0x20);
                }
            }
        }
        // Mode mapping: A and C take up/down from the right stick's Y, and B and D from the left.
        // A and B turn with the left X, and C and D with the right X.
        switch (_eControlMode)
        {
            case EMode.A:
                _fUpDn = _fControl_R_Y;
                _fFwBw = _fControl_L_Y;
                _fLR = _fControl_R_X;
                _fTurn = _fControl_L_X;
                break;

            case EMode.B:
                _fUpDn = _fControl_L_Y;
                _fFwBw = _fControl_R_Y;
                _fLR = _fControl_R_X;
                _fTurn = _fControl_L_X;
                break;

            case EMode.C:
                _fUpDn = _fControl_R_Y;
                _fFwBw = _fControl_L_Y;
                _fLR = _fControl_L_X;
                _fTurn = _fControl_R_X;
                break;

            case EMode.D:
                _fUpDn = _fControl_L_Y;
                _fFwBw = _fControl_R_Y;
                _fLR = _fControl_L_X;
                _fTurn = _fControl_R_X;
                break;
        }

        // Twin values: key pairs and buttons each give ±50. They are summed per drone and clamped
        // to ±100; for example, A+D held with the up button gives 100.
        int nResultUpDn = 0;
        int nResultUpDn1 = 0;
        int nResultUpDn1_1 = 0;
        int nResultTurn = 0;
        int nResultUpDn2 = 0;
        int nResultUpDn2_1 = 0;
        int nResultTwinUpDn = 0;
        int nResultTwinLR = 0;
        if (_bIsUp_D1)
        {
            nResultUpDn1 = 50; //위
        }
        else if (_bIsDn_D1)
        {
            nResultUpDn1 = -50; //아래
        }
        else
        {
            nResultUpDn1 = 0;
        }
        if (_bIsUp_D1_Click)
        {
            nResultUpDn1_1 = 50; //위
        }
        else if (_bIsDn_D1_Click)
        {
            nResultUpDn1_1 = -50; //아래
        }
        else
        {
            nResultUpDn1_1 = 0;
        }
        if (_bIsLT_D1_Click)
        {
            nResultTurn = -50; //좌회전
        }
        else if (_bIsRT_D1_Click)
        {
            nResultTurn = 50; //우회전
        }
        else
        {
            nResultTurn = 0;
        }
        nResultUpDn = nResultUpDn1 + nResultUpDn1_1;
        if (nResultUpDn > 100)
        {
            nResultUpDn = 100;
        }
        else if (nResultUpDn < -100)
        {
            nResultUpDn = -100;
        }
        if (_bIsUp_D2)
        {
            nResultUpDn2 = 50; //위
        }
        else if (_bIsDn_D2)
        {
            nResultUpDn2 = -50; //아래
        }
        else
        {
            nResultUpDn2 = 0;
        }
        if (_bIsUp_D2_Click)
        {
            nResultUpDn2_1 = 50; //위
        }
        else if (_bIsDn_D2_Click)
        {
            nResultUpDn2_1 = -50; //아래
        }
        else
        {
            nResultUpDn2_1 = 0;
        }
        if (_bIsLT_D2_Click)
        {
            nResultTwinLR = -50; //좌회전
        }
        else if (_bIsRT_D2_Click)
        {
            nResultTwinLR = 50; //우회전
        }
        else
        {
            nResultTwinLR = 0;
        }
        nResultTwinUpDn = nResultUpDn2 + nResultUpDn2_1;
        if (nResultTwinUpDn > 100)
        {
            nResultTwinUpDn = 100;
        }
        else if (nResultTwinUpDn < -100)
        {
            nResultTwinUpDn = -100;
        }

        // Scans the slots in order. In single control only slot 0 is written, then the method
        // returns. In twin control the first matching slot writes slots 0 and 1, then returns. In
        // group control every selected matching slot is written.
        for (int i = 0; i < 10; i++)
        {
            if (_RobotConnector[i].ConnectOk == 1 && _eCurDroneType[i] == EDroneType.DRONE_FIGHTER)
            {
                if (_GroupControlManager._bIsTwinControl)
                {
                    // Twin control sends each physical stick to its own drone, with the turn and
                    // throttle built from the twin buttons.
                    _RobotConnector[0].SerialWrite((int)Mathf.Round(_fControl_L_X * 2), (int)Mathf.Round(_fControl_L_Y * 2), nResultTurn * 2, nResultUpDn * 2, p_Event); //0번 손코절
                    _RobotConnector[1].SerialWrite((int)Mathf.Round(_fControl_R_X * 2), (int)Mathf.Round(_fControl_R_Y * 2), nResultTwinLR * 2, nResultTwinUpDn * 2, p_Event); //1번 손코절
                    return;
                }
                if (_GroupControlManager._bIsGroupControl)
                {
                    if (_GroupControlManager._bIsUseDrone[i])
                    {
                        _RobotConnector[i].SerialWrite((int)Mathf.Round(_fLR * 2), (int)Mathf.Round(_fFwBw * 2), (int)Mathf.Round(_fTurn * 2), (int)Mathf.Round(_fUpDn * 2), p_Event);
                    }
                }
                else if (i == 0 )
                {
                    // Single control with a DRONE_FIGHTER slot 0 sends lateral, forward, turn and
                    // up/down doubled, plus the event byte.
                    _RobotConnector[0].SerialWrite((int)Mathf.Round(_fLR * 2), (int)Mathf.Round(_fFwBw * 2), (int)Mathf.Round(_fTurn * 2), (int)Mathf.Round(_fUpDn * 2), p_Event);
                    return;
                }
            }
            else if (_RobotConnector[i].ConnectOk == 1 && _eCurDroneType[i] == EDroneType.CODRONE) //Ble 전용
            {
                if (_GroupControlManager._bIsTwinControl)
                {
                    _RobotConnector[0].SerialWriteBle((int)Mathf.Round(_fControl_L_X * 2), (int)Mathf.Round(_fControl_L_Y * 2), nResultTurn * 2, nResultUpDn * 2); //0번 손코절
                    _RobotConnector[1].SerialWriteBle((int)Mathf.Round(_fControl_R_X * 2), (int)Mathf.Round(_fControl_R_Y * 2), nResultTwinLR * 2, nResultTwinUpDn * 2); //1번 손코절
                    return;
                }
                if (_GroupControlManager._bIsGroupControl)
                {
                    if (_GroupControlManager._bIsUseDrone[i])
                    {
                        _RobotConnector[i].SerialWriteBle((int)Mathf.Round(_fLR * 2), (int)Mathf.Round(_fFwBw * 2), (int)Mathf.Round(_fTurn * 2), (int)Mathf.Round(_fUpDn * 2));
                    }
                }
                else if (i == 0)
                {
                    if (_CoDronSensorManager._bIsBottomSensorControll && !_GroupControlManager._bIsGroupControl)
                    {
                        // Altitude hold adds half the gap between target*10 and RangeBottom,
                        // clamped to ±50; for example, target 50 and range 400 add 50. The sum
                        // with the stick throttle is clamped to ±100.
                        _nAdd_UpDn = (int)((_CoDronSensorManager._nTargetAlt * 10 - _RobotConnector[0].RangeBottom) * 0.5f);
                        if (_nAdd_UpDn > 50)
                        {
                            _nAdd_UpDn = 50;
                        }
                        else if (_nAdd_UpDn < -50)
                        {
                            _nAdd_UpDn = -50;
                        }
                        _nAuto_UpDn = (int)Mathf.Round(_fUpDn * 2) + _nAdd_UpDn;
                        if (_nAuto_UpDn > 100)
                        {
                            _nAuto_UpDn = 100;
                        }
                        else if (_nAuto_UpDn < -100)
                        {
                            _nAuto_UpDn = -100;
                        }
                        _RobotConnector[0].SerialWriteBle((int)Mathf.Round(_fLR * 2), (int)Mathf.Round(_fFwBw * 2), (int)Mathf.Round(_fTurn * 2), _nAuto_UpDn);
                    }
                    else
                    {
                        _RobotConnector[0].SerialWriteBle((int)Mathf.Round(_fLR * 2), (int)Mathf.Round(_fFwBw * 2), (int)Mathf.Round(_fTurn * 2), (int)Mathf.Round(_fUpDn * 2));
                    }
                    return;
                }
            }
            else if (_RobotConnector2[i]._opened && _eCurDroneType[i] == EDroneType.CODRONE2) //CoDrone Pro CoDrone
            {
                if (_GroupControlManager._bIsTwinControl)
                {
                    // The second connector takes signed bytes with yaw negated. Stick values of up
                    // to ±50, doubled, fit that range.
                    _RobotConnector2[0].quad8.pitch = (sbyte)(int)Mathf.Round(_fControl_L_Y * 2);
                    _RobotConnector2[0].quad8.roll = (sbyte)(int)Mathf.Round(_fControl_L_X * 2);
                    _RobotConnector2[0].quad8.yaw = (sbyte)(-nResultTurn * 2);

                    _RobotConnector2[1].quad8.pitch = (sbyte)(int)Mathf.Round(_fControl_R_Y * 2);
                    _RobotConnector2[1].quad8.roll = (sbyte)(int)Mathf.Round(_fControl_R_X * 2);
                    _RobotConnector2[1].quad8.yaw = (sbyte)(-nResultTwinLR * 2);

                    // Twin sync 0 drives both throttles separately. Sync 1 gives drone 1 drone 0's
                    // throttle plus the height gap times 100, clamped to ±50; for example, heights
                    // 0.5 and 0.4 add 10. Sync 2 does the reverse.
                    if (_GroupControlManager._nTwinSync == 0)
                    {
                        _RobotConnector2[0].quad8.throttle = (sbyte)(nResultUpDn * 2);
                        _RobotConnector2[1].quad8.throttle = (sbyte)(nResultTwinUpDn * 2);
                    }
                    else if (_GroupControlManager._nTwinSync == 1)
                    {
                        _RobotConnector2[0].quad8.throttle = (sbyte)(nResultUpDn * 2);
                        _nAuto_UpDn_Twin = nResultUpDn * 2 + (int)((_RobotConnector2[0].altitude.rangeHeight - _RobotConnector2[1].altitude.rangeHeight) * 1000f * 0.1f);
                        if(_nAuto_UpDn_Twin > 50)
                        {
                            _nAuto_UpDn_Twin = 50;
                        }
                        else if(_nAuto_UpDn_Twin < -50)
                        {
                            _nAuto_UpDn_Twin = -50;
                        }
                        _RobotConnector2[1].quad8.throttle = (sbyte)_nAuto_UpDn_Twin;
                    }
                    else if (_GroupControlManager._nTwinSync == 2)
                    {
                        _RobotConnector2[1].quad8.throttle = (sbyte)(nResultTwinUpDn * 2);
                        _nAuto_UpDn_Twin = nResultTwinUpDn * 2 + (int)((_RobotConnector2[1].altitude.rangeHeight - _RobotConnector2[0].altitude.rangeHeight) * 1000f * 0.1f);
                        if (_nAuto_UpDn_Twin > 50)
                        {
                            _nAuto_UpDn_Twin = 50;
                        }
                        else if (_nAuto_UpDn_Twin < -50)
                        {
                            _nAuto_UpDn_Twin = -50;
                        }
                        _RobotConnector2[0].quad8.throttle = (sbyte)_nAuto_UpDn_Twin;
                    }
                    return;
                }
                if (_GroupControlManager._bIsGroupControl)
                {
                    if (_GroupControlManager._bIsUseDrone[i])
                    {
                        _RobotConnector2[i].quad8.throttle = (sbyte)(int)Mathf.Round(_fUpDn * 2);
                        _RobotConnector2[i].quad8.pitch = (sbyte)(int)Mathf.Round(_fFwBw * 2);
                        _RobotConnector2[i].quad8.roll = (sbyte)(int)Mathf.Round(_fLR * 2);
                        _RobotConnector2[i].quad8.yaw = (sbyte)(int)Mathf.Round(-_fTurn * 2);
                    }
                }
                else if (i == 0)
                {
                    if (_CoDronSensorManager._bIsBottomSensorControll && !_GroupControlManager._bIsGroupControl)
                    {

                        // CODRONE2 altitude hold adds a tenth of the gap between target*10 and
                        // rangeHeight*1000; for example, target 50 and height 0.3 add 20. The
                        // final throttle is clamped to ±30.
                        _nAdd_UpDn = (int)((_CoDronSensorManager._nTargetAlt * 10 - _RobotConnector2[0].altitude.rangeHeight * 1000f) * 0.1f);

                        if (_nAdd_UpDn > 50)
                        {
                            _nAdd_UpDn = 50;
                        }
                        else if (_nAdd_UpDn < -50)
                        {
                            _nAdd_UpDn = -50;
                        }
                        _nAuto_UpDn = (int)Mathf.Round(_fUpDn * 2) + _nAdd_UpDn;
                        if (_nAuto_UpDn > 30)
                        {
                            _nAuto_UpDn = 30;
                        }
                        else if (_nAuto_UpDn < -30)
                        {
                            _nAuto_UpDn = -30;
                        }
                        _RobotConnector2[0].quad8.throttle = (sbyte)_nAuto_UpDn;
                        _RobotConnector2[0].quad8.pitch = (sbyte)(int)Mathf.Round(_fFwBw * 2);
                        _RobotConnector2[0].quad8.roll = (sbyte)(int)Mathf.Round(_fLR * 2);
                        _RobotConnector2[0].quad8.yaw = (sbyte)(int)Mathf.Round(-_fTurn * 2);
                    }
                    else
                    {
                        // Without altitude hold, all four axes are the doubled mode-mapped values,
                        // with yaw negated as in the other CODRONE2 writes.
                        _RobotConnector2[0].quad8.throttle = (sbyte)(int)Mathf.Round(_fUpDn * 2);
                        _RobotConnector2[0].quad8.pitch = (sbyte)(int)Mathf.Round(_fFwBw * 2);
                        _RobotConnector2[0].quad8.roll = (sbyte)(int)Mathf.Round(_fLR * 2);
                        _RobotConnector2[0].quad8.yaw = (sbyte)(int)Mathf.Round(-_fTurn * 2);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Closes every slot by its type on exit. CODRONE closes BLE before the port.
    /// </summary>
    void OnApplicationQuit()
    {
        for (int i = 0; i < 10; i++)
        {
            if (_eCurDroneType[i] == EDroneType.DRONE_FIGHTER)
            {
                _RobotConnector[i].Disconnect();
            }
            else if (_eCurDroneType[i] == EDroneType.CODRONE)
            {
                _RobotConnector[i].BleDisconnect();
                _RobotConnector[i].Disconnect();
            }
            else if (_eCurDroneType[i] == EDroneType.CODRONE2)
            {
                _RobotConnector2[i].Disconnect();
            }
        }
    }

    /// <summary>
    /// Any connector's event updates the label for the selected slot; a null popup value skips the
    /// update.
    /// </summary>
    void OnConnected(object sender, System.EventArgs e)
    {
        if (_UIPortList.value == null)
        { //연결한 포트가 없다면
            return;
        }
        ShowDisconnectPortNum(_GroupControlManager._nCurConnectDrone - 1);
    }

    void OnConnectionFailed(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Rescans 0.2 s after any connector drops, so the port list is rebuilt.
    /// </summary>
    void OnDisconnected(object sender, System.EventArgs e)
    {
        Invoke("Search_Ports", 0.2f);
    }

    /// <summary>
    /// Rebuilds the port list from the selected slot's first connector and selects the first port.
    /// With no ports it holds one empty entry, which Connect_Port treats as "search again".
    /// Connecting is allowed again 0.1 s later.
    /// </summary>
    void OnSearchCompleted(object sender, System.EventArgs e)
    {
        _UIPortList.items.Clear();
        if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].portNames.Count > 0)
        {
            for (int i = 0; i < _RobotConnector[_GroupControlManager._nCurConnectDrone - 1].portNames.Count; i++)
            {
                _UIPortList.items.Add(_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].portNames[i]);
            }
            _UIPortList.value = _UIPortList.items[0];
        }
        else if (_RobotConnector[_GroupControlManager._nCurConnectDrone - 1].portNames.Count == 0)
        {
            _UIPortList.items.Add(string.Empty);
        }
        Invoke("Clear_ProhibitionTime", 0.1f);
    }
}
