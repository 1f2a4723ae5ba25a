/// <summary>
/// Console command slot for "rm": Console declares it but never adds it; cmdFileBrowser deletes
/// files.
/// </summary>
public class cmdFileDelete : CommandProcess
{
}
