// Operating system a PC's file system is generated for.
public enum OS_Type
{
    Windows,
    Terminal
}
