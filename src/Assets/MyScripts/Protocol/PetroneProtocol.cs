/// <summary>
/// Declares the message formats of a link protocol for a vehicle that can fly or drive, as plain
/// data with no methods or constructors. The DataType enum gives each kind of message a numeric
/// code. The structs lay out, field by field, what each message carries, from sensor readings such
/// as Attitude, Battery and Pressure to commands, LED settings and link events. Larger messages
/// reuse small base structs: CommandBase, LedModeBase, LedEventBase and ColorBase recur inside
/// them, and the numbered variants repeat a base two or three times. The other enums give named
/// numeric codes for modes, events and options.
/// </summary>
internal struct Ack
{
    private uint systemTime;
    private byte dataType;
}

public struct Address
{
    /// <summary>
    /// An array reference: the struct does not fix its length, and in a default Address it is null.
    /// </summary>
    private byte[] address;
}

public struct Attitude
{
    private ushort roll;
    private ushort pitch;
    private ushort yaw;
}

public struct Battery
{
    private ushort v30;
    private ushort v33;
    private ushort gradient;
    private ushort yIntercept;
    private byte flagBatteryCalibration;
    private int batteryRaw;
    /// <summary>
    /// A C# char is a 16-bit UTF-16 unit, so this and the other char fields in this file take two
    /// bytes in memory, unlike the byte fields.
    /// </summary>
    private char batteryPercent;
    private ushort voltage;
}

public struct Button
{
    private byte button;
}

public struct ColorBase
{
    private byte r;
    private byte g;
    private byte b;
}

internal struct Command
{
    private CommandBase command;
}

/// <summary>
/// Carries two CommandBase entries in one message, and Command3 below carries three; the DataType
/// codes of the same names are Command = 17, Command2 = 18 and Command3 = 19.
/// </summary>
internal struct Command2
{
    private CommandBase command1;
    private CommandBase command2;
}

internal struct Command3
{
    private CommandBase command1;
    private CommandBase command2;
    private CommandBase command3;
}

/// <summary>
/// The two-byte unit embedded by Command, Command2, Command3, LedModeCommand, LedModeCommandIr and
/// LedEventCommandIr.
/// </summary>
internal struct CommandBase
{
    private byte commandType;
    private byte option;
}

/// <summary>
/// Codes are grouped by high hex digit: 0x10 mode, 0x20–0x24 (32–36) coordinate, trim, events and
/// stop, 0x50–0x51 heading and bias resets, 0x80–0x82 pairing and termination, 0x90 request, and
/// 0xE0–0xE7 (224–231) link control.
/// </summary>
internal enum CommandType
{
    None = 0,
    ModePetrone = 16,
    Coordinate = 32,
    Trim = 33,
    FlightEvent = 34,
    DriveEvent = 35,
    Stop = 36,
    ResetHeading = 80,
    ClearGyroBiasAndTrim = 81,
    PairingActivate = 128,
    PairingDeactivate = 129,
    TerminateConnection = 130,
    Request = 144,
    LinkModeBroadcast = 224,
    LinkSystemReset = 225,
    LinkDiscoverStart = 226,
    LinkDiscoverStop = 227,
    LinkConnect = 228,
    LinkDisconnect = 229,
    LinkRssiPollingStart = 230,
    LinkRssiPollingStop = 231,
    /// <summary>
    /// In every enum here, EndOfType is one past the last real value, 231 + 1 here. It bounds the
    /// range but does not prove a value valid: 100 &lt; 232, yet 100 names no command.
    /// </summary>
    EndOfType = 232,
}

public struct Control
{
    private char roll;
    private char pitch;
    private char yaw;
    private char throttle;
}

public enum Coordinate
{
    None = 0,
    Absolute = 1,
    Relative = 2,
    EndOfType = 3,
}

/// <summary>
/// Codes are grouped by high hex digit: 0x01–0x05 housekeeping, 0x10–0x13 control and commands,
/// 0x20–0x2D LED, 0x30–0x36 address, state, attitude and trim, 0x40 IR, 0x50–0x56 sensors, 0xD0
/// string message, and 0xE0–0xE5 link.
/// </summary>
internal enum DataType
{
    None = 0,
    Ping = 1,
    Ack = 2,
    Error = 3,
    Request = 4,
    Passcode = 5,
    Control = 16,
    Command = 17,
    Command2 = 18,
    Command3 = 19,
    LedMode = 32,
    LedMode2 = 33,
    LedModeCommand = 34,
    LedModeCommandIr = 35,
    LedModeColor = 36,
    LedModeColor2 = 37,
    LedEvent = 38,
    LedEvent2 = 39,
    LedEventCommand = 40,
    LedEventCommandIr = 41,
    LedEventColor = 42,
    LedEventColor2 = 43,
    LedModeDefaultColor = 44,
    LedModeDefaultColor2 = 45,
    Address = 48,
    State = 49,
    Attitude = 50,
    GyroBias = 51,
    TrimAll = 52,
    TrimFlight = 53,
    TrimDrive = 54,
    IrMessage = 64,
    ImuRawAndAngle = 80,
    Pressure = 81,
    ImageFlow = 82,
    Button = 83,
    Batery = 84,
    Motor = 85,
    Temperature = 86,
    StringMessage = 208,
    LinkState = 224,
    LinkEvent = 225,
    LinkEventAddress = 226,
    LinkRssi = 227,
    LinkDiscoveredDevice = 228,
    LinkPasscode = 229,
    EndOfType = 230,
}

