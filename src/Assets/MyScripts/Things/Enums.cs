/// <summary>
/// Defines small choice sets: axes, controller kinds, drone states and types, language, mini-games,
/// modes, moves, target mode and view mode. Every enum is numbered from 0 with no gaps, so a stored
/// int is valid exactly when it lies between 0 and the last value; ETargetMode, for example, is
/// saved to PlayerPrefs as 0 or 1.
/// </summary>
public enum EAxis
{
    X = 0,
    Y = 1,
    Z = 2,
}

public enum EController
{
    NONE = 0,
    CONTROLLER_C2 = 1,
    CONTROLLER_CM = 2,
    RF_MODULE = 3,
}

public enum EDroneState
{
    READY = 0,
    TAKEOFF_S = 1,
    TAKEOFF = 2,
    FLY = 3,
    LANDING_S = 4,
    LANDING = 5,
    STOP = 6,
}

public enum EDroneType
{
    DRONE_FIGHTER = 0,
    CODRONE = 1,
    CODRONE2 = 2,
}

public enum ELanguage
{
    ENGLISH = 0,
    CHINESE = 1,
}

public enum EMiniGame
{
    BALL = 0,
    WALL = 1,
    CAR = 2,
}

public enum EMode
{
    A = 0,
    B = 1,
    C = 2,
    D = 3,
}

public enum EMove
{
    UP = 0,
    DOWN = 1,
    LEFT = 2,
    RIGHT = 3,
    FORWARD = 4,
    BACKWARD = 5,
    LEFT_TURN = 6,
    RIGHT_TURN = 7,
    RESET_YAW = 8,
    LANDING = 9,
}

public enum ETargetMode
{
    STATE = 0,
    MOVE = 1,
}

public enum EViewMode
{
    NORMAL = 0,
    DRONE = 1,
}
