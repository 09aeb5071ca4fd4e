/*
 * Collects the numeric codes and plain data records shared by the drone and controller code: enums
 * for buttons, buzzer notes, lights, modes, flight events, errors and model numbers, plus structs
 * of public fields for control input, sensor readings, state and counters. Enums whose members are
 * powers of two act as bit flags that can be OR-ed into one integer. The rest list sequential or
 * grouped codes, several closed by an EndOfType value one past their largest real member. The
 * structs hold no behavior; their byte, ushort and uint fields carry enum codes as raw numbers, so
 * each field must be wide enough for the largest code it receives.
 */
namespace Buttons.Controller.ButtonType
{
    /// <summary>
    /// Each button owns one bit, 1 through 2048, so several held buttons combine into one value;
    /// for example TopLeft plus TopRight is 16 | 32 = 48. The largest possible sum, 4095, fits the
    /// ushort button field of Protocol.Button.
    /// </summary>
    internal enum Type
    {
        None = 0,
        FrontLeftTop = 1,
        FrontLeftBottom = 2,
        FrontRightTop = 4,
        FrontRightBottom = 8,
        TopLeft = 16,
        TopRight = 32,
        MidUp = 64,
        MidLeft = 128,
        MidRight = 256,
        MidDown = 512,
        BottomLeft = 1024,
        BottomRight = 2048,
    }
}

namespace Buttons.Drone.ButtonType
{
    internal enum Type
    {
        None = 0,
        Reset = 1,
    }
}

namespace Buttons.Event
{
    /// <summary>
    /// These are sequential codes rather than flags, so they must be compared for equality, not
    /// masked. All of them fit the byte evnt field of Protocol.Button.
    /// </summary>
    internal enum Type
    {
        None = 0,
        Down = 1,
        Press = 2,
        Up = 3,
        EndContinuePress = 4,
    }
}

namespace Buzzer.Scale
{
    /// <summary>
    /// Notes run in semitone order, twelve per octave, starting at C1 = 0. A note's value is
    /// therefore (octave - 1) * 12 plus its step within the octave; for example A4 = 3 * 12 + 9 =
    /// 45.
    /// </summary>
    internal enum Type
    {
        C1 = 0,
        CS1 = 1,
        D1 = 2,
        DS1 = 3,
        E1 = 4,
        F1 = 5,
        FS1 = 6,
        G1 = 7,
        GS1 = 8,
        A1 = 9,
        AS1 = 10,
        B1 = 11,
        C2 = 12,
        CS2 = 13,
        D2 = 14,
        DS2 = 15,
        E2 = 16,
        F2 = 17,
        FS2 = 18,
        G2 = 19,
        GS2 = 20,
        A2 = 21,
        AS2 = 22,
        B2 = 23,
        C3 = 24,
        CS3 = 25,
        D3 = 26,
        DS3 = 27,
        E3 = 28,
        F3 = 29,
        FS3 = 30,
        G3 = 31,
        GS3 = 32,
        A3 = 33,
        AS3 = 34,
        B3 = 35,
        C4 = 36,
        CS4 = 37,
        D4 = 38,
        DS4 = 39,
        E4 = 40,
        F4 = 41,
        FS4 = 42,
        G4 = 43,
        GS4 = 44,
        A4 = 45,
        AS4 = 46,
        B4 = 47,
        C5 = 48,
        CS5 = 49,
        D5 = 50,
        DS5 = 51,
        E5 = 52,
        F5 = 53,
        FS5 = 54,
        G5 = 55,
        GS5 = 56,
        A5 = 57,
        AS5 = 58,
        B5 = 59,
        C6 = 60,
        CS6 = 61,
        D6 = 62,
        DS6 = 63,
        E6 = 64,
        F6 = 65,
        FS6 = 66,
        G6 = 67,
        GS6 = 68,
        A6 = 69,
        AS6 = 70,
        B6 = 71,
        C7 = 72,
        CS7 = 73,
        D7 = 74,
        DS7 = 75,
        E7 = 76,
        F7 = 77,
        FS7 = 78,
        G7 = 79,
        GS7 = 80,
        A7 = 81,
        AS7 = 82,
        B7 = 83,
        C8 = 84,
        CS8 = 85,
        D8 = 86,
        DS8 = 87,
        E8 = 88,
        F8 = 89,
        FS8 = 90,
        G8 = 91,
        GS8 = 92,
        A8 = 93,
        AS8 = 94,
        B8 = 95,
        /// <summary>
        /// This is one past the last note, B8 = 95. Mute and Fin lie above it, outside the 0 to 95
        /// note run, so a check against EndOfType alone excludes them.
        /// </summary>
        EndOfType = 96,
        Mute = 238,
        Fin = 255,
    }
}

