// Axis a Slider's handle moves along.
public enum sliderOrientation
{
    horizontal,
    vertical
}