/// <summary>
/// Unlike the other code enums in this file, it runs from 0 to 33 with no gaps.
/// </summary>
internal enum EventLink
{
    None = 0,
    SystemReset = 1,
    Initialized = 2,
    Scanning = 3,
    ScanStop = 4,
    FoundDroneService = 5,
    Connecting = 6,
    Connected = 7,
    ConnectionFaild = 8,
    ConnectionFaildNoDevices = 9,
    ConnectionFaildNotReady = 10,
    PairingStart = 11,
    PairingSuccess = 12,
    PairingFaild = 13,
    BondingSuccess = 14,
    LookupAttribute = 15,
    RssiPollingStart = 16,
    RssiPollingStop = 17,
    DiscoverService = 18,
    DiscoverCharacteristic = 19,
    DiscoverCharacteristicDroneData = 20,
    DiscoverCharacteristicDroneConfig = 21,
    DiscoverCharacteristicUnknown = 22,
    DiscoverCCCD = 23,
    ReadyToControl = 24,
    Disconnecting = 25,
    Disconnected = 26,
    GapLinkParamUpdate = 27,
    RspReadError = 28,
    RspReadSuccess = 29,
    RspWriteError = 30,
    RspWriteSuccess = 31,
    SetNotify = 32,
    Write = 33,
    EndOfType = 34,
}

public enum FlightEvent
{
    None = 0,
    TakeOff = 1,
    FlipFront = 2,
    FlipRear = 3,
    FlipLeft = 4,
    FlipRight = 5,
    Stop = 6,
    Landing = 7,
    Reverse = 8,
    Shot = 9,
    UnderAttack = 10,
    Square = 11,
    CircleLeft = 12,
    CircleRight = 13,
    Rotate180 = 14,
    EndOfType = 15,
}

public struct GyroBias
{
    private ushort roll;
    private ushort pitch;
    private ushort yaw;
}

public struct ImageFlow
{
    private int fVelocitySumX;
    private int fVelocitySumY;
}

public struct ImuRawAndAngle
{
    private ushort accX;
    private ushort accY;
    private ushort accZ;
    private ushort gyroRoll;
    private ushort gyroPitch;
    private ushort gyroYaw;
    private ushort angleRoll;
    private ushort anglePitch;
    private ushort angleYaw;
}

internal struct LedEvent
{
    private LedEventBase ledEvent;
}

internal struct LedEvent2
{
    private LedEventBase ledEvent1;
    private LedEventBase ledEvent2;
}

/// <summary>
/// LedModeBase's three bytes plus a trailing repeat byte. LedEvent and LedEvent2 wrap one or two of
/// these, and LedEventCommandIr pairs one with a CommandBase and a uint.
/// </summary>
internal struct LedEventBase
{
    private byte Event;
    private byte color;
    private byte interval;
    private byte repeat;
}

public struct LedEventColor
{
    private LedEventColorBase ledEventColor;
}

public struct LedEventColor2
{
    private LedEventColorBase ledEventColor1;
    private LedEventColorBase ledEventColor2;
}

/// <summary>
/// Replaces the single color byte of LedEventBase with a full ColorBase of r, g and b bytes.
/// </summary>
public struct LedEventColorBase
{
    private byte Event;
    private ColorBase color;
    private byte interval;
    private byte repeat;
}

public struct LedEventCommandIr
{
    private LedEventBase ledEvent;
    private CommandBase command;
    private uint irData;
}

internal struct LedMode
{
    private LedModeBase ledMode;
}

internal struct LedMode2
{
    private LedModeBase ledMode1;
    private LedModeBase ledMode2;
}

public struct LedModeBase
{
    private byte mode;
    private byte color;
    private byte interval;
}

internal struct LedModeColor
{
    private LedModeColorBase ledModeColor;
}

internal struct LedModeColor2
{
    private LedModeColorBase ledModeColor1;
    private LedModeColorBase ledModeColor2;
}

/// <summary>
/// Like LedModeBase, but color is a ColorBase instead of one byte. LedModeColor, LedModeColor2,
/// LedModeDefaultColor and LedModeDefaultColor2 are all built from it.
/// </summary>
public struct LedModeColorBase
{
    private byte mode;
    private ColorBase color;
    private byte interval;
}

internal struct LedModeCommand
{
    private LedModeBase ledMode;
    private CommandBase command;
}

internal struct LedModeCommandIr
{
    private LedModeBase ledMode;
    private CommandBase command;
    private uint irData;
}

public struct LedModeDefaultColor
{
    private LedModeColorBase ledModeColor;
}

