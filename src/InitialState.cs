// Whether LinkToTransforms turns its targets on or off at Start.
public enum InitialState
{
    Enable,
    Disable
}
