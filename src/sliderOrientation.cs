/// <summary>
/// Axis a Slider's handle moves along.
/// </summary>
public enum sliderOrientation
{
    horizontal,
    vertical
}
