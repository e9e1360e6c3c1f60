/*
 * Builds the main window of a sample player that scans a folder tree of WAV or MP3 files, numbers
 * them by folder and file, and plays them with NAudio. Startup and the folder button both rebuild
 * wavFiles and the tree view together, so each folder node's index matches the outer list and each
 * file node's index matches the inner list. Selecting a file node, and each metronome tick, play a
 * sample addressed by such a "folder,file" pair through PlayWav, and playsemaphore makes those
 * plays take turns. Note length comes from the BPM and note-value trackbars: the interval is
 * 60000/BPM, and the play time is the interval times 4 divided by the note value.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using WinFormsApp1.codes;
using NAudio;
using static System.Net.WebRequestMethods;
using System.ComponentModel.Design;
using NAudio.CoreAudioApi;


namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Output volume from 0 to 1 given to every WaveOutEvent in PlayWav2; VolumetrackBar1 sets
        /// it to its value divided by 100.
        /// </summary>
        private float volume = 1f;
        private List<AudioPlaybackInfo> playbackList = new List<AudioPlaybackInfo>();
        /// <summary>
        /// Beats per measure for the metronome: MetronomePanel creates this many radio buttons, and
        /// Timer_Tick wraps currentRadioIndex back to 0 when it reaches this count.
        /// </summary>
        private int NumRadioButtons = 12;
        private int tick = 100;
        private Upgraderoutine upgrader;
        private Dictionary<Keys, string> keyToButtonNameKeyboard;
        /// <summary>
        /// wavFiles[folder][file] holds sample paths; the outer index is the FolderInfo.Index of a
        /// folder node and the inner index is the FolderInfo.Index of a file node. Folderload
        /// replaces it on every scan.
        /// </summary>
        private List<List<string>> wavFiles;
        private List<string> setbuffer = new List<string>();
        private int baseocta = 1;
        public int rightocta = 2;
        public int leftocta = 1;
        private TextBox[] fileTextBoxes;
        private Stack<string> undoStack = new Stack<string>();
        List<System.Windows.Forms.Label> sequencelabels = new List<Label>();
        private bool interrupt=true;
        // One holder at a time: the scale grid and setbuffer, and one sample playing.
        private SemaphoreSlim preparesemaphore = new SemaphoreSlim(1, 1);
        private SemaphoreSlim playsemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Set during Folderload only when a subfolder whose path contains "piano" holds more than
        /// 30 files; when false, the load ends with a warning.
        /// </summary>
        bool pianowavready = false;
        /// <summary>
        /// Running counter used while CreateTreeItemForFolder recurses, so folders are numbered
        /// depth first in name order: the root is 0, its first subfolder 1, that subfolder's first
        /// child 2, and so on.
        /// </summary>
        int folderIndex = 0; // 폴더 순서를 저장하는 변수
        private bool playbool;
        private bool dataNotesGridFocus = false;

        /// <summary>
        /// Position within the measure for the next tick; position 0 plays the first-beat sample
        /// and all later positions play the regular beat sample.
        /// </summary>
        private int currentRadioIndex = 0;
        private System.Timers.Timer timer;
        /// <summary>
        /// Time of day of the previous metronome tick, used to measure the real gap between ticks.
        /// </summary>
        private TimeSpan lastElapsedTime;
        /// <summary>
        /// These four indexes are parsed again on every tick, from metronometxt1 for the regular
        /// beat and from metronometxt2 for the first beat, both written as "folder,file".
        /// </summary>
        private int beatFolderIndex = 0;
        private int beatFileIndex = 0;
        private int firstBeatFolderIndex = 0;
        private int firstBeatFileIndex = 0;
        private float beatplaytime = 0;
        /// <summary>
        /// Note length in milliseconds, as last computed by playtimeprocess.
        /// </summary>
        private float noteplaytime = 0;
        bool undoing = false;
        public System.Windows.Forms.Label progresslabel;
        int lastelapsed = 0;
        private Int32 _blinkcnt;
        bool playingstaffbool = false;
        /// <summary>
        /// Win32 call that reports whether a virtual key is currently pressed, independent of which
        /// window has focus.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(Keys vKey);

        private List<flyingbox> flyingboxeslist = new List<flyingbox>();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView wavtree;
        private System.Windows.Forms.Button folderbtn;
        private System.Windows.Forms.TextBox wavindextxt;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox InstrumentTxt;
        private System.Windows.Forms.TextBox playtimetxt;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.RichTextBox errortxt;
        private System.Windows.Forms.TrackBar NotetrackBar1;
        private System.Windows.Forms.TrackBar BpmtrackBar1;
        private System.Windows.Forms.TextBox notevalueTxt;
        private System.Windows.Forms.TrackBar VolumetrackBar1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox bpmtxt;
        private System.Windows.Forms.TextBox bpmintervaltxt;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox volumetxt;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DataGridView dataNotesGrid1;
        private System.Windows.Forms.Button AddColumnBtn;
        private System.Windows.Forms.GroupBox Metronome;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel Metpanel1;
        private System.Windows.Forms.TrackBar metronomebittrackbar1;
        private System.Windows.Forms.TextBox metronometxt3;
        private System.Windows.Forms.Button MetStartBtn;
        private System.Windows.Forms.Button MetPrepareBtn;
        private System.Windows.Forms.CheckBox Metmute;
        private System.Windows.Forms.TextBox metronometxt1;
        private System.Windows.Forms.TextBox metronometxt2;
        private System.Windows.Forms.TextBox elapsedtxt;
        private System.Windows.Forms.TextBox RealBpmtxt;
        private System.Windows.Forms.TextBox CurrentLineTxt;
        private System.Windows.Forms.Button PlayBtn;
        private System.Windows.Forms.TextBox settingtxt;
        private System.Windows.Forms.DataGridView dataSetGrid2;
        private System.Windows.Forms.Button ExceltoSetBtn;
        private System.Windows.Forms.Button SettoExcelBtn;
        private System.Windows.Forms.Button LoadSetFromSelectBtn;
        private System.Windows.Forms.Button delcolBtn;
        private System.Windows.Forms.Button ExcelClearBtn;
        private System.Windows.Forms.Button CovertInsttrumentBtn;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox SelRowsTxt;
        private System.Windows.Forms.TextBox SelColsTxt;
        private System.Windows.Forms.Button AddRowBtn;
        private System.Windows.Forms.Button recBtn;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label COREALABEL;
        private System.Windows.Forms.TextBox datasheetEditText;
        private System.Windows.Forms.Button replayBtn;
        private System.Windows.Forms.Button intervaladjustBtn;
        private System.Windows.Forms.Button UpgradeCheckBtn;
        private System.Windows.Forms.Button SoundDownBtn;
        private System.Windows.Forms.Label SamickPianoLabel;
        private System.Windows.Forms.Label YamahaPianoLabel;
        private System.Windows.Forms.Button focusbtn;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button PrepareBtn;
        private System.Windows.Forms.CheckBox PianoMuteCheckBox;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button sequenceshowtogglebtn;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label sequence6;
        private System.Windows.Forms.Label sequence5;
        private System.Windows.Forms.Label sequence4;
        private System.Windows.Forms.Label sequence3;
        private System.Windows.Forms.Label sequence2;
        private System.Windows.Forms.Label sequence1;
        private System.Windows.Forms.Label sequence8;
        private System.Windows.Forms.Label sequence7;
        private System.Windows.Forms.Button slicebtn;
        private System.Windows.Forms.TextBox slicevaluetxt;
        private System.Windows.Forms.Button drawnotesbtn;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button bringbtn;
        private System.Windows.Forms.DataGridView datanote1_2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button deletecolbtn;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox noteheadsizetxt;
        private System.Windows.Forms.TextBox overstafflinetxt;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox notepaddingtxt;
        private System.Windows.Forms.Label notepaddinlabel;
        private System.Windows.Forms.TextBox notestartxtxt;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox slicenumtxt;
        private System.Windows.Forms.TextBox notestarttxt;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button playnotesonlybtn;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button NotesToExcelBtn;
        private System.Windows.Forms.TextBox notestxt;
        private System.Windows.Forms.Button ExceltoNotesbtn;
        private System.Windows.Forms.TextBox firstslicetxt;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox basenotestxt;
        private System.Windows.Forms.CheckBox soundcheck;
        private System.Windows.Forms.Button prevsheetbtn;
        private System.Windows.Forms.Button nextsheetbnt;
        private System.Windows.Forms.TextBox notecntofpagetxt;
        private System.Windows.Forms.CheckBox pianoovercheckbox;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button reverseplaybtn;
        private System.Windows.Forms.Button reverseplaybtn2;
        private System.Windows.Forms.CheckBox FlyingcheckBox;
        private System.Windows.Forms.CheckBox pianopresscheckBox;
        private System.Windows.Forms.CheckBox adjustintervalcheckBox;
        private System.Windows.Forms.CheckBox NoteslabelcheckBox;
        private System.Windows.Forms.ComboBox highlightcomboBox;
        private System.Windows.Forms.TextBox highlightBox;
        private System.Windows.Forms.TextBox highalphatxt;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox flyingspdtxt;
        private System.Windows.Forms.CheckBox drawstaffcheckbox;
        private System.Windows.Forms.DataGridView dataGridshrotcutView;
        private System.Windows.Forms.Button Key_matching_prepare_btn;
        private System.Windows.Forms.TextBox keyboardsettxt;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox shortcutgridindextxt;
        private System.Windows.Forms.RichTextBox shrotcutrichTextBox;
        private System.Windows.Forms.RichTextBox setingmsgrichTextBox;
        private System.Windows.Forms.Button shortcutadjustbtn;
        private System.Windows.Forms.Button shortcutclearbtn;
        private System.Windows.Forms.TextBox setshrotcutkeytxt;
        private System.Windows.Forms.Button setloadbtn;
        private System.Windows.Forms.Button setsavebtn;
        private System.Windows.Forms.TextBox octavelimittxt;
        private System.Windows.Forms.Label label26;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.PictureBox adpictureBox2;
        private System.Windows.Forms.Button adbtn;


        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs startup in a fixed order: it sets the default notes and trackbars, scans samples,
        /// prepares the sequence labels, reads the volume, and recomputes the note length. It then
        /// loads the key mapping and, after one second, calls the upgrader's ad load. Only the
        /// folder scan is wrapped in a try block.
        /// </summary>
        private async void Form1_Load(object sender, EventArgs e)
        {
            tabControl1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            // Fills the notes box with a default note sequence.
            notestxt.Text = "e4,a4,b4,c5x3,d5,b4x3,c5,a4x6,c5,d5,e5x2,e5x2,e5x2,e5x2,e5x6,d5,e5,f5x4,b4x2,c5,d5,e5x4,a4x2,a4,b4,c5x2,c5,d5,b4x2,b4,c5,a4x4,쉼표,e4,a4,b4,c5x3,d5,b4x3,c5,a4x6,c5,d5,e5x2,e5x2,e5x2,e5x2,e5x6,d5,e5,f5x4,b4x2,c5,d5,e5x4,a4x2,a4,b4,c5x2,c5,d5,b4x2,b4,c4,a4x8,b4x2,e4x2,e5x2,d5x2,d5x2,c5x2,b4x2,a4x2,b4x2,g4x2,g5x2,f5x2,f5x2,e5x2,d5x2,c5x2,a4x4,a5x2,g5x2,g5x2,f5x2,e5x2,d5x2,b4x4,b5x2,a5x2,a5x4,e5x4,쉼표x5,e4,a4,b4,c5x3,d5,b4x3,c5,a4x6,c5,d5,e5x2,e5x2,e5x2,e5x2,e5x6,d5,e5,f5x4,b4x2,c5,d5,e5x4,a4x2,a4,b4,c5x2,c5,d5,b4x2,b4,c5,a4x8,a4x8,+쉼표x3,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,d3x2,d3x2,e3x2,e3x2,a3x2,a3x2,a3x2,a3x2,d3x2,d3x2,e3x2,e3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,d3x2,d3x2,e3x2,e3x2,a3x2,a3x2,a3x2,a3x2,d3x2,d3x2,e3x2,e3x2,a3x2,a3x2,a3x2,a3x2,e3x2,e3x2,e3x2,e3x2,a3x2,a3x2,a3x2,a3x2,g3x2,g3x2,g3x2,g3x2,c3x2,c3x2,c3x2,c3x2,a3x2,a3x2,a3x2,a3x2,d3x2,d3x2,d3x2,d3x2,B3x2,B3x2,B3x2,B3x2,e3x2,e3x2,e3x2,e3x2,e3x2,e3x2,e3x4,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,a3x2,d3x2,d3x2,e3x2,e3x2,a3x2,a3x2,a3x2,a3x2,d3x2,d3x2,e3x2,e3x2,a3x2,a3x2,a3x2,a3x2,a3x8";
            // Setting the trackbar fires BpmtrackBar1_ValueChanged, which fills bpmintervaltxt.
            // playtimeprocess parses that text later in this method.
            BpmtrackBar1.Value = 250;
            // With the 240 ms interval from 250 BPM, note value 2 gives a play time of 240*4/2 =
            // 480 ms.
            NotetrackBar1.Value = 2;
            upgrader = new Upgraderoutine(this);            
            try
            {
                // Passing "load" means no folder dialog opens even when no samples are found; any
                // error from scanning or opening the files is written to errortxt.
                await Folderload("load");
            }
            catch (Exception ex)
            {
                errortxt.AppendText(ex.ToString());
            }
            var screen = Screen.PrimaryScreen.WorkingArea;
            // Keeps the window's horizontal position and aligns its top with the top of the
            // primary screen's working area.
            this.Location = new Point(this.Location.X, screen.Top);
            await sequencelabelprepare(this);

            foreach (Label label in sequencelabels)
            {
                // The hover handlers can only be attached after sequencelabelprepare has filled
                // sequencelabels.
                label.MouseEnter += Label_MouseEnter;
                label.MouseLeave += Label_MouseLeave;
            }
            foreach (Label label in sequencelabels)
            {
                errortxt.AppendText(label.Name+"\r\n");
            }
            // float.Parse uses the current culture, so the text must use that culture's decimal
            // separator, or it throws.
            volume = float.Parse(volumetxt.Text);            
            // Parses bpmintervaltxt, which the BPM trackbar filled earlier, into playtimetxt and
            // noteplaytime.
            playtimeprocess();
            
            ReadFileToDictionary();
            // Waits one second without blocking the UI thread before starting the ad load.
            await Task.Delay(1000);
            upgrader.adwebload();


        }


        private async void folderbtn_Click(object sender, EventArgs e)
        {
            // The "button" argument below is what allows the folder dialog to open when no samples
            // are found.
            folderbtn.BackColor = Color.Transparent;
            try
            {
                await Folderload("button");
            }
            catch (Exception ex)
            {
                errortxt.AppendText(ex.ToString());
            }
        }
    
        /// <summary>
        /// Clears and rebuilds the tree and wavFiles from the "soundset" folder next to the
        /// executable. If no file was found and the call came from the button, the user picks a
        /// folder instead. The method then checks for a piano set, selects a default file, and
        /// reruns the scale setup. It returns false only when the dialog is cancelled.
        /// </summary>
        private async Task<bool> Folderload(string button)
        {
            wavtree.Nodes.Clear();
            string folderPath = AppDomain.CurrentDomain.BaseDirectory;
            

            folderPath = Path.Combine(folderPath, "soundset");


            if (Directory.Exists(folderPath))
            {
                // Slot 0 must exist before recursion, because CreateTreeItemForFolder adds the
                // root's files to wavFiles[folderIndex] as it goes.
                wavFiles = new List<List<string>>();
                wavFiles.Add(new List<string>());
                folderIndex = 0;
                TreeNode folderNode = CreateTreeItemForFolder(folderPath);
                wavtree.Nodes.Add(folderNode);
            }
         
            
            // Counts paths across all folders; when "soundset" is missing, wavFiles keeps whatever
            // an earlier scan left, or stays null on the first run.
            int fileCount = 0;
            
                if (wavFiles != null)
                {
                    foreach (var wavList in wavFiles)
                    {
                        fileCount += wavList.Count;
                    }
                }
            
            // Only the button path can open the dialog; the startup call continues with no
            // samples.
            if (fileCount < 1 && button=="button")
            {
                using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
                {
                    folderDialog.Description = "폴더를 선택하세요";
                    folderDialog.SelectedPath = AppDomain.CurrentDomain.BaseDirectory;
                    if (folderDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The list and counter are reset again so the chosen folder is numbered
                        // from 0.
                        wavFiles = new List<List<string>>();
                        wavFiles.Add(new List<string>());
                        folderIndex = 0;
                        TreeNode folderNode = CreateTreeItemForFolder(folderDialog.SelectedPath);
                        // Logs the total number of nodes under the chosen folder, counting files
                        // and subfolders at every depth.
                        errortxt.AppendText(folderNode.GetNodeCount(true).ToString());
                        wavtree.Nodes.Add(folderNode);                        
                        folderPath = folderDialog.SelectedPath;
                        
                    }
                    else
                    {
                        return false; //폴더 선택하지 않았음.
                    }
                    
                }
            }
               
            if (Directory.Exists(folderPath))
            {
               
                // Only the first subfolder whose full path contains "piano", ignoring case,
                // decides the flag, and files of any type count toward the limit of 30. Because
                // the full path is tested, a parent path containing "piano" makes the first
                // subfolder match.
                string[] directories = Directory.GetDirectories(folderPath);
                pianowavready = false;
                foreach (var dir in directories)
                {
                    if (Path.GetFullPath(dir).ToLower().Contains("piano"))
                    {
                        int pianofilecount = Directory.GetFiles(dir).Count();
                        if (pianofilecount>30)
                           pianowavready = true;
                        else
                            pianowavready = false;
                        
                       
                        break;
                    }
                }
                
                
            }
            // Selecting a node raises wavtree_AfterSelect. Selecting the first subfolder plays
            // nothing, because its path is a directory. Selecting that folder's eighth file (index
            // 7), when it has more than seven files, plays it.
            if (wavtree.Nodes.Count > 0)
            {
                TreeNode rootNode = wavtree.Nodes[0];
                if (rootNode != null)
                {
                    TreeNode firstfolder = rootNode.Nodes.Count > 0 ? rootNode.Nodes[0] : null;
                    if (firstfolder != null)
                    {
                        wavtree.SelectedNode = firstfolder;
                        if (firstfolder.Nodes.Count > 7)
                        {
                            TreeNode eighthfile = firstfolder.Nodes[7];
                            if (eighthfile != null)
                            {
                                wavtree.SelectedNode= eighthfile;
                            }
                        }
                    }
                }
            }
            // The scale setup runs only after wavFiles and the tree hold the new scan.
            await autoparsescalesettingbyfilename();
            ScaleSettingProcess();
            NotesToExcelBtn.Enabled = true;
            if (pianowavready==false)
            {
                // Shown after every scan that leaves pianowavready false, and the download button
                // is turned red.
                MessageBox.Show("piano 음원세트가 없습니다...\r\n 사운드 다운로드 버튼을 눌러서 다운받으시고 \r\n 자동으로 압축풀기 대화상자가 나오면 압축풀어주세요.");
                SoundDownBtn.BackColor = Color.Red;              
                
            }

            
            
            return true;
        }
        /// <summary>
        /// Recursively builds one folder's node. The folder node is tagged with the current
        /// folderIndex, and each file node is tagged with its position in the folder. WAV files are
        /// used unless fewer than two exist, in which case MP3 files are listed instead. For
        /// example, a folder with one .wav and three .mp3 files lists only the three MP3s.
        /// </summary>
        private TreeNode CreateTreeItemForFolder(string folderPath)
        {
            TreeNode node = new TreeNode
            {
                Text = Path.GetFileName(folderPath),
                Tag = new FolderInfo(folderPath, folderIndex)
            };

            string[] wavFiles2 = Directory.GetFiles(folderPath, "*.wav");
            if (wavFiles2.Length<2 )
            {
                wavFiles2 =Directory.GetFiles(folderPath, "*.mp3");
            }
            // Listed in name order, as Windows lists them, so file numbers stay the same everywhere.
            Array.Sort(wavFiles2, StringComparer.OrdinalIgnoreCase);
            int fileIndex = 0;
            foreach (string wavFile in wavFiles2)
            {
                TreeNode fileNode = new TreeNode
                {
                    Text = Path.GetFileName(wavFile),
                    Tag = new FolderInfo(wavFile, fileIndex)
                };
                node.Nodes.Add(fileNode);

                // Each file is opened with the reader for its extension and closed again right
                // away. A file NAudio cannot parse throws here and stops the whole scan, and the
                // caller reports the error.
                WaveStream waveStream = null;
                if (!wavFile.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                {
                    waveStream = new Mp3FileReader(wavFile);
                }
                else
                {
                    waveStream = new WaveFileReader(wavFile);
                }
                using (waveStream)
                {
                    WaveOutWrapper woutw = new WaveOutWrapper();
                }
                // The path goes into the list for the folder being built, so its position here
                // matches the fileIndex in the node's tag.
                wavFiles[folderIndex].Add(wavFile);
                fileIndex++;

            }
            string[] subFolders = Directory.GetDirectories(folderPath);
            Array.Sort(subFolders, StringComparer.OrdinalIgnoreCase);
            foreach (string subFolder in subFolders)
            {
                // The new list and the counter increment must come before the recursive call, so
                // the subfolder's files land in their own slot.
                wavFiles.Add(new List<string>());  // 각 폴더에 대해 새로운 리스트 생성
                folderIndex++;  // 폴더 순서 증가
                node.Nodes.Add(CreateTreeItemForFolder(subFolder));
            }
            
            return node;
        }        
       
        /// <summary>
        /// Plays only file nodes: nodes whose tagged path is not an existing directory and that
        /// have a parent folder. It shows "folder,file" in wavindextxt and "folder,name" in
        /// InstrumentTxt, then plays the file for playtimetxt milliseconds.
        /// </summary>
        private void wavtree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (wavtree.SelectedNode != null)
            {
                TreeNode currentNode = wavtree.SelectedNode;

                if (currentNode != null && currentNode.Tag != null)
                {
                    TreeNode parentNode = currentNode.Parent;

                    string folderPath = "";

                    FolderInfo currentNodeTag = currentNode.Tag as FolderInfo;
                    if (currentNodeTag != null)
                    {
                        folderPath = currentNodeTag.FolderPath;
                    }

                    if (!Directory.Exists(folderPath) && parentNode != null)
                    {
                        int fileIndex = 0;

                        FolderInfo currentNodeTag2 = currentNode.Tag as FolderInfo;
                        if (currentNodeTag2 != null)
                        {
                            fileIndex = currentNodeTag2.Index;
                        }

                        int folderIndex = 0;

                        FolderInfo parentNodeTag = parentNode.Tag as FolderInfo;
                        if (parentNodeTag != null)
                        {
                            folderIndex = parentNodeTag.Index;
                        }
                        
                        wavindextxt.Text = $"{folderIndex},{fileIndex}";
                        string parentPath = "";
                        FolderInfo parentNodeTag2 = parentNode.Tag as FolderInfo;
                        if (parentNodeTag2 != null)
                        {
                            parentPath = parentNodeTag2.FolderPath;
                        }

                        // Splits on both separators so the last segment is the folder name,
                        // whichever separator the path uses.
                        string[] pathparts = parentPath.Split('\\', '/');
                        InstrumentTxt.Text = $"{folderIndex},{pathparts[pathparts.Length - 1]}";
                        // Throws FormatException if playtimetxt does not hold a number in the
                        // current culture.
                        float playtime = float.Parse(playtimetxt.Text);
                        // Runs on the thread pool so the UI thread is not held while PlayWav waits
                        // out the play time.
                        Task.Run(() => PlayWav(folderIndex, fileIndex, playtime));
                    }
                }
            }
        }
        /// <summary>
        /// Waits for playsemaphore, so samples play one after another and later calls queue.
        /// Indexes at or beyond the list sizes are skipped without a message. Read or decode
        /// failures are reported on the UI thread.
        /// </summary>
        private async void PlayWav2(int folderIndex, int index, float playTimeMs)
        {
            await playsemaphore.WaitAsync();

            try
            {
                if (folderIndex < wavFiles.Count && index < wavFiles[folderIndex].Count)
                {
                    try
                    {
                        // The whole file is read into memory, so the reader works on the in-memory
                        // copy rather than on the file. A file that cannot be read or decoded is
                        // reported below.
                        MemoryStream memoryStream = CopyToMemoryStream(wavFiles[folderIndex][index]);

                        WaveStream waveStream = null;
                        if (!wavFiles[folderIndex][index].EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                        {
                            waveStream = new Mp3FileReader(memoryStream);
                        }
                        else
                        {
                            waveStream = new WaveFileReader(memoryStream);
                        }

                        // The sample plays for exactly playTimeMs whatever its own length. A
                        // longer sample is cut off by Stop, and a shorter one leaves silence until
                        // the delay ends. Because the semaphore is held throughout, the next
                        // queued sample waits for the full time.
                        using (waveStream)
                        using (WaveOutEvent waveOut = new WaveOutEvent())
                        {
                            waveOut.Init(waveStream);
                            waveOut.Volume = volume;
                            waveOut.Play();
                            await Task.Delay((int)playTimeMs);
                            waveOut.Stop();
                        }
                        // Recorded only after the sample has played without an exception.
                        RecordProcess(folderIndex + "," + index);
                    }
                    catch (Exception ex)
                    {
                        // This method does not run on the UI thread, so errortxt is updated
                        // through Invoke.
                        this.Invoke(new Action(() =>
                        {
                            errortxt.AppendText(ex.Message);
                        }));

                    }
                }
            }
            finally
            {
                playsemaphore.Release();
            }
        }

        /// <summary>
        /// Looks up the path first, so indexes out of range throw here before any thread starts.
        /// PlayWav2 is async void, so the new thread finishes at its first await that does not
        /// complete at once. Join therefore returns once playback has started, or once the call is
        /// waiting on the semaphore, and this task then completes about playTimeMs later.
        /// </summary>
        private async Task PlayWav(int folderIndex, int index, float playTimeMs)
        {
            var paly = wavFiles[folderIndex][index];
            Thread thread = new Thread(() => PlayWav2(folderIndex, index, playTimeMs));
            thread.Start();
            thread.Join();
            await Task.Delay((int)playTimeMs);

            if (thread!=null)
            if (thread.IsAlive)
            {
              thread.Abort(); 
            }
            
        }
        /// <summary>
        /// The whole file is loaded at once, so memory use equals the file size for as long as the
        /// sample plays.
        /// </summary>
        private MemoryStream CopyToMemoryStream(string filePath)
        {
            byte[] fileBytes = System.IO.File.ReadAllBytes(filePath);
            return new MemoryStream(fileBytes);
        }
        /// <summary>
        /// The note value drives the play time, so any change recomputes it.
        /// </summary>
        private void NotetrackBar1_ValueChanged(object sender, EventArgs e)
        {
            notevalueTxt.Text = NotetrackBar1.Value.ToString();
            playtimeprocess();
        }
        private void BpmtrackBar1_ValueChanged(object sender, EventArgs e)
        {
            bpmtxt.Text = BpmtrackBar1.Value.ToString();
            // Integer division: 250 BPM gives 240 ms, and 70 BPM gives 857 ms because the fraction
            // is dropped.
            bpmintervaltxt.Text = (60000 / BpmtrackBar1.Value).ToString();
            playtimeprocess();
        }
        /// <summary>
        /// Returns early while these controls are still null, for example if a trackbar raises
        /// ValueChanged before every control exists. The play time is the beat interval times 4
        /// divided by the note value, in integer math: a 240 ms interval with note value 3 gives
        /// 960/3 = 320 ms. A note value of 0 throws DivideByZeroException, and non-numeric interval
        /// text throws FormatException.
        /// </summary>
        private void playtimeprocess()
        {
            if (NotetrackBar1 == null)
                return;
            if (notevalueTxt == null)
                return;
            notevalueTxt.Text = NotetrackBar1.Value.ToString();
            playtimetxt.Text = (int.Parse(bpmintervaltxt.Text)*4/NotetrackBar1.Value).ToString();
            noteplaytime = float.Parse(playtimetxt.Text);
        }


        private void VolumetrackBar1_ValueChanged(object sender, EventArgs e)
        {
            if (VolumetrackBar1 != null)
                if (volumetxt != null)
                {
                    // A trackbar value of 75 gives a volume of 0.75.
                    volume = VolumetrackBar1.Value / 100f;
                    volumetxt.Text = volume.ToString();
                }
        }      

        /// <summary>
        /// Stops and disposes any previous timer so two timers never tick at once. It then creates
        /// a new, unstarted timer with the current beat interval and resets the measure to 10
        /// beats. Ticking begins only when the Start button is pressed.
        /// </summary>
        private void MetPrepareBtn_Click(object sender, EventArgs e)
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
            }
            timer = new System.Timers.Timer();
            timer.Interval = 30;
            timer.Interval = int.Parse(bpmintervaltxt.Text);
            // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why Timer_Tick
            // reaches the controls through Invoke.
            timer.Elapsed += Timer_Tick;
            metronomebittrackbar1.Value = 10;
            MetPrepareBtn.Enabled = false;
            MetStartBtn.Enabled = true;
        }

        /// <summary>
        /// Toggles the prepared timer on and off; it does nothing until MetPrepareBtn has created a
        /// timer.
        /// </summary>
        private void MetStartBtn_Click(object sender, EventArgs e)
        {
            if (timer != null)
            {
                if (timer.Enabled == false)
                {
                    MetStartBtn.Text = "Stop";
                    timer.Start();
                }
                else
                {
                    MetStartBtn.Text = "Start";
                    timer.Stop();
                }
                
            }
                
        }

        private void metronomebittrackbar1_ValueChanged(object sender, EventArgs e)
        {
            if (metronomebittrackbar1 != null)
            {
                // Rebuilding the panel changes how many beats Timer_Tick counts before it wraps to
                // the first beat.
                NumRadioButtons = metronomebittrackbar1.Value;
                metronometxt3.Text = NumRadioButtons.ToString();
                MetronomePanel();
            }
        }
        /// <summary>
        /// Lays out one radio button per beat: indexes 0 to 5 go on the first row at y=10, and the
        /// rest share a second row at y=30. For example, index 7 sits at x = 10 + (7 - 6) * 25 =
        /// 35. Because all of them sit in one panel, checking one clears the others.
        /// </summary>
        private void MetronomePanel()
        {
            Metpanel1.Controls.Clear();
            for (int i = 0; i < NumRadioButtons; i++)
            {
                int x = 10 + i * 25;
                int y = 10;
                if (i > 5)
                {
                    x = 10 + (i-6) * 25;
                    y = 30;
                }
                if (i == 0)
                {
                    CustomRadioButton rb = new CustomRadioButton();
                    rb.Text = "";
                    rb.Name = $"radioButton{i}";
                    rb.Anchor = AnchorStyles.Top;
                    rb.AutoSize = true;
                    rb.Location = new System.Drawing.Point(x ,y);
                  Metpanel1.Controls.Add(rb);
                }
                else
                {
                    System.Windows.Forms.RadioButton rb = new System.Windows.Forms.RadioButton();
                    rb.Text = "";
                    rb.Name = $"radioButton{i}";
                    rb.Anchor = AnchorStyles.Top;
                    rb.AutoSize = true;
                    rb.Location = new System.Drawing.Point(x, y);

                    Metpanel1.Controls.Add(rb);

                }
                               
            }
            
        }

        /// <summary>
        /// Runs on a thread-pool thread. On every tick it rereads the interval and both beat
        /// samples on the UI thread, so edits take effect at the next tick. It also shows the
        /// measured gap and real BPM, advances the highlighted beat, and starts the matching sample
        /// without waiting for it.
        /// </summary>
        void Timer_Tick(object sender, EventArgs e)
        {
            
            DateTime currentTimeofday = DateTime.Now;
            TimeSpan currentTime = currentTimeofday.TimeOfDay;
            try
            {
                this.Invoke(new Action(() =>
                {

                    if (timer != null)
                        timer.Interval = int.Parse(bpmintervaltxt.Text);
                    beatFolderIndex = int.Parse(metronometxt1.Text.Split(',')[0]);
                    beatFileIndex = int.Parse(metronometxt1.Text.Split(',')[1]);
                    firstBeatFolderIndex = int.Parse(metronometxt2.Text.Split(',')[0]);
                    firstBeatFileIndex = int.Parse(metronometxt2.Text.Split(',')[1]);
                    beatplaytime = float.Parse(bpmintervaltxt.Text);


                    if (lastElapsedTime != null)
                    {
                        // Measures the actual gap since the previous tick in whole milliseconds,
                        // so a 240 ms gap shows 60000/240 = 250 real BPM.
                        TimeSpan elapsed = currentTime - lastElapsedTime;
                        elapsedtxt.Text = ((int)elapsed.TotalMilliseconds).ToString();
                        RealBpmtxt.Text = (60000 / (int)elapsed.TotalMilliseconds).ToString();
                    }

                }));
            }
            catch(Exception ex)
            {
                this.Invoke(new Action(() =>
                {
                    errortxt.AppendText(ex.Message);

                }));

            }
            
            // Updated outside the try block, so the next gap is measured from this tick even when
            // parsing fails.
            lastElapsedTime = currentTime;
            
            // Wraps when the index reaches the beat count: with 4 beats the order is 0, 1, 2, 3,
            // 0.
            if (currentRadioIndex + 1 > NumRadioButtons)
            {
                currentRadioIndex = 0;
            }
            this.Invoke(new Action(() =>
            {
                (Metpanel1.Controls[currentRadioIndex] as System.Windows.Forms.RadioButton).Checked = true;
                 
                metronometxt3.Text = currentRadioIndex.ToString() + " / " + metronomebittrackbar1.Value.ToString();
            }));            
            if (Metmute.Checked == false)
            {
                // The first beat of each measure uses the sample from metronometxt2, and every
                // other beat uses the one from metronometxt1.
                if (currentRadioIndex > 0)
                {
                    // Playback is queued on the thread pool. Because PlayWav2 holds the semaphore
                    // for the full beat interval, each sample can start only after the previous
                    // one finishes.
                    Task.Run(() => PlayWav(beatFolderIndex, beatFileIndex, beatplaytime));
                }
                else
                {
                    Task.Run(() => PlayWav(firstBeatFolderIndex, firstBeatFileIndex, beatplaytime));
                };
            }
            

            currentRadioIndex++;
        }

        private void AddColumnBtn_Click(object sender, EventArgs e)
        {
            // Enables the notes-to-sheet button, then prepares dataNotesGrid1 and adds a column to
            // it.
            NotesToExcelBtn.Enabled = true;
            initializingGrid(this.dataNotesGrid1, "none");
            GridAddColumn(this.dataNotesGrid1, "none");
        }
    }

}
