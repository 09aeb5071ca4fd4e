/*
 * Runs a small tilt-controlled mini game layer over the main view. MiniGame_OnOff and MiniGame_Off
 * start a fade of _sprMainGame's alpha, and Update_OnOff finishes it, flips _bIsMiniGame and tells
 * _RobotConnector the mini game is on or off. The component is disabled while idle and enabled
 * only for fades and play, so Update runs only then. One of three games, ball, wall or car, is
 * chosen by its Reset method, which shows that game's objects and hides the others. The per-frame
 * game methods read attitude or acceleration from _RobotConnector2 when the first drone type is
 * CODRONE2, and from _RobotConnector otherwise.
 */
using UnityEngine;

public class MiniGameManager : MonoBehaviour
{
    public main _main;
    public CoDronSensorManager _CoDronSensorManager;

    public bool _bIsMiniGame;
    public GameObject _goMiniGame;
    public UISprite _sprMainGame;
    /// <summary>
    /// Current fade level, from 0 up to about 1; _bIsOn and _bIsOff mark a fade in progress in each
    /// direction.
    /// </summary>
    float _fAlpha;
    bool _bIsOn;
    bool _bIsOff;
    public GameObject _grpMiniGame;

    /// <summary>
    /// Selects which per-frame game method does work. Each Reset method returns early if its game
    /// is already selected, so reselecting a game keeps the score and positions.
    /// </summary>
    EMiniGame _eCurGame;
    public RobotConnector _RobotConnector;
    public RobotConnector2 _RobotConnector2;

    public Transform _trCam;

    public UILabel _lblPointBall;
    public int _nPoint;

    public Transform _trBall;

    public GameObject _goBar;
    public GameObject _goBall;

    public GameObject _goCube;
    public Transform _trCube;
    public GameObject _goWall;
    public Transform _trWall;
    public Transform _trShape;

    public GameObject _goCar;
    public Transform _trCar;
    public GameObject _goBG;
    public GameObject _goCarBall;
    public Transform _trWheelFL, _trWheelFR;
    public float _fCarRotate;

    public Transform _trTracePoint;
    public Transform _trCarBall;

    /// <summary>
    /// Everything starts hidden and the component disabled until MiniGame_OnOff is called.
    /// </summary>
    void Start()
    {
        _sprMainGame.alpha = 0f;
        _goMiniGame.SetActive(false);
        _grpMiniGame.SetActive(false);
        this.enabled = false;
        _goCube.SetActive(false);
        _goWall.SetActive(false);
        _goCar.SetActive(false);
        _goBG.SetActive(false);
        _goCarBall.SetActive(false);
    }

    void Update()
    {
        Update_OnOff();
        Update_GameBall();
        Update_GameWall();
        Update_GameCar();
    }

    /// <summary>
    /// At 2 units per second a fade takes about half a second. _bIsMiniGame only turns true once
    /// the fade-in completes. The fade-out disables this component and both mini game objects when
    /// alpha reaches zero.
    /// </summary>
    void Update_OnOff()
    {
        if (_bIsOn == true || _bIsOff == true)
        {
            if (_bIsOn == true)
            {
                if (_fAlpha < 1f)
                {
                    _fAlpha += Time.deltaTime * 2f;
                }

                if (_fAlpha >= 1f)
                {
                    _bIsOn = false;
                    _bIsMiniGame = true;

                    _RobotConnector.MiniGameOn();
                }
            }

            if (_bIsOff == true)
            {
                if (_fAlpha > 0f)
                {
                    _fAlpha -= Time.deltaTime * 2f;
                }

                if (_fAlpha <= 0f)
                {
                    _bIsOff = false;
                    _bIsMiniGame = false;
                    _goMiniGame.SetActive(false);
                    this.enabled = false;

                    _RobotConnector.MiniGameOff();
                    _grpMiniGame.SetActive(false);
                }
            }
            _sprMainGame.alpha = _fAlpha;
        }
    }

    void Update_GameBall()
    {
        if (_eCurGame != EMiniGame.BALL)
            return;

        if(_main._eCurDroneType[0] == EDroneType.CODRONE2)
        {
            // Roll is negated for both drone types, while yaw is negated only for CODRONE2.
            _trCam.localEulerAngles = new Vector3(_RobotConnector2.motion.anglePitch, -_RobotConnector2.motion.angleYaw, -_RobotConnector2.motion.angleRoll);
        }
        else
        {
            _trCam.localEulerAngles = new Vector3(_RobotConnector.AnglePitch, _RobotConnector.AngleYaw, -_RobotConnector.AngleRoll);
        }
    }

