/*
 * Holds a set of DeviceValue records, each preset with its own damping and count, and drives a
 * mini-map image and three counter labels every frame. Update eases the first entry of
 * DroneManager's drone-image values toward UPDATE or BASE depending on _percentUpdate and
 * _modeUpdate. It then picks a mini-map sprite from the current MainMenuUI session and copies the
 * take-off, landing and accident counts into the Count labels. Clicking the mini-map toggles
 * isMapOpen and DroneManager's isMiniGameBallMapDisable flag; Update replaces the sprite in
 * sessions 2 to 4 only while the map is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO.Ports;

/// <summary>
/// Every counter is an unsigned 32-bit field and only damping is a float; value, check and
/// dataCount each sit beside an old copy. Within this file only value is read.
/// </summary>
public struct DeviceValue
{
    public UInt32 value;
    public UInt32 oldValue;
    public UInt32 offset;
    public UInt32 count;
    public Single damping;
    public UInt32 check;
    public UInt32 oldCheck;
    public UInt32 dataCount;
    public UInt32 oldDataCount;
}

public class DeviceValues : MonoBehaviour
{
    public Image miniMap;
    [SerializeField]
    public Sprite[] miniMaps;

    #region _coord

    /// <summary>
    /// Fields left out of an initializer stay zero. Because DeviceValue is a struct, each field
    /// here is its own copy rather than a shared reference.
    /// </summary>
    public DeviceValue _r_Pos = new DeviceValue() { damping = 5.00f, count = 25, offset = 0 };
   
    #endregion

    #region _ach

    public DeviceValue _PosX = new DeviceValue() { damping = 3.00f, count = 25, offset = 0 };
    public DeviceValue _PosY = new DeviceValue() { damping = 3.00f, count = 25, offset = 0 };
    public DeviceValue _PosZ = new DeviceValue() { damping = 3.00f, count = 25, offset = 0 };
    public DeviceValue _AngleZ = new DeviceValue() { damping = 5.00f, count = 25, offset = 0 };

    public DeviceValue _gAccX = new DeviceValue() { damping = 5.00f };
    public DeviceValue _gAccY = new DeviceValue() { damping = 5.00f };
    public DeviceValue _gAccZ = new DeviceValue() { damping = 5.00f };
    public DeviceValue _gGyroX = new DeviceValue() { damping = 5.00f };
    public DeviceValue _gGyroY = new DeviceValue() { damping = 5.00f };
    public DeviceValue _gGyroZ = new DeviceValue() { damping = 5.00f };
    public DeviceValue _Pressure = new DeviceValue() { damping = 5.00f };
    public DeviceValue _Temperature = new DeviceValue() { damping = 5.00f };
    public DeviceValue _motorA = new DeviceValue() { damping = 5.00f };
    public DeviceValue _motorB = new DeviceValue() { damping = 5.00f };
    public DeviceValue _motorC = new DeviceValue() { damping = 5.00f };
    public DeviceValue _motorD = new DeviceValue() { damping = 5.00f };
    public DeviceValue _Button = new DeviceValue();
    public DeviceValue _Battery = new DeviceValue();

    public DeviceValue _Barometer = new DeviceValue() { damping = 5.00f, count = 10, offset = 0 };
    public DeviceValue _OpticalFlowX = new DeviceValue() { damping = 10.00f, count = 10, offset = 0 };
    public DeviceValue _OpticalFlowY = new DeviceValue() { damping = 10.00f, count = 10, offset = 0 };

    #endregion

    #region _deviceState

    public DeviceValue _modeVehicle = new DeviceValue();
    public DeviceValue _modeFlight = new DeviceValue();
    public DeviceValue _modeMovement = new DeviceValue();
    public DeviceValue _controlFlight = new DeviceValue();

    public DeviceValue _modeUpdate = new DeviceValue();
    public DeviceValue _percentUpdate = new DeviceValue();
    public DeviceValue _updateVersion = new DeviceValue();
	public DeviceValue _updateSize = new DeviceValue();

    public DeviceValue _countTakeOff = new DeviceValue();
    public DeviceValue _countLanding = new DeviceValue();
    public DeviceValue _countAccident = new DeviceValue();
    public DeviceValue _countSystemTime = new DeviceValue();
    public DeviceValue _countFlightTime = new DeviceValue();

    public DeviceValue _controlAttitudeRoll = new DeviceValue { value = 0 };
    public DeviceValue _controlAttitudePitch = new DeviceValue { value = 0 };
    public DeviceValue _controlAttitudeYaw = new DeviceValue { value = 0 };
    public DeviceValue _controlAttitudeThrottle = new DeviceValue() { value = 0 };

    public DeviceValue _controlPositionX = new DeviceValue { value = 0 };
    public DeviceValue _controlPositionY = new DeviceValue { value = 0 };
    public DeviceValue _controlPositionZ = new DeviceValue { value = 0 };
    public DeviceValue _controlPositionVelocity = new DeviceValue { value = 0 };
    public DeviceValue _controlPositionHeading = new DeviceValue { value = 0 };
    public DeviceValue _controlPositionRotationalVelocity = new DeviceValue { value = 0 };

    #endregion

    #region _linkState

    public DeviceValue _modeLink = new DeviceValue();

    #endregion

    private void Start()
    {
        // Assigning with = replaces any click handler already set on the mini-map's NGUI listener
        // rather than adding another.
        UIEventListener.Get(miniMap.gameObject).onClick = onMapChangeClickFunc;
    }

    Sprite sprite;
    private void Update()
    {
        // Mathf.Lerp with 0.125 moves the value one eighth of the remaining gap per frame, and the
        // uint cast drops the fraction. For example, moving from 0 toward 16 gives 2 on the first
        // frame.
        if (_percentUpdate.value > 0 && _modeUpdate.value == 3)
            DroneManager.Instance.ValueDroneImage[0].value = (uint)Mathf.Lerp(DroneManager.Instance.ValueDroneImage[0].value, (uint)DeviceData.EDroneImage.UPDATE, 0.125f);
        else
            DroneManager.Instance.ValueDroneImage[0].value = (uint)Mathf.Lerp(DroneManager.Instance.ValueDroneImage[0].value, (uint)DeviceData.EDroneImage.BASE, 0.125f);
        // FindObjectOfType searches the scene on every frame, and the sprites for sessions 0, 2, 3
        // and 4 are loaded through Resources.Load every frame as well. Session 1 leaves the
        // current sprite untouched.
        switch (FindObjectOfType<MainMenuUI>().session)
        {
            case 0:
                // While updateWait is true the session 0 sprite is not reapplied, so whatever
                // sprite the click handler set stays in place.
                if (updateWait == false)
                {
                    sprite = Resources.Load<Sprite>("Textures_Renewal/UI_ABOUTPETRONE/TEXTURE_UI_ABOUTPETRONE_0");
                    miniMap.overrideSprite = sprite;
                }
                break;
            case 1:
                break;
            case 2:
                sprite = Resources.Load<Sprite>("Textures_Renewal/UI_ABOUTPETRONE/TEXTURE_UI_ABOUTPETRONE_2");
                if (isMapOpen == false)
                    miniMap.overrideSprite = sprite;
                break;
            case 3:
                sprite = Resources.Load<Sprite>("Textures_Renewal/UI_ABOUTPETRONE/TEXTURE_UI_ABOUTPETRONE_1");
                if (isMapOpen == false)
                    miniMap.overrideSprite = sprite;
                break;
            case 4:
                sprite = Resources.Load<Sprite>("Textures_Renewal/UI_ABOUTPETRONE/TEXTURE_UI_ABOUTPETRONE_5");
                if (isMapOpen == false)
                    miniMap.overrideSprite = sprite;
                break;
        }
        // Count must hold three Text labels assigned in the Inspector, in take-off, landing,
        // accident order.
        Count[0].text = DroneManager.Instance.ValueDroneUI[(int)DeviceData.EDroneUI.COUNT_TAKE_OFF].value.ToString();
        Count[1].text = DroneManager.Instance.ValueDroneUI[(int)DeviceData.EDroneUI.COUNT_LANDING].value.ToString();
        Count[2].text = DroneManager.Instance.ValueDroneUI[(int)DeviceData.EDroneUI.COUNT_ACCIDENT].value.ToString();
    }

    /// <summary>
    /// When true, this blocks the session 0 sprite refresh in Update and keeps a click from setting
    /// isMapOpen.
    /// </summary>
    public bool updateWait;
    bool isMapOpen;
    [SerializeField] private Text[] Count = new Text[3];
    private void onMapChangeClickFunc (GameObject go)
    {
        // Session 0 forces the closed state, so every click there takes the ON branch. Session 1
        // forces the open state, so every click there takes the OFF branch. In sessions 2 to 4 the
        // stored flag toggles on each click.
        switch (FindObjectOfType<MainMenuUI>().session)
        {
            case 0:
                isMapOpen = false;
                break;
            case 1:
                isMapOpen = true;
                break;
        }

        if (isMapOpen == true)
        { // OFF
            isMapOpen = false;
            DroneManager.Instance.isMiniGameBallMapDisable = false;
        }
        else
        { // ON
            // With updateWait true the map flag stays false, yet the DroneManager flag is still
            // set and the sprite is still swapped. In sessions 2 to 4, Update then restores the
            // session sprite on the next frame.
            if(updateWait == false)
                isMapOpen = true;

            DroneManager.Instance.isMiniGameBallMapDisable = true;
            // The miniMaps indices do not follow session order: session 2 uses index 2, session 3
            // uses index 1 and session 4 uses index 3. The array therefore needs at least four
            // entries.
            switch (FindObjectOfType<MainMenuUI>().session)
            {
                case 1:
                    miniMap.overrideSprite = miniMaps[0];
                    break;
                case 2:
                    miniMap.overrideSprite = miniMaps[2];
                    break;
                case 3:
                    miniMap.overrideSprite = miniMaps[1];
                    break;
                case 4:
                    miniMap.overrideSprite = miniMaps[3];
                    break;
            }
        }
    }
}