public struct LedModeDefaultColor2
{
    private LedModeColorBase ledModeColor1;
    private LedModeColorBase ledModeColor2;
}

/// <summary>
/// address and name are arrays whose lengths the struct does not fix, and both are null in a
/// default instance.
/// </summary>
public struct LinkDiscoveredDevice
{
    private byte index;
    private byte[] address;
    private byte[] name;
    private char rssi;
}

internal struct LinkEvent
{
    private byte eventLink;
    private byte eventResult;
}

internal struct LinkEventAddress
{
    private byte eventLink;
    private byte eventResult;
    private byte[] address;
}

internal struct LinkPasscode
{
    private uint passcode;
}

internal struct LinkRssi
{
    private char rssi;
}

internal struct LinkState
{
    private byte modeLink;
    private byte modeLinkBroadcast;
}

public enum ModeDrive
{
    None = 0,
    Ready = 1,
    Start = 2,
    Drive = 3,
    Stop = 4,
    Accident = 5,
    Error = 6,
    EndOfType = 7,
}

public enum ModeFlight
{
    None = 0,
    Ready = 1,
    TakeOff = 2,
    Flight = 3,
    Flip = 4,
    Stop = 5,
    Landing = 6,
    Reverse = 7,
    Accident = 8,
    Error = 9,
    EndOfType = 10,
}

/// <summary>
/// Eye modes sit at 16–21 (0x10–0x15) and arm modes at 64–71 (0x40–0x47), so the high hex digit
/// picks the light group, and EyeNone and ArmNone stay distinct from None = 0.
/// </summary>
public enum ModeLight
{
    None = 0,
    EyeNone = 16,
    EyeHold = 17,
    EyeMix = 18,
    EyeFlicker = 19,
    EyeFlickerDouble = 20,
    EyeDimming = 21,
    ArmNone = 64,
    ArmHold = 65,
    ArmMix = 66,
    ArmFlicker = 67,
    ArmFlickerDouble = 68,
    ArmDimming = 69,
    ArmFlow = 70,
    ArmFlowReverse = 71,
    EndOfType = 72,
}

internal enum ModeLink
{
    None = 0,
    Boot = 1,
    Ready = 2,
    Connecting = 3,
    Connected = 4,
    Disconnecting = 5,
    ReadyToReset = 6,
    EndOfType = 7,
}

internal enum ModeLinkBroadcast
{
    None = 0,
    Mute = 1,
    Active = 2,
    Passive = 3,
    EndOfType = 4,
}

/// <summary>
/// Flight variants are 16–18, drive variants 32–33 and Test is 48, so the high hex digit (1, 2 or
/// 3) selects flight, drive or test.
/// </summary>
public enum ModePetrone
{
    None = 0,
    Flight = 16,
    FlightNoGuard = 17,
    FlightFPV = 18,
    Drive = 32,
    DriveFPV = 33,
    Test = 48,
    EndOfType = 49,
}

public enum ModeVehicle
{
    None = 0,
    Boot = 1,
    Wait = 2,
    Ready = 3,
    Running = 4,
    Update = 5,
    UpdateComplete = 6,
    Error = 7,
    EndOfType = 8,
}

/// <summary>
/// Holds forward/reverse pairs, one per motor. The count is not set here, and the array is null
/// until assigned.
/// </summary>
public struct Motor
{
    public MotorBase[] motor;
}

public struct MotorBase
{
    public ushort forward;
    public ushort reverse;
}

public struct Pressure
{
    public int d1;
    public int d2;
    public int temperature;
    public int pressure;
}

internal struct Request
{
    private byte dataType;
}

public enum SensorOrientation
{
    None = 0,
    Normal = 1,
    ReverseStart = 2,
    Reverse = 3,
    EndOfType = 4,
}

/// <summary>
/// Motor, MotorBase, Pressure and State are the only structs in this file with public fields. All
/// seven State fields are bytes, and the enums with matching names all end far below 256; the
/// largest is ModePetrone.EndOfType = 49.
/// </summary>
public struct State
{
    public byte modePetrone;
    public byte modeVehicle;
    public byte modeFlight;
    public byte modeDrive;
    public byte sensorOrientation;
    public byte coordinate;
    public byte battery;
}

public struct Temperature
{
    private int imu;
    private int pressure;
}

public enum Trim
{
    None = 0,
    RollIncrease = 1,
    RollDecrease = 2,
    PitchIncrease = 3,
    PitchDecrease = 4,
    YawIncrease = 5,
    YawDecrease = 6,
    ThrottleIncrease = 7,
    ThrottleDecrease = 8,
    EndOfType = 9,
}

/// <summary>
/// Nests one TrimFlight, which holds four ushorts, and one TrimDrive, which holds one ushort.
/// </summary>
public struct TrimAll
{
    private TrimFlight flight;
    private TrimDrive drive;
}

public struct TrimDrive
{
    private ushort wheel;
}

public struct TrimFlight
{
    private ushort roll;
    private ushort pitch;
    private ushort yaw;
    private ushort throttle;
}