namespace Controls
{
    public struct Position16
    {
        public short positionX;
        public short positionY;
        public short positionZ;
        public short velocity;
        public short heading;
        public short rotationalVelocity;
    }

    public struct Quad8
    {
        public sbyte roll;
        public sbyte pitch;
        public sbyte yaw;
        public sbyte throttle;
    }

    /// <summary>
    /// This has the same four axes as Quad8 in the same order, followed by one extra dataType byte.
    /// </summary>
    public struct Quad8AndRequestData
    {
        public sbyte roll;
        public sbyte pitch;
        public sbyte yaw;
        public sbyte throttle;
        public byte dataType;
    }
}

namespace Direction
{
    /// <summary>
    /// Sequential codes run from 1 to 7, with EndOfType = 8 one past Center; None = 0 sits below
    /// the real range.
    /// </summary>
    internal enum Type
    {
        None = 0,
        Left = 1,
        Front = 2,
        Right = 3,
        Rear = 4,
        Top = 5,
        Bottom = 6,
        Center = 7,
        EndOfType = 8,
    }
}

namespace Display.Align
{
    internal enum Type
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }
}

namespace Display.Font
{
    internal enum Type
    {
        LiberationMono5x8 = 0,
        LiberationMono10x16 = 1,
    }
}

namespace Display.Line
{
    internal enum Type
    {
        Solid = 0,
        Dotted = 1,
        Dashed = 2,
    }
}

namespace Display.Pixel
{
    internal enum Type
    {
        Black = 0,
        White = 1,
        Inverse = 2,
    }
}

namespace ErrorFlagsForSensor
{
    /// <summary>
    /// Bit flags are grouped by sensor: motion uses bits 0 to 3, pressure bits 4 and 5,
    /// range-to-ground bits 8 and 9, flow bits 12 and 13, and battery bits 16 to 18.
    /// Battery_NotCalibrated = 262144 is bit 18, above 16 bits, so a combined value needs the uint
    /// errorFlagsForSensor field of Protocol.Error.
    /// </summary>
    internal enum Type
    {
        None = 0,
        Motion_NoAnswer = 1,
        Motion_WrongValue = 2,
        Motion_NotCalibrated = 4,
        Motion_Calibrating = 8,
        Pressure_NoAnswer = 16,
        Pressure_WrongValue = 32,
        RangeGround_NoAnswer = 256,
        RangeGround_WrongValue = 512,
        Flow_NoAnswer = 4096,
        Flow_WrongValue = 8192,
        Battery_NoAnswer = 65536,
        Battery_WrongValue = 131072,
        Battery_NotCalibrated = 262144,
    }
}

namespace ErrorFlagsForState
{
    internal enum Type
    {
        None = 0,
        NotRegistered = 1,
        FlashReadLock_UnLocked = 2,
        BootloaderWriteLock_UnLocked = 4,
        TakeoffFailure_CheckPropellerAndMotor = 16,
        CheckPropellerVibration = 32,
    }
}

namespace FlightEvents
{
    /// <summary>
    /// Event codes start at 16 and run to Return = 24, then jump to ResetHeading = 160. EndOfType =
    /// 161 is one past the largest member, not a count of members.
    /// </summary>
    internal enum Type
    {
        None = 0,
        Stop = 16,
        TakeOff = 17,
        Landing = 18,
        Reverse = 19,
        FlipFront = 20,
        FlipRear = 21,
        FlipLeft = 22,
        FlipRight = 23,
        Return = 24,
        ResetHeading = 160,
        EndOfType = 161,
    }
}

