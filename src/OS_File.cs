/*
 * A plain file record with a name, type and contents. When the two-argument constructor is used,
 * the contents are filled with a random string of 512 characters, each "0" or "1".
 */
using UnityEngine;

public class OS_File {
    public string FileName;
    public string FileType;
    public string FileContents;

    //Constructors
    public OS_File () {

    }

    public OS_File (string _fileName, string _fileType) {
        PopulateData (_fileName, _fileType, GenerateBinaryData (512));
    }

    public OS_File (string _fileName, string _fileType, string _fileContents) {
        PopulateData (_fileName, _fileType, _fileContents);
    }

    private void PopulateData (string _fileName, string _fileType, string _fileContents) {
        FileName = _fileName;
        FileType = _fileType;
        FileContents = _fileContents;
    }

    //Helper Methods
    public void PopulateBinaryData (int length) {
        FileContents = GenerateBinaryData (length);
    }

    public string GenerateBinaryData (int length) {
        string returnedString = string.Empty;

        // Random.Range with int arguments excludes the upper bound, so each step appends 0 or 1. A
        // length of zero or less yields an empty string.
        for (int i = 0; i < length; i++) {
            returnedString += Random.Range (0, 2).ToString ();
        }
        
        return returnedString;
    }

}
