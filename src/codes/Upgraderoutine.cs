using System.Configuration;
using System.Net;

namespace WinFormsApp1.codes
{
    public class Upgraderoutine
    {
        private Form1 form;
        public string adlink = "";
        public string currentFilePath = "";
        // The update server's address, from the UpdateServer setting, read afresh at each request.
        public string updateserver => ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["UpdateServer"].Value;
        public Upgraderoutine(Form1 form)
        {
            this.form = form;
            // The program's own file (under Mono the process's main module is mono itself).
            currentFilePath = Application.ExecutablePath;
        }
        // The ad's link and image lie on the update server as adlink.txt and adimage.png.
        public void adwebload()
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    string server = updateserver;
                    adlink = wc.DownloadString(server + "adlink.txt");
                    form.adpictureBox2.Image = Image.FromStream(new MemoryStream(wc.DownloadData(server + "adimage.png")));
                }
            }
            catch (Exception ex)
            {
                form.errorlog("ad : " + ex.Message);
            }
        }
    }
}
