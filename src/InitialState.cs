/// <summary>
/// Whether LinkToTransforms turns its targets on or off at Start.
/// </summary>
public enum InitialState
{
    Enable,
    Disable
}