namespace Headless
{
    internal enum Type
    {
        None = 0,
        Headless = 1,
        Normal = 2,
        EndOfType = 3,
    }
}

namespace Joystick.Direction
{
    /// <summary>
    /// Vertical position uses bits 16, 32 and 64, and horizontal position uses bits 1, 2 and 4.
    /// Each combined direction is their OR, e.g. TL = VT | HL = 16 + 1 = 17 and CN = VM | HM = 32 +
    /// 2 = 34. Masking with 112 or 7 therefore splits a value back into its two parts.
    /// </summary>
    internal enum Type
    {
        None = 0,
        VT = 16,
        VM = 32,
        VB = 64,
        HL = 1,
        HM = 2,
        HR = 4,
        TL = 17,
        TM = 18,
        TR = 20,
        ML = 33,
        CN = 34,
        MR = 36,
        BL = 65,
        BM = 66,
        BR = 68,
    }
}

namespace Joystick.Event
{
    internal enum Type
    {
        None = 0,
        In = 1,
        Stay = 2,
        Out = 3,
        EndOfType = 4,
    }
}

namespace Light
{
    public struct Color
    {
        public byte r;
        public byte g;
        public byte b;
    }
}

namespace Light.Controller.Flags
{
    /// <summary>
    /// These bit values differ from Light.Drone.Flags, where BodyRed is 2 rather than 1, so flags
    /// of the two enums must not be mixed.
    /// </summary>
    internal enum Type
    {
        None = 0,
        BodyRed = 1,
        BodyGreen = 2,
        BodyBlue = 4,
    }
}

namespace Light.Controller.Mode
{
    /// <summary>
    /// The effect order matches the low digit of Light.Drone.Mode, but the body light here uses 16
    /// to 21, where the drone enum uses 32 to 37.
    /// </summary>
    internal enum Type
    {
        None = 0,
        BodyNone = 16,
        BodyManual = 17,
        BodyHold = 18,
        BodyFlicker = 19,
        BodyFlickerDouble = 20,
        BodyDimming = 21,
        EndOfType = 22,
    }
}

namespace Light.Drone.Flags
{
    internal enum Type
    {
        None = 0,
        Rear = 1,
        BodyRed = 2,
        BodyGreen = 4,
        BodyBlue = 8,
        A = 16,
        B = 32,
        CRed = 64,
        CGreen = 128,
        CBlue = 256,
    }
}

namespace Light.Drone.Mode
{
    /// <summary>
    /// The upper base-16 digit picks the light (1 rear, 2 body, 3 A, 4 B, 5 C) and the lower digit
    /// picks the effect (0 none up to 5 dimming). For example, BFlicker = 4 * 16 + 3 = 67.
    /// </summary>
    internal enum Type
    {
        None = 0,
        RearNone = 16,
        RearManual = 17,
        RearHold = 18,
        RearFlicker = 19,
        RearFlickerDouble = 20,
        RearDimming = 21,
        BodyNone = 32,
        BodyManual = 33,
        BodyHold = 34,
        BodyFlicker = 35,
        BodyFlickerDouble = 36,
        BodyDimming = 37,
        ANone = 48,
        AManual = 49,
        AHold = 50,
        AFlicker = 51,
        AFlickerDouble = 52,
        ADimming = 53,
        BNone = 64,
        BManual = 65,
        BHold = 66,
        BFlicker = 67,
        BFlickerDouble = 68,
        BDimming = 69,
        CNone = 80,
        CManual = 81,
        CHold = 82,
        CFlicker = 83,
        CFlickerDouble = 84,
        CDimming = 85,
        EndOfType = 86,
    }
}

namespace Mode.Control.Flight
{
    internal enum Type
    {
        None = 0,
        Attitude = 16,
        Position = 17,
        Function = 18,
        EndOfType = 19,
    }
}

