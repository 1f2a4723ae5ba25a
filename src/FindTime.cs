// When a GenericAssigner runs its search: only when called, or at Awake, OnEnable, Start or one
// frame after Start.
public enum FindTime
{
    ByScript,
    Awake,
    Enable,
    Start,
    NextFrame
}
