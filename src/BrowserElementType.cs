// What a file browser entry stands for: a file or a folder.
public enum BrowserElementType
{
    Element_File,
    Element_Folder
}