namespace Mode.Flight
{
    /// <summary>
    /// Codes are grouped: 16 to 22 cover Ready through Reverse, 32 is Stop, 48 and 49 are Accident
    /// and Error, and 64 is Test. EndOfType = 65 is one past the largest.
    /// </summary>
    internal enum Type
    {
        None = 0,
        Ready = 16,
        Start = 17,
        TakeOff = 18,
        Flight = 19,
        Landing = 20,
        Flip = 21,
        Reverse = 22,
        Stop = 32,
        Accident = 48,
        Error = 49,
        Test = 64,
        EndOfType = 65,
    }
}

namespace Mode.Movement
{
    internal enum Type
    {
        None = 0,
        Hovering = 1,
        Moving = 2,
    }
}

namespace Mode.System
{
    internal enum Type
    {
        None = 0,
        Boot = 1,
        Start = 2,
        Running = 3,
        ReadyToReset = 4,
        Error = 5,
        EndOfType = 6,
    }
}

namespace Mode.Update
{
    internal enum Type
    {
        None = 0,
        Ready = 1,
        Update = 2,
        Complete = 3,
        Faild = 4,
        NotAvailable = 5,
        RunApplication = 6,
        NotRegistered = 7,
        EndOfType = 8,
    }
}

namespace ModelNumber
{
    internal enum Type
    {
        Drone_4_Drone_P4 = 266244,
        Drone_4_Controller_P1 = 270337,
        Drone_4_Controller_P2 = 270338,
        Drone_4_Link_P0 = 274432,
        Drone_4_Tester_P2 = 303106,
        Drone_4_Monitor_P2 = 303362,
    }
}

namespace Protocol
{
    public struct Ack
    {
        public ulong systemTime;
        public byte dataType;
        public ushort crc16;
    }

    public struct Altitude
    {
        public float temperature;
        public float pressure;
        public float altitude;
        public float rangeHeight;
    }

    public struct Attitude
    {
        public short roll;
        public short pitch;
        public short yaw;
    }

    public struct Bias
    {
        public short accelX;
        public short accelY;
        public short accelZ;
        public short gyroRoll;
        public short gyroPitch;
        public short gyroYaw;
    }

    public struct Button
    {
        public ushort button;
        public byte evnt;
    }

    public struct Buzzer
    {
        public byte mode;
        public ushort value;
        public ushort time;
    }

    public struct Count
    {
        public uint timeSystem;
        public uint timeFlight;
        public ushort countTakeOff;
        public ushort countLanding;
        public ushort countAccident;
    }

    /// <summary>
    /// The two uint fields are wide enough for any combination of ErrorFlagsForSensor and
    /// ErrorFlagsForState bits.
    /// </summary>
    public struct Error
    {
        public ulong systemTime;
        public uint errorFlagsForSensor;
        public uint errorFlagsForState;
    }

    public struct Flow
    {
        public float x;
        public float y;
    }

    public struct Motion
    {
        public short accX;
        public short accY;
        public short accZ;
        public short gyroRoll;
        public short gyroPitch;
        public short gyroYaw;
        public short angleRoll;
        public short anglePitch;
        public short angleYaw;
    }

    public struct Position
    {
        public float x;
        public float y;
        public float z;
    }

    public struct Range
    {
        public short left;
        public short front;
        public short right;
        public short rear;
        public short top;
        public short bottom;
    }

    /// <summary>
    /// Each field is a single byte, so codes stored here must stay below 256. Every Mode enum above
    /// does, the largest value being Mode.Flight.EndOfType = 65.
    /// </summary>
    public struct State
    {
        public byte modeSystem;
        public byte modeFlight;
        public byte modeControlFlight;
        public byte modeMovement;
        public byte headless;
        public byte controlSpeed;
        public byte sensorOrientation;
        public byte battery;
    }

    public struct Trim
    {
        public short roll;
        public short pitch;
        public short yaw;
        public short throttle;
    }
}
