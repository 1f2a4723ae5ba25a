/// <summary>
/// Operating system a PC's file system is generated for.
/// </summary>
public enum OS_Type
{
    Windows,
    Terminal
}
