namespace WinFormsApp1.codes
{
    public class Upgraderoutine
    {
        public string adlink = "";
        public string currentFilePath = "";
        public Upgraderoutine(Form1 form) { }
        public void adwebload() { }
        public void Versioncheck(string a, string b, string c, string d) { }
    }
}
