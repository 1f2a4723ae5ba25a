/// <summary>
/// Precision a ClockTracker shows: hours and minutes, plus seconds, plus milliseconds.
/// </summary>
public enum ClockDepth
{
    hour_minute,
    hour_minute_second,
    hour_minute_second_milli
}