    void Update_GameWall()
    {
        if (_eCurGame != EMiniGame.WALL)
            return;

        if (_main._eCurDroneType[0] == EDroneType.CODRONE2)
        {
            _trCube.localEulerAngles = new Vector3(_RobotConnector2.motion.anglePitch, -_RobotConnector2.motion.angleYaw, -_RobotConnector2.motion.angleRoll);
        }
        else
        {
            _trCube.localEulerAngles = new Vector3(_RobotConnector.AnglePitch, _RobotConnector.AngleYaw, -_RobotConnector.AngleRoll);
        }

        // The wall approaches at 100 units per second from z = 200, so each pass lasts about two
        // seconds. It then jumps back and its shape gets a new random roll.
        if (_trWall.localPosition.z > 3f)
        {
            _trWall.localPosition = new Vector3(0f, -5f, _trWall.localPosition.z - Time.deltaTime*100f);
        }
        else
        {
            _trWall.localPosition = new Vector3(0f, -5f, 200f);
            _trShape.localEulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
        }
    }

    void Update_GameCar()
    {
        if (_eCurGame != EMiniGame.CAR)
            return;

        // Steering uses a different axis and gain per drone type: CODRONE2 accY turns the wheels
        // by half its value, the other connector's AccX by 0.03. The heading accumulates the same
        // reading over time.
        if (_main._eCurDroneType[0] == EDroneType.CODRONE2)
        {
            _trWheelFL.localEulerAngles = new Vector3(0f, _RobotConnector2.motion.accY * 0.5f, 90f);
            _trWheelFR.localEulerAngles = new Vector3(0f, _RobotConnector2.motion.accY * 0.5f, 90f);
            _fCarRotate += _RobotConnector2.motion.accY * Time.deltaTime * 1f;
        }
        else
        {
            _trWheelFL.localEulerAngles = new Vector3(0f, _RobotConnector.AccX * 0.03f, 90f);
            _trWheelFR.localEulerAngles = new Vector3(0f, _RobotConnector.AccX * 0.03f, 90f);
            _fCarRotate += (_RobotConnector.AccX*Time.deltaTime * 0.07f);
        }

        

        _trCar.localEulerAngles = new Vector3(0f, _fCarRotate, 0f);
        // Translate moves along the car's own facing. The position is then clamped to a 96-unit
        // square around the origin, with height fixed at -60.
        _trCar.Translate(0f, 0f, Time.deltaTime * 0.03f);
        if(_trCar.localPosition.x > 48f)
        {
            _trCar.localPosition = new Vector3(48f, -60f, _trCar.localPosition.z);
        }
        else if(_trCar.localPosition.x < -48f)
        {
            _trCar.localPosition = new Vector3(-48f, -60f, _trCar.localPosition.z);
        }
        if (_trCar.localPosition.z > 48f)
        {
            _trCar.localPosition = new Vector3(_trCar.localPosition.x, -60f, 48f);
        }
        else if (_trCar.localPosition.z < -48f)
        {
            _trCar.localPosition = new Vector3(_trCar.localPosition.x, -60f, -48f);
        }

        // Each frame the camera closes deltaTime*10 of its gap to the trace point, about a sixth
        // at 60 fps, and its yaw moves halfway to the car's yaw.
        _trCam.position = _trCam.position + (_trTracePoint.position - _trCam.position) * Time.deltaTime*10f;
        _trCam.eulerAngles = new Vector3(0f, Mathf.LerpAngle(_trCam.eulerAngles.y,_trCar.eulerAngles.y,0.5f), 0f);
    }

    
    /// <summary>
    /// Toggles the mini game: when it is active this starts a fade-out, otherwise it tries to start
    /// a fade-in.
    /// </summary>
    public void MiniGame_OnOff()
    {
        if (_bIsMiniGame == true)
        {
            this.enabled = true;
            _bIsOff = true;
        }
        else
        {
            // The detail axis view is switched off before the checks below, so it ends up off even
            // when the start is refused.
            _CoDronSensorManager._bIsDetailAxis = false;
            _CoDronSensorManager.OnOffDetailAxis();

            // The start is refused while modeFlight is 18, 19 or 20, or while any of the four
            // motors has forward not equal to reverse.
            if (_RobotConnector2.state.modeFlight == 18
             || _RobotConnector2.state.modeFlight == 19
             || _RobotConnector2.state.modeFlight == 20)
                return;

            if (_RobotConnector.Motor[0].forward != _RobotConnector.Motor[0].reverse ||
                _RobotConnector.Motor[1].forward != _RobotConnector.Motor[1].reverse ||
                _RobotConnector.Motor[2].forward != _RobotConnector.Motor[2].reverse ||
                _RobotConnector.Motor[3].forward != _RobotConnector.Motor[3].reverse)
                return;

            this.enabled = true;
            _goMiniGame.SetActive(true);
            _grpMiniGame.SetActive(true);
            _bIsOn = true;
        }
    }

