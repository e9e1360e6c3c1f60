namespace WinFormsApp1.codes
{
    // Tag of a sample tree node: the folder or file path and its number in wavFiles.
    public class FolderInfo
    {
        public string FolderPath { get; }
        public int Index { get; }

        public FolderInfo(string path, int index)
        {
            FolderPath = path;
            Index = index;
        }
    }
}
