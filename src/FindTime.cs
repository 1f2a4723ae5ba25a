/// <summary>
/// When a GenericAssigner runs its search: only when called, or at Awake, OnEnable, Start or one
/// frame after Start.
/// </summary>
public enum FindTime
{
    ByScript,
    Awake,
    Enable,
    Start,
    NextFrame
}
