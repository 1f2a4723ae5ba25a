/// <summary>
/// What a file browser entry stands for: a file or a folder.
/// </summary>
public enum BrowserElementType
{
    Element_File,
    Element_Folder
}