    /// <summary>
    /// Unlike MiniGame_OnOff, this never starts the game; it only fades out an active one.
    /// </summary>
    public void MiniGame_Off()
    {
        if (_bIsMiniGame == false)
            return;

        this.enabled = true;
        _bIsOff = true;
    }

    /// <summary>
    /// Only p_GetPoint == 1 adds a point. Every call re-aims the ball with a random tilt of up to
    /// 10 degrees on x and 30 on y.
    /// </summary>
    public void Change_BallPos(int p_GetPoint)
    {
        if (p_GetPoint == 1)
        {
            _nPoint++;
            _lblPointBall.text = _nPoint.ToString();
        }

        _trBall.localEulerAngles = new Vector3(Random.Range(-10f, 10f), Random.Range(-30f, 30f), 0f);
    }

    public void ResetBallGame()
    {
        if (_eCurGame == EMiniGame.BALL)
            return;


        _eCurGame = EMiniGame.BALL;

        _goBar.SetActive(true);

        // Invoke finds the method by its name string, so _goBall becomes active 0.1 seconds after
        // the bar. Renaming BugFix requires updating this string.
        Invoke("BugFix", 0.1f);

        _goCube.SetActive(false);
        _goWall.SetActive(false);

        _goCar.SetActive(false);
        _goBG.SetActive(false);
        _goCarBall.SetActive(false);


        _nPoint = 0;
        _lblPointBall.text = _nPoint.ToString();

        _trCam.localPosition = Vector3.zero;
        _trCam.localEulerAngles = Vector3.zero;
    }

    void BugFix()
    {
        _goBall.SetActive(true);
    }


    public void GetPoint_Wall()
    {
        _nPoint++;
        _lblPointBall.text = _nPoint.ToString();
    }

    public void ResetWallGame()
    {
        if (_eCurGame == EMiniGame.WALL)
            return;

        _eCurGame = EMiniGame.WALL;

        _goBar.SetActive(false);
        _goBall.SetActive(false);

        _goCube.SetActive(true);
        _goWall.SetActive(true);
        // The wall starts at the far end of its path, matching the respawn point in
        // Update_GameWall.
        _trWall.localPosition = new Vector3(0f, -5f, 200f);

        _goCar.SetActive(false);
        _goBG.SetActive(false);
        _goCarBall.SetActive(false);

        _nPoint = 0;
        _lblPointBall.text = _nPoint.ToString();

        _trCam.localPosition = Vector3.zero;
        _trCam.localEulerAngles = Vector3.zero;
    }

    public void GetPoint_Car()
    {
        _nPoint++;
        _lblPointBall.text = _nPoint.ToString();
        // The new ball position lies inside the same ±48 square the car is clamped to, slightly
        // above the car's height.
        _trCarBall.localPosition = new Vector3(Random.Range(-48f, 48f), -58.5f, Random.Range(-48f, 48f));
    }

    public void ResetCarGame()
    {
        if (_eCurGame == EMiniGame.CAR)
            return;

        _eCurGame = EMiniGame.CAR;

        _goBar.SetActive(false);
        _goBall.SetActive(false);

        _goCube.SetActive(false);
        _goWall.SetActive(false);

        _goCar.SetActive(true);
        _goBG.SetActive(true);
        _goCarBall.SetActive(true);

        _trCar.localPosition = new Vector3(0f, -60f, 0f);
        _fCarRotate = 0f;
        _trCar.localEulerAngles = Vector3.zero;

        _nPoint = 0;
        _lblPointBall.text = _nPoint.ToString();

        // The camera is snapped to the trace point so the easing in Update_GameCar starts from
        // there, not from where the previous game left it.
        _trCam.position = _trTracePoint.position;
        _trCam.eulerAngles = _trTracePoint.eulerAngles;

        _trCarBall.localPosition = new Vector3(0f, -58.5f, 25f);
    }
}
