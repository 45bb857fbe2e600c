/// <summary>
/// Shared enumerations for quit types, sound effects, button types and advertising kinds.
/// </summary>
public enum QuitType
{
    NONE,
    SDK,
    NORMAL
}

public enum SoundType
{
    BUTTON,
    REWARD,
    DEATH,
    MOVE,
    HIT,
    EXPLOSION,
    ITEM
}

public enum ButtonType
{
    UnUse,
    B1,
    B2,
    B3,
    B4,
    B5,
    B6,
    B7,
    B8,
    B9,
    B10
}

public enum AdvertisingType
{
    Untitle,
    Banner,
    Image,
    Vidio,
    Share
}
