/*
 * Animates mini-map indicator bars and a wall image in response to ball and wall events read from
 * DroneManager each frame. A ball event sets rollBarNum and pitchBarNum and starts a coroutine
 * that fades the selected RollBar and PitchBar images. Four direction flags keep opposite
 * directions from starting together and decide whether a trailing fade-out runs. A wall event that
 * changes wallNum fades this object's Image out and back in. The bar loops read barOriginalColor
 * and barMaxAlpha, which updateBarAlpha fills. The stage helpers move a stage object with
 * Mathf.SmoothDamp.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MiniMapEvent : MonoBehaviour {

    ///////////////////////////////////////////////////////
    // Ball Event ////////////////////////////////////////
    //////////////////////////////////////////////////////
    public GameObject stage;

    public GameObject wall;

    //////////////////////////////////////////////////////
    void Start () {
        updateBarAlpha();
        resetMaps();
	}

    /// <summary>
    /// Roll and pitch each have an up flag and a down flag, and an event toward one side starts
    /// only when the opposite side's flag is clear. The flags are cleared only by L_NONE with the
    /// stage centred on that axis, or by stageMove with both targets zero.
    /// </summary>
    bool isBrollUping = false;
    bool isBrollDowning = false;
    bool isBpitchUping = false;
    bool isBpitchDowning = false;
    void Update() {
        // Ball Event Start ////////////////////////////////////////////////////////////////////////////////
        if (DroneManager.Instance != null)
        {
            // Events are polled every frame, so an event that stays active starts a new coroutine
            // each frame. For example, L_LEFT held for 30 frames starts 30 overlapping usingBarUp
            // runs that all write the same bar.
            switch (DroneManager.Instance.GetEventBallMiniGame())
            {
                // Roll indices 2 and 18 sit near the two ends of the 19-entry RollBar, and pitch
                // indices 8 and 2 lie on either side of 5 in the 11-entry PitchBar. Indices 10 and
                // 5 are the centre values set by usingBarZero.
                case DeviceData.L_LEFT:
                    if (!isBrollDowning)
                    {                        
                        isBrollUping = true;
                        rollBarNum = 2;
                        StartCoroutine(usingBarUp());
                    }
                    break;
                case DeviceData.L_LEFT_UP:
                    if (!isBrollDowning)
                    {
                        isBrollUping = true;
                        rollBarNum = 2;                        
                        pitchBarNum = 8;
                        StartCoroutine(usingBarUp());
                    }
                    break;
                case DeviceData.L_LEFT_DOWN:
                    if (!isBrollDowning)
                    {
                        isBrollUping = true;
                        rollBarNum = 2;                        
                        pitchBarNum = 2;
                        StartCoroutine(usingBarUp());
                    }
                    break;
                case DeviceData.L_RIGHT:
                    if (!isBrollUping)
                    {
                        isBrollDowning = true;
                        rollBarNum = 18;
                        StartCoroutine(usingBarDown());
                    }
                    break;
                case DeviceData.L_RIGHT_UP:
                    if (!isBrollUping)
                    {
                        isBrollDowning = true;
                        rollBarNum = 18;                        
                        pitchBarNum = 8;
                        StartCoroutine(usingBarDown());
                    }
                    break;
                case DeviceData.L_RIGHT_DOWN:
                    if (!isBrollUping)
                    {
                        isBrollDowning = true;
                        rollBarNum = 18;                        
                        pitchBarNum = 2;
                        StartCoroutine(usingBarDown());
                    }
                    break;
                case DeviceData.L_FRONT:
                    if (!isBpitchDowning)
                    {
                        isBpitchUping = true;
                        pitchBarNum = 8;
                        StartCoroutine(usingBarUp());
                    }
                    break;
                case DeviceData.L_BACK:
                    if (!isBpitchUping)
                    {
                        isBpitchDowning = true;
                        pitchBarNum = 2;
                        StartCoroutine(usingBarDown());
                    }
                    break;
                // Both flags of an axis are set from one test. With the stage at x = 3,
                // isBrollUping and isBrollDowning are both true, so neither L_LEFT nor L_RIGHT can
                // start; only x = 0 clears them.
                case DeviceData.L_NONE:
                    isBrollUping = stage.transform.position.x != 0;
                    isBrollDowning = stage.transform.position.x != 0;

                    isBpitchUping = stage.transform.position.z != 0;
                    isBpitchDowning = stage.transform.position.z != 0;
                    break;
            }
            // Checking wallNum first means an event held over many frames starts the fade only
            // once; R_R_ON is stored as 4.
            switch (DroneManager.Instance.GetEventWallMiniGame())
            {
                case DeviceData.R_1_ON:
                    if (wallNum != 1)
                    {
                        wallNum = 1;
                        StartCoroutine(usingWallChange());
                    }
                    break;
                case DeviceData.R_2_ON:
                    if (wallNum != 2)
                    {
                        wallNum = 2;
                        StartCoroutine(usingWallChange());
                    }
                    break;
                case DeviceData.R_3_ON:
                    if (wallNum != 3)
                    {
                        wallNum = 3;
                        StartCoroutine(usingWallChange());
                    }
                    break;
                case DeviceData.R_R_ON:
                    if (wallNum != 4)
                    {
                        wallNum = 4;
                        StartCoroutine(usingWallChange());
                    }
                    break;
            }
        }
        


        updateBarAlpha();
        // Ball Event End ////////////////////////////////////////////////////////////////////////////////
    }

    /// <summary>
    /// x is clamped to plus or minus 100 and z to plus or minus 30. The SmoothDamp time is lerped
    /// between 5 and 10 seconds from the target's share of that limit.
    /// </summary>
    float coordZero = 0;
    float maxCoord = 100;
    float maxCoord2 = 30;
    int minDamping = 5;
    int maxDamping = 10;

    /// <summary>
    /// Exactly one of the four branches runs, chosen by which targets are zero. A larger target
    /// moves more slowly: posX = 50 gives 50 / 100 = 0.5 and a smooth time of Mathf.Lerp(5, 10,
    /// 0.5) = 7.5 seconds. _velocityRoll and _velocityPitch carry SmoothDamp's state between calls.
    /// </summary>
    void stageMove(float posX, float posZ)
    {       
        if (posZ == 0 && posX != 0)
        {
            float _maxRoll = maxCoord;
            float _accRoll = Mathf.Abs(posX) / maxCoord;
            float _maxDampingRoll = Mathf.Lerp(minDamping, maxDamping, _accRoll);
            float _moveXRoll = Mathf.SmoothDamp(stage.transform.position.x, posX, ref _velocityRoll, _maxDampingRoll);
            // The roll-only branch writes z as Clamp(0) = 0, so any pitch offset snaps back at
            // once instead of easing.
            stage.transform.position = new Vector3(Mathf.Clamp(_moveXRoll, -_maxRoll, _maxRoll), stage.transform.position.y, Mathf.Clamp(posZ, -maxCoord2, maxCoord2));
            isBrollUping = true;
            isBrollDowning = true;
        }

        if (posX == 0 && posZ != 0)
        {
            float _maxPitch = maxCoord2;
            float _accPitch = Mathf.Abs(posZ) / maxCoord2;
            float _maxDampingPitch = Mathf.Lerp(minDamping, maxDamping, _accPitch);
            float _moveZPitch = Mathf.SmoothDamp(stage.transform.position.z, posZ, ref _velocityPitch, _maxDampingPitch);
            stage.transform.position = new Vector3(Mathf.Clamp(posX, -maxCoord, maxCoord), stage.transform.position.y, Mathf.Clamp(_moveZPitch, -_maxPitch, _maxPitch));
            isBpitchUping = true;
            isBpitchDowning = true;
        }

        if (posZ != 0 && posX != 0)
        {
            float _accPitch = Mathf.Abs(posZ) / maxCoord2;
            float _accRoll = Mathf.Abs(posX) / maxCoord;
            float _maxDampingPitch = Mathf.Lerp(minDamping, maxDamping, _accPitch);
            float _maxDampingRoll = Mathf.Lerp(minDamping, maxDamping, _accRoll);
            float _moveXRoll = Mathf.SmoothDamp(stage.transform.position.x, posX, ref _velocityRoll, _maxDampingRoll);
            float _moveZPitch = Mathf.SmoothDamp(stage.transform.position.z, posZ, ref _velocityPitch, _maxDampingPitch);
            stage.transform.position = new Vector3(Mathf.Clamp(_moveXRoll, -maxCoord, maxCoord), stage.transform.position.y, Mathf.Clamp(_moveZPitch, -maxCoord2, maxCoord2));
            isBrollUping = true;
            isBrollDowning = true;
            isBpitchUping = true;
            isBpitchDowning = true;
        }        

        // With both targets zero, the stage jumps to x = z = 0 with no smoothing and all four
        // flags are cleared, letting any direction event start on the next frame.
        if (posX == 0 && posZ == 0)
        {
            stage.transform.position = new Vector3(posX, stage.transform.position.y, posZ);
            isBrollUping = false;
            isBrollDowning = false;
            isBpitchUping = false;
            isBpitchDowning = false;
        }
    }
    /// <summary>
    /// stageUp, stageDown and stageZero ease y toward 25, 10 and 0 with a 7-second smooth time and
    /// clamp it to the range -10 to 25. They share _velocityY and distance, so switching target
    /// keeps the current vertical speed.
    /// </summary>
    void stageUp()
    {
        distance = Mathf.SmoothDamp(stage.transform.position.y, 25, ref _velocityY, 7f);
        stage.transform.position = new Vector3(stage.transform.position.x, Mathf.Clamp(distance, -10, 25), stage.transform.position.z);
    }

    void stageDown()
    {
        distance = Mathf.SmoothDamp(stage.transform.position.y, 10, ref _velocityY, 7f);
        stage.transform.position = new Vector3(stage.transform.position.x, Mathf.Clamp(distance, -10, 25), stage.transform.position.z);
    }

    void stageZero()
    {
        distance = Mathf.SmoothDamp(stage.transform.position.y, 0, ref _velocityY, 7f);
        stage.transform.position = new Vector3(stage.transform.position.x, Mathf.Clamp(distance, -10, 25), stage.transform.position.z);
    }

    void stageStop()
    {
        stage.transform.position = stage.transform.position;
    }

    public int damping = 5;

    private Vector3 _velocity;
    private float _velocityRoll;
    private float _velocityPitch;
    private float _velocityY;
    private float distance;




    //////////////////////////////////////////////////////////
    // Wall Event Start ///////////////////////////////////////

    public int wallNum = 0;
    public int maxNum = 4;

    public GameObject[] Diagram = new GameObject[4];
    public int spawnNum;

    private Color diagramColor;
    private float diagramAlpha;
    private float diagramColorR;
    private float diagramColorG;
    private float diagramColorB;

    /// <summary>
    /// Hides all four Diagram objects and captures this Image's RGB, which usingWallChange reuses
    /// so that only alpha changes during a wall fade.
    /// </summary>
    private void resetMaps()
    {
        wallNum = 0;

        for(int i=0; i < 4; i++)
        {
            Diagram[i].SetActive(false);
        }

        diagramColor = this.GetComponent<Image>().color;
        diagramAlpha = 1f;
        diagramColorR = diagramColor.r;
        diagramColorG = diagramColor.g;
        diagramColorB = diagramColor.b;
    }

    // Wall Event End /////////////////////////////////////////

    // Using Bar Event Start /////////////////////////////////////
    public int rollBarNum = 10;
    public int pitchBarNum = 5;
    private bool isBarZero = true;

    public Color barAlph;

    public Image[] RollBar = new Image[19];
    public Image[] PitchBar = new Image[11];
    private Color barOriginalColor;
    private Color rollBarAlphaColor;
    private Color pitchBarAlphaColor;
    [SerializeField] private float barAlpha;
    [SerializeField] private float barAlpha2;
    [SerializeField] private float barMaxAlpha;
    private float barMinAlpha;

    /// <summary>
    /// Runs every frame. MINM defaults to 1000 and is clamped to barMaxAlpha, so an unset
    /// preference gives alpha 1; the image's own alpha is clamped the same way.
    /// </summary>
    private void updateBarAlpha()
    {
        barOriginalColor = this.GetComponent<Image>().color;
        barAlpha = PlayerPrefs.GetFloat("MINM", 1000);
        barAlpha2 = this.GetComponent<Image>().color.a;
        barMaxAlpha = 1f;
        barMinAlpha = 1f;
        if (barAlpha2 > barMaxAlpha)
        {
            barAlpha2 = barMaxAlpha;
        }
        if (barAlpha > barMaxAlpha)
        {
            barAlpha = barMaxAlpha;
        }
        rollBarAlphaColor = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, barAlpha2);
        pitchBarAlphaColor = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, barAlpha);
    }
    
    private void usingBarZero()
    {
        if (isBarZero == true)
        {
            rollBarNum = 10;
            pitchBarNum = 5;
        }
    }    

    /// <summary>
    /// Fades both selected bars in, in steps of 25/255 ≈ 0.098: alpha goes 0, 0.098 ... 0.980 over
    /// 11 frames, stopping just below barMaxAlpha. The indices are fields read on each frame, so an
    /// event that changes them mid-fade redirects later frames to other bars.
    /// </summary>
    IEnumerator usingBarUp()
    {
        for(float i = 0; i < barMaxAlpha; i += 25f / 255f)
        {
            PitchBar[pitchBarNum].GetComponent<Image>().color = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, i);
            RollBar[rollBarNum].GetComponent<Image>().color = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, i);
            yield return null;
        }

        // The flags are tested once, after the fade-in. If a flag was cleared meanwhile, its bar
        // fades from 1 down to about 0.02 over 11 frames; otherwise the bar stays lit.
        if (isBrollUping == false)
        {
            for (float i = barMaxAlpha; i > 0; i -= 25f / 255f)
            {

                RollBar[rollBarNum].GetComponent<Image>().color = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, i);
                yield return null;
            }
        }

        if (isBpitchUping == false)
        {
            for (float i = barMaxAlpha; i > 0; i -= 25f / 255f)
            {

                PitchBar[pitchBarNum].GetComponent<Image>().color = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, i);
                yield return null;
            }
        }
        
    }
    
    /// <summary>
    /// Unlike usingBarUp, the first loop fades both bars out from barMaxAlpha to about 0.02, so
    /// right and back events dim bars instead of lighting them. The follow-up loops repeat the
    /// fade-out for any axis whose flag was cleared meanwhile.
    /// </summary>
    IEnumerator usingBarDown()
    {
        for (float i = barMaxAlpha; i > 0; i -= 25f / 255f)
        {
            RollBar[rollBarNum].GetComponent<Image>().color = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, i);
            PitchBar[pitchBarNum].GetComponent<Image>().color = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, i);
            yield return null;
        }

        if (isBrollDowning == false)
        {
            for (float i = barMaxAlpha; i > 0; i -= 25f / 255f)
            {

                RollBar[rollBarNum].GetComponent<Image>().color = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, i);
                yield return null;
            }
        }
        
        if (isBpitchDowning == false)
        {
            for (float i = barMaxAlpha; i > 0; i -= 25f / 255f)
            {

                PitchBar[pitchBarNum].GetComponent<Image>().color = new Color(barOriginalColor.r, barOriginalColor.g, barOriginalColor.b, i);
                yield return null;
            }
        }
    }
    // Using Bar Event End /////////////////////////////////////
    // Wall Event Start //////////////////////////////////
    IEnumerator usingWallChange()
    {
        for (float i = 1; i > 0; i -= 25f / 255f)
        {
            diagramAlpha = i;
            this.GetComponent<Image>().color = new Color(diagramColorR, diagramColorG, diagramColorB, diagramAlpha);
            yield return null;
        }
        for (float i = 0; i < 1; i += 25f / 255f)
        {
            diagramAlpha = i;
            this.GetComponent<Image>().color = new Color(diagramColorR, diagramColorG, diagramColorB, diagramAlpha);
            yield return null;
        }
    }
    // Wall Event End ////////////////////////////////////
}
