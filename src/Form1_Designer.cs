namespace WinFormsApp1
{
    partial class Form1
    {

        /// <summary>
        /// KeyPreview lets Form1_KeyDown see key presses before the focused control. The notes grid
        /// is also ReadOnly because Mono's grid starts editing on letter keys (Ctrl+C/V/Z too)
        /// whatever its EditMode; its cells are only ever written by code.
        /// </summary>
        private void InitializeComponent()
        {

            wavtree = new TreeView();
            folderbtn = new Button();
            wavindextxt = new TextBox();
            label1 = new Label();
            InstrumentTxt = new TextBox();
            playtimetxt = new TextBox();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            adbtn = new Button();
            adpictureBox2 = new PictureBox();
            reverseplaybtn = new Button();
            button1 = new Button();
            textBox1 = new TextBox();
            pianoovercheckbox = new CheckBox();
            notestxt = new TextBox();
            ExceltoNotesbtn = new Button();
            NotesToExcelBtn = new Button();
            slicevaluetxt = new TextBox();
            slicebtn = new Button();
            sequence8 = new Label();
            sequence7 = new Label();
            sequence6 = new Label();
            sequence5 = new Label();
            sequence4 = new Label();
            sequence3 = new Label();
            sequence2 = new Label();
            sequence1 = new Label();
            button3 = new Button();
            sequenceshowtogglebtn = new Button();
            progressBar1 = new ProgressBar();
            PianoMuteCheckBox = new CheckBox();
            PrepareBtn = new Button();
            button2 = new Button();
            focusbtn = new Button();
            SoundDownBtn = new Button();
            UpgradeCheckBtn = new Button();
            replayBtn = new Button();
            intervaladjustBtn = new Button();
            datasheetEditText = new TextBox();
            label13 = new Label();
            label12 = new Label();
            SelRowsTxt = new TextBox();
            SelColsTxt = new TextBox();
            AddRowBtn = new Button();
            recBtn = new Button();
            delcolBtn = new Button();
            ExcelClearBtn = new Button();
            CovertInsttrumentBtn = new Button();
            LoadSetFromSelectBtn = new Button();
            ExceltoSetBtn = new Button();
            SettoExcelBtn = new Button();
            dataSetGrid2 = new DataGridView();
            CurrentLineTxt = new TextBox();
            PlayBtn = new Button();
            elapsedtxt = new TextBox();
            RealBpmtxt = new TextBox();
            Metpanel1 = new Panel();
            Metronome = new GroupBox();
            metronomebittrackbar1 = new TrackBar();
            metronometxt3 = new TextBox();
            MetStartBtn = new Button();
            MetPrepareBtn = new Button();
            Metmute = new CheckBox();
            metronometxt1 = new TextBox();
            metronometxt2 = new TextBox();
            label11 = new Label();
            label10 = new Label();
            settingtxt = new TextBox();
            dataNotesGrid1 = new DataGridView();
            AddColumnBtn = new Button();
            label6 = new Label();
            label5 = new Label();
            label8 = new Label();
            label7 = new Label();
            label9 = new Label();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            notevalueTxt = new TextBox();
            VolumetrackBar1 = new TrackBar();
            BpmtrackBar1 = new TrackBar();
            NotetrackBar1 = new TrackBar();
            bpmtxt = new TextBox();
            volumetxt = new TextBox();
            bpmintervaltxt = new TextBox();
            errortxt = new RichTextBox();
            tabPage2 = new TabPage();
            drawstaffcheckbox = new CheckBox();
            label25 = new Label();
            flyingspdtxt = new TextBox();
            label24 = new Label();
            highalphatxt = new TextBox();
            highlightBox = new TextBox();
            highlightcomboBox = new ComboBox();
            NoteslabelcheckBox = new CheckBox();
            adjustintervalcheckBox = new CheckBox();
            pianopresscheckBox = new CheckBox();
            FlyingcheckBox = new CheckBox();
            reverseplaybtn2 = new Button();
            notecntofpagetxt = new TextBox();
            prevsheetbtn = new Button();
            nextsheetbnt = new Button();
            soundcheck = new CheckBox();
            label23 = new Label();
            basenotestxt = new TextBox();
            firstslicetxt = new TextBox();
            richTextBox1 = new RichTextBox();
            label22 = new Label();
            playnotesonlybtn = new Button();
            slicenumtxt = new TextBox();
            notestarttxt = new TextBox();
            notestartxtxt = new TextBox();
            notepaddingtxt = new TextBox();
            overstafflinetxt = new TextBox();
            label17 = new Label();
            label18 = new Label();
            label14 = new Label();
            label21 = new Label();
            label19 = new Label();
            notepaddinlabel = new Label();
            label16 = new Label();
            noteheadsizetxt = new TextBox();
            deletecolbtn = new Button();
            drawnotesbtn = new Button();
            pictureBox1 = new PictureBox();
            bringbtn = new Button();
            datanote1_2 = new DataGridView();
            tabPage3 = new TabPage();
            label26 = new Label();
            octavelimittxt = new TextBox();
            setloadbtn = new Button();
            setsavebtn = new Button();
            setshrotcutkeytxt = new TextBox();
            shortcutclearbtn = new Button();
            shortcutadjustbtn = new Button();
            setingmsgrichTextBox = new RichTextBox();
            shrotcutrichTextBox = new RichTextBox();
            shortcutgridindextxt = new TextBox();
            Key_matching_prepare_btn = new Button();
            dataGridshrotcutView = new DataGridView();
            COREALABEL = new Label();
            SamickPianoLabel = new Label();
            YamahaPianoLabel = new Label();
            label15 = new Label();
            keyboardsettxt = new TextBox();
            label20 = new Label();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)adpictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataSetGrid2).BeginInit();
            Metronome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)metronomebittrackbar1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataNotesGrid1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)VolumetrackBar1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)BpmtrackBar1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NotetrackBar1).BeginInit();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)datanote1_2).BeginInit();
            tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridshrotcutView).BeginInit();
            SuspendLayout();
            // 
            // wavtree
            // 
            wavtree.Location = new Point(16, 44);
            wavtree.Name = "wavtree";
            wavtree.Size = new Size(312, 275);
            wavtree.TabIndex = 0;
            wavtree.AfterSelect += wavtree_AfterSelect;
            // 
            // folderbtn
            // 
            folderbtn.Location = new Point(16, 15);
            folderbtn.Name = "folderbtn";
            folderbtn.Size = new Size(75, 23);
            folderbtn.TabIndex = 1;
            folderbtn.Text = "folder";
            folderbtn.UseVisualStyleBackColor = true;
            folderbtn.Click += folderbtn_Click;
            // 
            // wavindextxt
            // 
            wavindextxt.Location = new Point(185, 15);
            wavindextxt.Name = "wavindextxt";
            wavindextxt.Size = new Size(61, 23);
            wavindextxt.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(115, 19);
            label1.Name = "label1";
            label1.Size = new Size(61, 15);
            label1.TabIndex = 3;
            label1.Text = "wav index";
            // 
            // InstrumentTxt
            // 
            InstrumentTxt.Location = new Point(582, 15);
            InstrumentTxt.Name = "InstrumentTxt";
            InstrumentTxt.Size = new Size(100, 23);
            InstrumentTxt.TabIndex = 4;
            // 
            // playtimetxt
            // 
            playtimetxt.Location = new Point(442, 15);
            playtimetxt.Name = "playtimetxt";
            playtimetxt.Size = new Size(36, 23);
            playtimetxt.TabIndex = 5;
            playtimetxt.Text = "300";
            // 
            // tabControl1
            // 
            tabControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Location = new Point(12, 12);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(1434, 607);
            tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(adbtn);
            tabPage1.Controls.Add(adpictureBox2);
            tabPage1.Controls.Add(reverseplaybtn);
            tabPage1.Controls.Add(button1);
            tabPage1.Controls.Add(textBox1);
            tabPage1.Controls.Add(pianoovercheckbox);
            tabPage1.Controls.Add(notestxt);
            tabPage1.Controls.Add(ExceltoNotesbtn);
            tabPage1.Controls.Add(NotesToExcelBtn);
            tabPage1.Controls.Add(slicevaluetxt);
            tabPage1.Controls.Add(slicebtn);
            tabPage1.Controls.Add(sequence8);
            tabPage1.Controls.Add(sequence7);
            tabPage1.Controls.Add(sequence6);
            tabPage1.Controls.Add(sequence5);
            tabPage1.Controls.Add(sequence4);
            tabPage1.Controls.Add(sequence3);
            tabPage1.Controls.Add(sequence2);
            tabPage1.Controls.Add(sequence1);
            tabPage1.Controls.Add(button3);
            tabPage1.Controls.Add(sequenceshowtogglebtn);
            tabPage1.Controls.Add(progressBar1);
            tabPage1.Controls.Add(PianoMuteCheckBox);
            tabPage1.Controls.Add(PrepareBtn);
            tabPage1.Controls.Add(button2);
            tabPage1.Controls.Add(focusbtn);
            tabPage1.Controls.Add(SoundDownBtn);
            tabPage1.Controls.Add(UpgradeCheckBtn);
            tabPage1.Controls.Add(replayBtn);
            tabPage1.Controls.Add(intervaladjustBtn);
            tabPage1.Controls.Add(datasheetEditText);
            tabPage1.Controls.Add(label13);
            tabPage1.Controls.Add(label12);
            tabPage1.Controls.Add(SelRowsTxt);
            tabPage1.Controls.Add(SelColsTxt);
            tabPage1.Controls.Add(AddRowBtn);
            tabPage1.Controls.Add(recBtn);
            tabPage1.Controls.Add(delcolBtn);
            tabPage1.Controls.Add(ExcelClearBtn);
            tabPage1.Controls.Add(CovertInsttrumentBtn);
            tabPage1.Controls.Add(LoadSetFromSelectBtn);
            tabPage1.Controls.Add(ExceltoSetBtn);
            tabPage1.Controls.Add(SettoExcelBtn);
            tabPage1.Controls.Add(dataSetGrid2);
            tabPage1.Controls.Add(CurrentLineTxt);
            tabPage1.Controls.Add(PlayBtn);
            tabPage1.Controls.Add(elapsedtxt);
            tabPage1.Controls.Add(RealBpmtxt);
            tabPage1.Controls.Add(Metpanel1);
            tabPage1.Controls.Add(Metronome);
            tabPage1.Controls.Add(settingtxt);
            tabPage1.Controls.Add(dataNotesGrid1);
            tabPage1.Controls.Add(AddColumnBtn);
            tabPage1.Controls.Add(label6);
            tabPage1.Controls.Add(label5);
            tabPage1.Controls.Add(label8);
            tabPage1.Controls.Add(label7);
            tabPage1.Controls.Add(label9);
            tabPage1.Controls.Add(label4);
            tabPage1.Controls.Add(label3);
            tabPage1.Controls.Add(label2);
            tabPage1.Controls.Add(notevalueTxt);
            tabPage1.Controls.Add(VolumetrackBar1);
            tabPage1.Controls.Add(BpmtrackBar1);
            tabPage1.Controls.Add(NotetrackBar1);
            tabPage1.Controls.Add(bpmtxt);
            tabPage1.Controls.Add(volumetxt);
            tabPage1.Controls.Add(bpmintervaltxt);
            tabPage1.Controls.Add(errortxt);
            tabPage1.Controls.Add(playtimetxt);
            tabPage1.Controls.Add(wavindextxt);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(InstrumentTxt);
            tabPage1.Controls.Add(wavtree);
            tabPage1.Controls.Add(folderbtn);
            tabPage1.Location = new Point(4, 24);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(1426, 579);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "tabPage1";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // adpictureBox2
            // 
            adpictureBox2.Location = new Point(840, 10);
            adpictureBox2.Name = "adpictureBox2";
            adpictureBox2.Size = new Size(242, 50);
            adpictureBox2.TabIndex = 61;
            adpictureBox2.TabStop = false;
            adpictureBox2.Click += adpictureBox2_Click;
            // 
            // reverseplaybtn
            // 
            reverseplaybtn.Location = new Point(840, 142);
            reverseplaybtn.Name = "reverseplaybtn";
            reverseplaybtn.Size = new Size(144, 23);
            reverseplaybtn.TabIndex = 60;
            reverseplaybtn.Text = "reverse play beta test";
            reverseplaybtn.UseVisualStyleBackColor = true;
            reverseplaybtn.Click += reverseplaybtn_Click;
            // 
            // button1
            // 
            button1.Location = new Point(726, 142);
            button1.Name = "button1";
            button1.Size = new Size(94, 23);
            button1.TabIndex = 59;
            button1.Text = "before prepare";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // textBox1
            // 
            textBox1.BackColor = Color.OrangeRed;
            textBox1.Location = new Point(97, 546);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(100, 23);
            textBox1.TabIndex = 58;
            textBox1.Text = "piano color pick";
            textBox1.MouseDown += textBox1_MouseDown;
            // 
            // pianoovercheckbox
            // 
            pianoovercheckbox.AutoSize = true;
            pianoovercheckbox.Checked = true;
            pianoovercheckbox.CheckState = CheckState.Checked;
            pianoovercheckbox.Location = new Point(203, 548);
            pianoovercheckbox.Name = "pianoovercheckbox";
            pianoovercheckbox.Size = new Size(123, 19);
            pianoovercheckbox.TabIndex = 57;
            pianoovercheckbox.Text = "piano mouse over";
            pianoovercheckbox.UseVisualStyleBackColor = true;
            pianoovercheckbox.CheckedChanged += pianoovercheckbox_CheckedChanged;
            // 
            // notestxt
            // 
            notestxt.Location = new Point(503, 70);
            notestxt.Multiline = true;
            notestxt.Name = "notestxt";
            notestxt.ScrollBars = ScrollBars.Vertical;
            notestxt.Size = new Size(704, 66);
            notestxt.TabIndex = 56;
            // 
            // ExceltoNotesbtn
            // 
            ExceltoNotesbtn.Location = new Point(726, 169);
            ExceltoNotesbtn.Name = "ExceltoNotesbtn";
            ExceltoNotesbtn.Size = new Size(59, 23);
            ExceltoNotesbtn.TabIndex = 55;
            ExceltoNotesbtn.Text = "▲data";
            ExceltoNotesbtn.UseVisualStyleBackColor = true;
            ExceltoNotesbtn.Click += ExceltoNotesBtn_Click;
            // 
            // NotesToExcelBtn
            // 
            NotesToExcelBtn.Location = new Point(503, 169);
            NotesToExcelBtn.Name = "NotesToExcelBtn";
            NotesToExcelBtn.Size = new Size(59, 23);
            NotesToExcelBtn.TabIndex = 55;
            NotesToExcelBtn.Text = "▼data";
            NotesToExcelBtn.UseVisualStyleBackColor = true;
            NotesToExcelBtn.Click += NotesToExcelBtn_Click;
            // 
            // slicevaluetxt
            // 
            slicevaluetxt.Location = new Point(1103, 141);
            slicevaluetxt.Name = "slicevaluetxt";
            slicevaluetxt.Size = new Size(31, 23);
            slicevaluetxt.TabIndex = 53;
            slicevaluetxt.Text = "4";
            // 
            // slicebtn
            // 
            slicebtn.Location = new Point(1140, 142);
            slicebtn.Name = "slicebtn";
            slicebtn.Size = new Size(67, 23);
            slicebtn.TabIndex = 52;
            slicebtn.Text = "slice_BTN";
            slicebtn.UseVisualStyleBackColor = true;
            slicebtn.Click += slicebtn_Click;
            // 
            // sequence8
            // 
            sequence8.AutoSize = true;
            sequence8.ForeColor = Color.Red;
            sequence8.Location = new Point(548, 136);
            sequence8.Name = "sequence8";
            sequence8.Size = new Size(14, 15);
            sequence8.TabIndex = 51;
            sequence8.Text = "8";
            // 
            // sequence7
            // 
            sequence7.AutoSize = true;
            sequence7.ForeColor = Color.Red;
            sequence7.Location = new Point(711, 136);
            sequence7.Name = "sequence7";
            sequence7.Size = new Size(14, 15);
            sequence7.TabIndex = 51;
            sequence7.Text = "7";
            // 
            // sequence6
            // 
            sequence6.AutoSize = true;
            sequence6.ForeColor = Color.Red;
            sequence6.Location = new Point(711, 167);
            sequence6.Name = "sequence6";
            sequence6.Size = new Size(14, 15);
            sequence6.TabIndex = 51;
            sequence6.Text = "6";
            // 
            // sequence5
            // 
            sequence5.AutoSize = true;
            sequence5.ForeColor = Color.Red;
            sequence5.Location = new Point(500, 224);
            sequence5.Name = "sequence5";
            sequence5.Size = new Size(14, 15);
            sequence5.TabIndex = 51;
            sequence5.Text = "5";
            // 
            // sequence4
            // 
            sequence4.AutoSize = true;
            sequence4.ForeColor = Color.Red;
            sequence4.Location = new Point(712, 182);
            sequence4.Name = "sequence4";
            sequence4.Size = new Size(14, 15);
            sequence4.TabIndex = 51;
            sequence4.Text = "4";
            // 
            // sequence3
            // 
            sequence3.AutoSize = true;
            sequence3.ForeColor = Color.Red;
            sequence3.Location = new Point(605, 180);
            sequence3.Name = "sequence3";
            sequence3.Size = new Size(14, 15);
            sequence3.TabIndex = 51;
            sequence3.Text = "3";
            // 
            // sequence2
            // 
            sequence2.AutoSize = true;
            sequence2.ForeColor = Color.Red;
            sequence2.Location = new Point(493, 139);
            sequence2.Name = "sequence2";
            sequence2.Size = new Size(14, 15);
            sequence2.TabIndex = 51;
            sequence2.Text = "2";
            // 
            // sequence1
            // 
            sequence1.AutoSize = true;
            sequence1.ForeColor = Color.Red;
            sequence1.Location = new Point(493, 174);
            sequence1.Name = "sequence1";
            sequence1.Size = new Size(14, 15);
            sequence1.TabIndex = 51;
            sequence1.Text = "1";
            // 
            // button3
            // 
            button3.Location = new Point(688, 15);
            button3.Name = "button3";
            button3.Size = new Size(75, 23);
            button3.TabIndex = 50;
            button3.Text = "button3";
            button3.UseVisualStyleBackColor = true;
            button3.Click += button3_Click_1;
            // 
            // sequenceshowtogglebtn
            // 
            sequenceshowtogglebtn.Location = new Point(711, 44);
            sequenceshowtogglebtn.Name = "sequenceshowtogglebtn";
            sequenceshowtogglebtn.Size = new Size(114, 23);
            sequenceshowtogglebtn.TabIndex = 49;
            sequenceshowtogglebtn.Text = "Sequence Show";
            sequenceshowtogglebtn.UseVisualStyleBackColor = true;
            sequenceshowtogglebtn.Click += sequenceshowtogglebtn_Click;
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(230, 273);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(800, 46);
            progressBar1.TabIndex = 48;
            progressBar1.Visible = false;
            // 
            // PianoMuteCheckBox
            // 
            PianoMuteCheckBox.AutoSize = true;
            PianoMuteCheckBox.Checked = true;
            PianoMuteCheckBox.CheckState = CheckState.Checked;
            PianoMuteCheckBox.Font = new Font("맑은 고딕", 9F);
            PianoMuteCheckBox.Location = new Point(334, 521);
            PianoMuteCheckBox.Margin = new Padding(0, 3, 0, 3);
            PianoMuteCheckBox.Name = "PianoMuteCheckBox";
            PianoMuteCheckBox.Size = new Size(88, 19);
            PianoMuteCheckBox.TabIndex = 47;
            PianoMuteCheckBox.Text = "Piano Mute";
            PianoMuteCheckBox.UseVisualStyleBackColor = true;
            // 
            // PrepareBtn
            // 
            PrepareBtn.Enabled = false;
            PrepareBtn.Location = new Point(503, 142);
            PrepareBtn.Name = "PrepareBtn";
            PrepareBtn.Size = new Size(59, 23);
            PrepareBtn.TabIndex = 45;
            PrepareBtn.Text = "Prepare";
            PrepareBtn.UseVisualStyleBackColor = true;
            PrepareBtn.Click += PrepareBtn_Click;
            // 
            // button2
            // 
            button2.Location = new Point(416, 518);
            button2.Name = "button2";
            button2.Size = new Size(81, 23);
            button2.TabIndex = 43;
            button2.Text = "Piano Make";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // focusbtn
            // 
            focusbtn.Location = new Point(334, 546);
            focusbtn.Name = "focusbtn";
            focusbtn.Size = new Size(163, 23);
            focusbtn.TabIndex = 42;
            focusbtn.Text = "for piano key focus";
            focusbtn.UseVisualStyleBackColor = true;
            focusbtn.Click += focusbtn_Click;
            // 
            // SoundDownBtn
            // 
            SoundDownBtn.Location = new Point(1085, 39);
            SoundDownBtn.Name = "SoundDownBtn";
            SoundDownBtn.Size = new Size(122, 23);
            SoundDownBtn.TabIndex = 41;
            SoundDownBtn.Text = "Sound Download";
            SoundDownBtn.UseVisualStyleBackColor = true;
            SoundDownBtn.Click += SoundDownBtn_Click;
            // 
            // UpgradeCheckBtn
            // 
            UpgradeCheckBtn.Location = new Point(1085, 10);
            UpgradeCheckBtn.Name = "UpgradeCheckBtn";
            UpgradeCheckBtn.Size = new Size(122, 23);
            UpgradeCheckBtn.TabIndex = 40;
            UpgradeCheckBtn.Text = "Upgrade Check";
            UpgradeCheckBtn.UseVisualStyleBackColor = true;
            UpgradeCheckBtn.Click += UpgradeCheckBtn_Click;
            // 
            // replayBtn
            // 
            replayBtn.Location = new Point(568, 142);
            replayBtn.Name = "replayBtn";
            replayBtn.Size = new Size(51, 23);
            replayBtn.TabIndex = 39;
            replayBtn.Text = "Replay";
            replayBtn.UseVisualStyleBackColor = true;
            replayBtn.Click += replayBtn_Click;
            // 
            // intervaladjustBtn
            // 
            intervaladjustBtn.Location = new Point(625, 142);
            intervaladjustBtn.Name = "intervaladjustBtn";
            intervaladjustBtn.Size = new Size(95, 23);
            intervaladjustBtn.TabIndex = 38;
            intervaladjustBtn.Text = "Interval Adjust";
            intervaladjustBtn.UseVisualStyleBackColor = true;
            intervaladjustBtn.Click += intervaladjustBtn_Click;
            // 
            // datasheetEditText
            // 
            datasheetEditText.Location = new Point(503, 198);
            datasheetEditText.Name = "datasheetEditText";
            datasheetEditText.Size = new Size(704, 23);
            datasheetEditText.TabIndex = 35;
            datasheetEditText.PreviewKeyDown += datasheetEditText_PreviewKeyDown;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(1063, 173);
            label13.Name = "label13";
            label13.Size = new Size(35, 15);
            label13.TabIndex = 34;
            label13.Text = "Rows";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(1000, 174);
            label12.Name = "label12";
            label12.Size = new Size(30, 15);
            label12.TabIndex = 34;
            label12.Text = "Cols";
            // 
            // SelRowsTxt
            // 
            SelRowsTxt.Location = new Point(1103, 169);
            SelRowsTxt.Name = "SelRowsTxt";
            SelRowsTxt.Size = new Size(29, 23);
            SelRowsTxt.TabIndex = 33;
            // 
            // SelColsTxt
            // 
            SelColsTxt.Location = new Point(1034, 169);
            SelColsTxt.Name = "SelColsTxt";
            SelColsTxt.Size = new Size(29, 23);
            SelColsTxt.TabIndex = 33;
            // 
            // AddRowBtn
            // 
            AddRowBtn.Location = new Point(932, 169);
            AddRowBtn.Name = "AddRowBtn";
            AddRowBtn.Size = new Size(67, 23);
            AddRowBtn.TabIndex = 32;
            AddRowBtn.Text = "Add Row";
            AddRowBtn.UseVisualStyleBackColor = true;
            AddRowBtn.Click += AddRowBtn_Click;
            // 
            // recBtn
            // 
            recBtn.ForeColor = Color.Crimson;
            recBtn.Location = new Point(694, 169);
            recBtn.Name = "recBtn";
            recBtn.Size = new Size(26, 23);
            recBtn.TabIndex = 31;
            recBtn.Text = "■";
            recBtn.UseVisualStyleBackColor = true;
            recBtn.Click += recBtn_Click;
            // 
            // delcolBtn
            // 
            delcolBtn.Location = new Point(842, 169);
            delcolBtn.Name = "delcolBtn";
            delcolBtn.Size = new Size(84, 23);
            delcolBtn.TabIndex = 30;
            delcolBtn.Text = "Del Column";
            delcolBtn.UseVisualStyleBackColor = true;
            delcolBtn.Click += delcolBtn_Click;
            // 
            // ExcelClearBtn
            // 
            ExcelClearBtn.Enabled = false;
            ExcelClearBtn.Location = new Point(791, 169);
            ExcelClearBtn.Name = "ExcelClearBtn";
            ExcelClearBtn.Size = new Size(45, 23);
            ExcelClearBtn.TabIndex = 30;
            ExcelClearBtn.Text = "Clear";
            ExcelClearBtn.UseVisualStyleBackColor = true;
            ExcelClearBtn.Click += ExcelClearBtn_Click;
            // 
            // CovertInsttrumentBtn
            // 
            CovertInsttrumentBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            CovertInsttrumentBtn.Location = new Point(1320, 6);
            CovertInsttrumentBtn.Name = "CovertInsttrumentBtn";
            CovertInsttrumentBtn.Size = new Size(100, 58);
            CovertInsttrumentBtn.TabIndex = 29;
            CovertInsttrumentBtn.Text = "Convert from selected soundset";
            CovertInsttrumentBtn.UseVisualStyleBackColor = true;
            CovertInsttrumentBtn.Click += CovertInsttrumentBtn_Click;
            // 
            // LoadSetFromSelectBtn
            // 
            LoadSetFromSelectBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            LoadSetFromSelectBtn.Location = new Point(1213, 6);
            LoadSetFromSelectBtn.Name = "LoadSetFromSelectBtn";
            LoadSetFromSelectBtn.Size = new Size(100, 58);
            LoadSetFromSelectBtn.TabIndex = 29;
            LoadSetFromSelectBtn.Text = "Load Set from selected soundset";
            LoadSetFromSelectBtn.UseVisualStyleBackColor = true;
            LoadSetFromSelectBtn.Click += LoadSetFromSelectBtn_Click;
            // 
            // ExceltoSetBtn
            // 
            ExceltoSetBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ExceltoSetBtn.Location = new Point(1321, 169);
            ExceltoSetBtn.Name = "ExceltoSetBtn";
            ExceltoSetBtn.Size = new Size(100, 23);
            ExceltoSetBtn.TabIndex = 28;
            ExceltoSetBtn.Text = "Update ▲";
            ExceltoSetBtn.UseVisualStyleBackColor = true;
            ExceltoSetBtn.Click += ExceltoSetBtn_Click;
            // 
            // SettoExcelBtn
            // 
            SettoExcelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SettoExcelBtn.Location = new Point(1213, 169);
            SettoExcelBtn.Name = "SettoExcelBtn";
            SettoExcelBtn.Size = new Size(100, 23);
            SettoExcelBtn.TabIndex = 28;
            SettoExcelBtn.Text = "Set to ▼";
            SettoExcelBtn.UseVisualStyleBackColor = true;
            SettoExcelBtn.Click += SettoExcelBtn_Click;
            // 
            // dataSetGrid2
            // 
            dataSetGrid2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            dataSetGrid2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataSetGrid2.Location = new Point(1213, 196);
            dataSetGrid2.Name = "dataSetGrid2";
            dataSetGrid2.Size = new Size(207, 373);
            dataSetGrid2.TabIndex = 27;
            // 
            // CurrentLineTxt
            // 
            CurrentLineTxt.Location = new Point(618, 169);
            CurrentLineTxt.Name = "CurrentLineTxt";
            CurrentLineTxt.Size = new Size(70, 23);
            CurrentLineTxt.TabIndex = 25;
            // 
            // PlayBtn
            // 
            PlayBtn.Enabled = false;
            PlayBtn.Location = new Point(568, 169);
            PlayBtn.Name = "PlayBtn";
            PlayBtn.Size = new Size(44, 23);
            PlayBtn.TabIndex = 24;
            PlayBtn.Text = "Play";
            PlayBtn.UseVisualStyleBackColor = true;
            PlayBtn.Click += PlayBtn_Click;
            // 
            // elapsedtxt
            // 
            elapsedtxt.Location = new Point(416, 488);
            elapsedtxt.Name = "elapsedtxt";
            elapsedtxt.Size = new Size(81, 23);
            elapsedtxt.TabIndex = 21;
            // 
            // RealBpmtxt
            // 
            RealBpmtxt.Location = new Point(334, 488);
            RealBpmtxt.Name = "RealBpmtxt";
            RealBpmtxt.Size = new Size(76, 23);
            RealBpmtxt.TabIndex = 20;
            // 
            // Metpanel1
            // 
            Metpanel1.Location = new Point(334, 429);
            Metpanel1.Name = "Metpanel1";
            Metpanel1.Size = new Size(163, 53);
            Metpanel1.TabIndex = 19;
            // 
            // Metronome
            // 
            Metronome.Controls.Add(metronomebittrackbar1);
            Metronome.Controls.Add(metronometxt3);
            Metronome.Controls.Add(MetStartBtn);
            Metronome.Controls.Add(MetPrepareBtn);
            Metronome.Controls.Add(Metmute);
            Metronome.Controls.Add(metronometxt1);
            Metronome.Controls.Add(metronometxt2);
            Metronome.Controls.Add(label11);
            Metronome.Controls.Add(label10);
            Metronome.Location = new Point(334, 251);
            Metronome.Name = "Metronome";
            Metronome.Size = new Size(163, 172);
            Metronome.TabIndex = 18;
            Metronome.TabStop = false;
            Metronome.Text = "Metronome";
            // 
            // metronomebittrackbar1
            // 
            metronomebittrackbar1.Location = new Point(6, 121);
            metronomebittrackbar1.Maximum = 12;
            metronomebittrackbar1.Minimum = 1;
            metronomebittrackbar1.Name = "metronomebittrackbar1";
            metronomebittrackbar1.Size = new Size(151, 45);
            metronomebittrackbar1.TabIndex = 7;
            metronomebittrackbar1.Value = 2;
            metronomebittrackbar1.ValueChanged += metronomebittrackbar1_ValueChanged;
            // 
            // metronometxt3
            // 
            metronometxt3.Location = new Point(6, 91);
            metronometxt3.Name = "metronometxt3";
            metronometxt3.Size = new Size(70, 23);
            metronometxt3.TabIndex = 6;
            // 
            // MetStartBtn
            // 
            MetStartBtn.Enabled = false;
            MetStartBtn.Location = new Point(82, 92);
            MetStartBtn.Name = "MetStartBtn";
            MetStartBtn.Size = new Size(75, 23);
            MetStartBtn.TabIndex = 5;
            MetStartBtn.Text = "Start";
            MetStartBtn.UseVisualStyleBackColor = true;
            MetStartBtn.Click += MetStartBtn_Click;
            // 
            // MetPrepareBtn
            // 
            MetPrepareBtn.Location = new Point(81, 63);
            MetPrepareBtn.Name = "MetPrepareBtn";
            MetPrepareBtn.Size = new Size(75, 23);
            MetPrepareBtn.TabIndex = 4;
            MetPrepareBtn.Text = "Prepare";
            MetPrepareBtn.UseVisualStyleBackColor = true;
            MetPrepareBtn.Click += MetPrepareBtn_Click;
            // 
            // Metmute
            // 
            Metmute.AutoSize = true;
            Metmute.Location = new Point(6, 66);
            Metmute.Name = "Metmute";
            Metmute.Size = new Size(54, 19);
            Metmute.TabIndex = 3;
            Metmute.Text = "mute";
            Metmute.UseVisualStyleBackColor = true;
            // 
            // metronometxt1
            // 
            metronometxt1.Location = new Point(82, 34);
            metronometxt1.Name = "metronometxt1";
            metronometxt1.Size = new Size(74, 23);
            metronometxt1.TabIndex = 2;
            metronometxt1.Text = "2,3";
            // 
            // metronometxt2
            // 
            metronometxt2.Location = new Point(6, 34);
            metronometxt2.Name = "metronometxt2";
            metronometxt2.Size = new Size(70, 23);
            metronometxt2.TabIndex = 2;
            metronometxt2.Text = "2,0";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(82, 19);
            label11.Name = "label11";
            label11.Size = new Size(21, 15);
            label11.TabIndex = 1;
            label11.Text = "Bit";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(6, 19);
            label10.Name = "label10";
            label10.Size = new Size(47, 15);
            label10.TabIndex = 0;
            label10.Text = "First bit";
            // 
            // settingtxt
            // 
            settingtxt.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            settingtxt.Location = new Point(1213, 70);
            settingtxt.Multiline = true;
            settingtxt.Name = "settingtxt";
            settingtxt.ScrollBars = ScrollBars.Vertical;
            settingtxt.Size = new Size(207, 95);
            settingtxt.TabIndex = 17;
            // 
            // dataNotesGrid1
            // 
            dataNotesGrid1.AccessibleRole = AccessibleRole.None;
            dataNotesGrid1.AllowDrop = true;
            dataNotesGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataNotesGrid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataNotesGrid1.EditMode = DataGridViewEditMode.EditProgrammatically;
            dataNotesGrid1.ReadOnly = true;
            dataNotesGrid1.Location = new Point(503, 224);
            dataNotesGrid1.Name = "dataNotesGrid1";
            dataNotesGrid1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataNotesGrid1.Size = new Size(704, 343);
            dataNotesGrid1.TabIndex = 16;
            dataNotesGrid1.CellBeginEdit += dataNotesGrid1_CellBeginEdit;
            dataNotesGrid1.SelectionChanged += dataNotesGrid1_SelectionChanged;
            dataNotesGrid1.Enter += dataNotesGrid1_Enter;
            dataNotesGrid1.Leave += dataNotesGrid1_Leave;
            dataNotesGrid1.MouseDown += dataNotesGrid1_MouseDown;
            // 
            // AddColumnBtn
            // 
            AddColumnBtn.Location = new Point(503, 44);
            AddColumnBtn.Name = "AddColumnBtn";
            AddColumnBtn.Size = new Size(202, 23);
            AddColumnBtn.TabIndex = 15;
            AddColumnBtn.Text = "Add sound Column";
            AddColumnBtn.UseVisualStyleBackColor = true;
            AddColumnBtn.Click += AddColumnBtn_Click;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(478, 101);
            label6.Name = "label6";
            label6.Size = new Size(23, 15);
            label6.TabIndex = 14;
            label6.Text = "ms";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(478, 18);
            label5.Name = "label5";
            label5.Size = new Size(23, 15);
            label5.TabIndex = 14;
            label5.Text = "ms";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(350, 177);
            label8.Name = "label8";
            label8.Size = new Size(70, 15);
            label8.TabIndex = 13;
            label8.Text = "Volume ctrl";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(350, 101);
            label7.Name = "label7";
            label7.Size = new Size(32, 15);
            label7.TabIndex = 13;
            label7.Text = "BPM";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(503, 21);
            label9.Name = "label9";
            label9.Size = new Size(73, 15);
            label9.TabIndex = 13;
            label9.Text = "sound Index";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(334, 18);
            label4.Name = "label4";
            label4.Size = new Size(65, 15);
            label4.TabIndex = 13;
            label4.Text = "Note value";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(415, 4);
            label3.Name = "label3";
            label3.Size = new Size(14, 15);
            label3.TabIndex = 12;
            label3.Text = "1";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(412, 6);
            label2.Name = "label2";
            label2.Size = new Size(22, 15);
            label2.TabIndex = 11;
            label2.Text = "___";
            // 
            // notevalueTxt
            // 
            notevalueTxt.Location = new Point(409, 21);
            notevalueTxt.Name = "notevalueTxt";
            notevalueTxt.Size = new Size(27, 23);
            notevalueTxt.TabIndex = 10;
            notevalueTxt.Text = "4";
            notevalueTxt.TextAlign = HorizontalAlignment.Center;
            // 
            // VolumetrackBar1
            // 
            VolumetrackBar1.Location = new Point(334, 200);
            VolumetrackBar1.Maximum = 100;
            VolumetrackBar1.Minimum = 1;
            VolumetrackBar1.Name = "VolumetrackBar1";
            VolumetrackBar1.Size = new Size(163, 45);
            VolumetrackBar1.TabIndex = 9;
            VolumetrackBar1.TickFrequency = 5;
            VolumetrackBar1.TickStyle = TickStyle.TopLeft;
            VolumetrackBar1.Value = 50;
            VolumetrackBar1.ValueChanged += VolumetrackBar1_ValueChanged;
            // 
            // BpmtrackBar1
            // 
            BpmtrackBar1.Location = new Point(334, 123);
            BpmtrackBar1.Maximum = 1000;
            BpmtrackBar1.Minimum = 60;
            BpmtrackBar1.Name = "BpmtrackBar1";
            BpmtrackBar1.Size = new Size(163, 45);
            BpmtrackBar1.TabIndex = 8;
            BpmtrackBar1.TickFrequency = 50;
            BpmtrackBar1.TickStyle = TickStyle.TopLeft;
            BpmtrackBar1.Value = 200;
            BpmtrackBar1.ValueChanged += BpmtrackBar1_ValueChanged;
            // 
            // NotetrackBar1
            // 
            NotetrackBar1.LargeChange = 2;
            NotetrackBar1.Location = new Point(334, 44);
            NotetrackBar1.Maximum = 32;
            NotetrackBar1.Minimum = 1;
            NotetrackBar1.Name = "NotetrackBar1";
            NotetrackBar1.Size = new Size(163, 45);
            NotetrackBar1.TabIndex = 7;
            NotetrackBar1.TickStyle = TickStyle.TopLeft;
            NotetrackBar1.Value = 4;
            NotetrackBar1.ValueChanged += NotetrackBar1_ValueChanged;
            // 
            // bpmtxt
            // 
            bpmtxt.Location = new Point(400, 98);
            bpmtxt.Name = "bpmtxt";
            bpmtxt.Size = new Size(36, 23);
            bpmtxt.TabIndex = 5;
            bpmtxt.Text = "200";
            // 
            // volumetxt
            // 
            volumetxt.Location = new Point(442, 174);
            volumetxt.Name = "volumetxt";
            volumetxt.Size = new Size(36, 23);
            volumetxt.TabIndex = 5;
            volumetxt.Text = "0.5";
            // 
            // bpmintervaltxt
            // 
            bpmintervaltxt.Location = new Point(442, 98);
            bpmintervaltxt.Name = "bpmintervaltxt";
            bpmintervaltxt.Size = new Size(36, 23);
            bpmintervaltxt.TabIndex = 5;
            bpmintervaltxt.Text = "300";
            // 
            // errortxt
            // 
            errortxt.Location = new Point(16, 325);
            errortxt.Name = "errortxt";
            errortxt.Size = new Size(312, 215);
            errortxt.TabIndex = 6;
            errortxt.Text = "";
            errortxt.TextChanged += errortxt_TextChanged;
            errortxt.MouseDoubleClick += errortxt_MouseDoubleClick;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(drawstaffcheckbox);
            tabPage2.Controls.Add(label25);
            tabPage2.Controls.Add(flyingspdtxt);
            tabPage2.Controls.Add(label24);
            tabPage2.Controls.Add(highalphatxt);
            tabPage2.Controls.Add(highlightBox);
            tabPage2.Controls.Add(highlightcomboBox);
            tabPage2.Controls.Add(NoteslabelcheckBox);
            tabPage2.Controls.Add(adjustintervalcheckBox);
            tabPage2.Controls.Add(pianopresscheckBox);
            tabPage2.Controls.Add(FlyingcheckBox);
            tabPage2.Controls.Add(reverseplaybtn2);
            tabPage2.Controls.Add(notecntofpagetxt);
            tabPage2.Controls.Add(prevsheetbtn);
            tabPage2.Controls.Add(nextsheetbnt);
            tabPage2.Controls.Add(soundcheck);
            tabPage2.Controls.Add(label23);
            tabPage2.Controls.Add(basenotestxt);
            tabPage2.Controls.Add(firstslicetxt);
            tabPage2.Controls.Add(richTextBox1);
            tabPage2.Controls.Add(label22);
            tabPage2.Controls.Add(playnotesonlybtn);
            tabPage2.Controls.Add(slicenumtxt);
            tabPage2.Controls.Add(notestarttxt);
            tabPage2.Controls.Add(notestartxtxt);
            tabPage2.Controls.Add(notepaddingtxt);
            tabPage2.Controls.Add(overstafflinetxt);
            tabPage2.Controls.Add(label17);
            tabPage2.Controls.Add(label18);
            tabPage2.Controls.Add(label14);
            tabPage2.Controls.Add(label21);
            tabPage2.Controls.Add(label19);
            tabPage2.Controls.Add(notepaddinlabel);
            tabPage2.Controls.Add(label16);
            tabPage2.Controls.Add(noteheadsizetxt);
            tabPage2.Controls.Add(deletecolbtn);
            tabPage2.Controls.Add(drawnotesbtn);
            tabPage2.Controls.Add(pictureBox1);
            tabPage2.Controls.Add(bringbtn);
            tabPage2.Controls.Add(datanote1_2);
            tabPage2.Location = new Point(4, 24);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(1426, 579);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "피아노악보";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // drawstaffcheckbox
            // 
            drawstaffcheckbox.AutoSize = true;
            drawstaffcheckbox.Location = new Point(395, 64);
            drawstaffcheckbox.Name = "drawstaffcheckbox";
            drawstaffcheckbox.Size = new Size(79, 19);
            drawstaffcheckbox.TabIndex = 34;
            drawstaffcheckbox.Text = "draw staff";
            drawstaffcheckbox.UseVisualStyleBackColor = true;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new Point(1142, 39);
            label25.Name = "label25";
            label25.Size = new Size(72, 15);
            label25.TabIndex = 33;
            label25.Text = "flying speed";
            // 
            // flyingspdtxt
            // 
            flyingspdtxt.Location = new Point(1036, 36);
            flyingspdtxt.Name = "flyingspdtxt";
            flyingspdtxt.Size = new Size(100, 23);
            flyingspdtxt.TabIndex = 32;
            flyingspdtxt.Text = "10";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new Point(1148, 85);
            label24.Name = "label24";
            label24.Size = new Size(45, 15);
            label24.TabIndex = 31;
            label24.Text = "Aplpha";
            // 
            // highalphatxt
            // 
            highalphatxt.Location = new Point(1142, 65);
            highalphatxt.Name = "highalphatxt";
            highalphatxt.Size = new Size(51, 23);
            highalphatxt.TabIndex = 30;
            highalphatxt.Text = "77";
            // 
            // highlightBox
            // 
            highlightBox.BackColor = Color.BlueViolet;
            highlightBox.Location = new Point(1036, 65);
            highlightBox.Name = "highlightBox";
            highlightBox.Size = new Size(100, 23);
            highlightBox.TabIndex = 29;
            highlightBox.Text = "Highlight Color";
            highlightBox.MouseDown += highlightBox_MouseDown;
            // 
            // highlightcomboBox
            // 
            highlightcomboBox.FormattingEnabled = true;
            highlightcomboBox.Items.AddRange(new object[] { "empty box", "fill box", "line" });
            highlightcomboBox.Location = new Point(909, 65);
            highlightcomboBox.Name = "highlightcomboBox";
            highlightcomboBox.Size = new Size(121, 23);
            highlightcomboBox.TabIndex = 28;
            highlightcomboBox.Text = "highlight shape";
            // 
            // NoteslabelcheckBox
            // 
            NoteslabelcheckBox.AutoSize = true;
            NoteslabelcheckBox.Location = new Point(599, 104);
            NoteslabelcheckBox.Name = "NoteslabelcheckBox";
            NoteslabelcheckBox.Size = new Size(89, 19);
            NoteslabelcheckBox.TabIndex = 27;
            NoteslabelcheckBox.Text = "Notes Label";
            NoteslabelcheckBox.UseVisualStyleBackColor = true;
            // 
            // adjustintervalcheckBox
            // 
            adjustintervalcheckBox.AutoSize = true;
            adjustintervalcheckBox.Location = new Point(490, 104);
            adjustintervalcheckBox.Name = "adjustintervalcheckBox";
            adjustintervalcheckBox.Size = new Size(103, 19);
            adjustintervalcheckBox.TabIndex = 26;
            adjustintervalcheckBox.Text = "Adjust interval";
            adjustintervalcheckBox.UseVisualStyleBackColor = true;
            // 
            // pianopresscheckBox
            // 
            pianopresscheckBox.AutoSize = true;
            pianopresscheckBox.Checked = true;
            pianopresscheckBox.CheckState = CheckState.Checked;
            pianopresscheckBox.Location = new Point(395, 104);
            pianopresscheckBox.Name = "pianopresscheckBox";
            pianopresscheckBox.Size = new Size(87, 19);
            pianopresscheckBox.TabIndex = 25;
            pianopresscheckBox.Text = "Piano Press";
            pianopresscheckBox.UseVisualStyleBackColor = true;
            // 
            // FlyingcheckBox
            // 
            FlyingcheckBox.AutoSize = true;
            FlyingcheckBox.Location = new Point(395, 84);
            FlyingcheckBox.Name = "FlyingcheckBox";
            FlyingcheckBox.Size = new Size(82, 19);
            FlyingcheckBox.TabIndex = 24;
            FlyingcheckBox.Text = "Flying Box";
            FlyingcheckBox.UseVisualStyleBackColor = true;
            // 
            // reverseplaybtn2
            // 
            reverseplaybtn2.Location = new Point(476, 64);
            reverseplaybtn2.Name = "reverseplaybtn2";
            reverseplaybtn2.Size = new Size(156, 23);
            reverseplaybtn2.TabIndex = 23;
            reverseplaybtn2.Text = "Reverse Play";
            reverseplaybtn2.UseVisualStyleBackColor = true;
            reverseplaybtn2.Click += reverseplaybtn2_Click;
            // 
            // notecntofpagetxt
            // 
            notecntofpagetxt.Location = new Point(803, 65);
            notecntofpagetxt.Name = "notecntofpagetxt";
            notecntofpagetxt.Size = new Size(100, 23);
            notecntofpagetxt.TabIndex = 22;
            // 
            // prevsheetbtn
            // 
            prevsheetbtn.Location = new Point(722, 64);
            prevsheetbtn.Name = "prevsheetbtn";
            prevsheetbtn.Size = new Size(75, 23);
            prevsheetbtn.TabIndex = 21;
            prevsheetbtn.Text = "prev page";
            prevsheetbtn.UseVisualStyleBackColor = true;
            prevsheetbtn.Click += prevsheetbtn_Click;
            // 
            // nextsheetbnt
            // 
            nextsheetbnt.Location = new Point(641, 64);
            nextsheetbnt.Name = "nextsheetbnt";
            nextsheetbnt.Size = new Size(75, 23);
            nextsheetbnt.TabIndex = 21;
            nextsheetbnt.Text = "next page";
            nextsheetbnt.UseVisualStyleBackColor = true;
            nextsheetbnt.Click += nextsheetbnt_Click;
            // 
            // soundcheck
            // 
            soundcheck.AutoSize = true;
            soundcheck.Checked = true;
            soundcheck.CheckState = CheckState.Checked;
            soundcheck.Location = new Point(395, 43);
            soundcheck.Name = "soundcheck";
            soundcheck.Size = new Size(59, 19);
            soundcheck.TabIndex = 20;
            soundcheck.Text = "sound";
            soundcheck.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new Point(1199, 68);
            label23.Name = "label23";
            label23.Size = new Size(115, 15);
            label23.TabIndex = 19;
            label23.Text = "base notes mulitiple";
            // 
            // basenotestxt
            // 
            basenotestxt.Location = new Point(1320, 65);
            basenotestxt.Name = "basenotestxt";
            basenotestxt.Size = new Size(100, 23);
            basenotestxt.TabIndex = 18;
            basenotestxt.Text = "2";
            // 
            // firstslicetxt
            // 
            firstslicetxt.Location = new Point(1320, 36);
            firstslicetxt.Name = "firstslicetxt";
            firstslicetxt.Size = new Size(100, 23);
            firstslicetxt.TabIndex = 17;
            firstslicetxt.Text = "3";
            // 
            // richTextBox1
            // 
            richTextBox1.Location = new Point(6, 347);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new Size(377, 226);
            richTextBox1.TabIndex = 16;
            richTextBox1.Text = "";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new Point(690, 105);
            label22.Name = "label22";
            label22.Size = new Size(730, 15);
            label22.TabIndex = 15;
            label22.Text = "일단 후딱 업데이트 해봅니다. 요청사항 이메일로 보내주세요 feedback@mail.example   여러화음 처리 마디 정리 내추럴(♮) 등이 미완입니다";
            // 
            // playnotesonlybtn
            // 
            playnotesonlybtn.Location = new Point(476, 39);
            playnotesonlybtn.Name = "playnotesonlybtn";
            playnotesonlybtn.Size = new Size(156, 23);
            playnotesonlybtn.TabIndex = 13;
            playnotesonlybtn.Text = "play notes only";
            playnotesonlybtn.UseVisualStyleBackColor = true;
            playnotesonlybtn.Click += playnotesonlybtn_Click;
            // 
            // slicenumtxt
            // 
            slicenumtxt.Location = new Point(1320, 6);
            slicenumtxt.Name = "slicenumtxt";
            slicenumtxt.Size = new Size(100, 23);
            slicenumtxt.TabIndex = 12;
            slicenumtxt.Text = "8";
            // 
            // notestarttxt
            // 
            notestarttxt.Location = new Point(1120, 6);
            notestarttxt.Name = "notestarttxt";
            notestarttxt.Size = new Size(100, 23);
            notestarttxt.TabIndex = 10;
            notestarttxt.Text = "0";
            // 
            // notestartxtxt
            // 
            notestartxtxt.Location = new Point(924, 36);
            notestartxtxt.Name = "notestartxtxt";
            notestartxtxt.Size = new Size(100, 23);
            notestartxtxt.TabIndex = 9;
            notestartxtxt.Text = "100";
            // 
            // notepaddingtxt
            // 
            notepaddingtxt.Location = new Point(924, 6);
            notepaddingtxt.Name = "notepaddingtxt";
            notepaddingtxt.Size = new Size(100, 23);
            notepaddingtxt.TabIndex = 8;
            notepaddingtxt.Text = "30";
            // 
            // overstafflinetxt
            // 
            overstafflinetxt.Location = new Point(732, 36);
            overstafflinetxt.Name = "overstafflinetxt";
            overstafflinetxt.Size = new Size(100, 23);
            overstafflinetxt.TabIndex = 7;
            overstafflinetxt.Text = "2";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(641, 39);
            label17.Name = "label17";
            label17.Size = new Size(81, 15);
            label17.TabIndex = 6;
            label17.Text = "over staff size";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(838, 39);
            label18.Name = "label18";
            label18.Size = new Size(68, 15);
            label18.TabIndex = 6;
            label18.Text = "note start x";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(1255, 39);
            label14.Name = "label14";
            label14.Size = new Size(54, 15);
            label14.TabIndex = 6;
            label14.Text = "first slice";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new Point(1255, 9);
            label21.Name = "label21";
            label21.Size = new Size(59, 15);
            label21.TabIndex = 6;
            label21.Text = "slice num";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(1030, 9);
            label19.Name = "label19";
            label19.Size = new Size(91, 15);
            label19.TabIndex = 6;
            label19.Text = "note start index";
            // 
            // notepaddinlabel
            // 
            notepaddinlabel.AutoSize = true;
            notepaddinlabel.Location = new Point(838, 9);
            notepaddinlabel.Name = "notepaddinlabel";
            notepaddinlabel.Size = new Size(79, 15);
            notepaddinlabel.TabIndex = 6;
            notepaddinlabel.Text = "note padding";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(641, 10);
            label16.Name = "label16";
            label16.Size = new Size(85, 15);
            label16.TabIndex = 6;
            label16.Text = "note head size";
            // 
            // noteheadsizetxt
            // 
            noteheadsizetxt.Location = new Point(732, 7);
            noteheadsizetxt.Name = "noteheadsizetxt";
            noteheadsizetxt.Size = new Size(100, 23);
            noteheadsizetxt.TabIndex = 5;
            noteheadsizetxt.Text = "12";
            // 
            // deletecolbtn
            // 
            deletecolbtn.Location = new Point(476, 6);
            deletecolbtn.Name = "deletecolbtn";
            deletecolbtn.Size = new Size(75, 23);
            deletecolbtn.TabIndex = 4;
            deletecolbtn.Text = "del Colum";
            deletecolbtn.UseVisualStyleBackColor = true;
            deletecolbtn.Click += deletecolbtn_Click;
            // 
            // drawnotesbtn
            // 
            drawnotesbtn.Location = new Point(557, 6);
            drawnotesbtn.Name = "drawnotesbtn";
            drawnotesbtn.Size = new Size(75, 23);
            drawnotesbtn.TabIndex = 3;
            drawnotesbtn.Text = "draw notes";
            drawnotesbtn.UseVisualStyleBackColor = true;
            drawnotesbtn.Click += drawnotesbtn_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Point(389, 129);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(1031, 444);
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // 
            // bringbtn
            // 
            bringbtn.Location = new Point(389, 6);
            bringbtn.Name = "bringbtn";
            bringbtn.Size = new Size(81, 23);
            bringbtn.TabIndex = 1;
            bringbtn.Text = "bring notes";
            bringbtn.UseVisualStyleBackColor = true;
            bringbtn.Click += bringbtn_Click;
            // 
            // datanote1_2
            // 
            datanote1_2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            datanote1_2.Location = new Point(6, 6);
            datanote1_2.Name = "datanote1_2";
            datanote1_2.Size = new Size(377, 335);
            datanote1_2.TabIndex = 0;
            datanote1_2.CellMouseDoubleClick += datanote1_2_CellMouseDoubleClick;
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(label26);
            tabPage3.Controls.Add(octavelimittxt);
            tabPage3.Controls.Add(setloadbtn);
            tabPage3.Controls.Add(setsavebtn);
            tabPage3.Controls.Add(setshrotcutkeytxt);
            tabPage3.Controls.Add(shortcutclearbtn);
            tabPage3.Controls.Add(shortcutadjustbtn);
            tabPage3.Controls.Add(setingmsgrichTextBox);
            tabPage3.Controls.Add(shrotcutrichTextBox);
            tabPage3.Controls.Add(shortcutgridindextxt);
            tabPage3.Controls.Add(Key_matching_prepare_btn);
            tabPage3.Controls.Add(dataGridshrotcutView);
            tabPage3.Location = new Point(4, 24);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(1426, 579);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "키보드세팅";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new Point(9, 0);
            label26.Name = "label26";
            label26.Size = new Size(314, 15);
            label26.TabIndex = 11;
            label26.Text = "if you have more octave sound source change number 7";
            // 
            // octavelimittxt
            // 
            octavelimittxt.Location = new Point(9, 20);
            octavelimittxt.Name = "octavelimittxt";
            octavelimittxt.Size = new Size(38, 23);
            octavelimittxt.TabIndex = 10;
            octavelimittxt.Text = "7";
            // 
            // setloadbtn
            // 
            setloadbtn.Location = new Point(1100, 17);
            setloadbtn.Name = "setloadbtn";
            setloadbtn.Size = new Size(95, 23);
            setloadbtn.TabIndex = 9;
            setloadbtn.Text = "setting load";
            setloadbtn.UseVisualStyleBackColor = true;
            setloadbtn.Click += setloadbtn_Click;
            // 
            // setsavebtn
            // 
            setsavebtn.Location = new Point(1001, 17);
            setsavebtn.Name = "setsavebtn";
            setsavebtn.Size = new Size(93, 23);
            setsavebtn.TabIndex = 8;
            setsavebtn.Text = "setting save";
            setsavebtn.UseVisualStyleBackColor = true;
            setsavebtn.Click += setsavebtn_Click;
            // 
            // setshrotcutkeytxt
            // 
            setshrotcutkeytxt.Location = new Point(341, 19);
            setshrotcutkeytxt.Name = "setshrotcutkeytxt";
            setshrotcutkeytxt.Size = new Size(410, 23);
            setshrotcutkeytxt.TabIndex = 7;
            setshrotcutkeytxt.KeyDown += setshrotcutkeytxt_KeyDown;
            // 
            // shortcutclearbtn
            // 
            shortcutclearbtn.Location = new Point(888, 17);
            shortcutclearbtn.Name = "shortcutclearbtn";
            shortcutclearbtn.Size = new Size(107, 23);
            shortcutclearbtn.TabIndex = 6;
            shortcutclearbtn.Text = "clear shortcut";
            shortcutclearbtn.UseVisualStyleBackColor = true;
            shortcutclearbtn.Click += shortcutclearbtn_Click;
            // 
            // shortcutadjustbtn
            // 
            shortcutadjustbtn.Location = new Point(757, 17);
            shortcutadjustbtn.Name = "shortcutadjustbtn";
            shortcutadjustbtn.Size = new Size(125, 23);
            shortcutadjustbtn.TabIndex = 5;
            shortcutadjustbtn.Text = "shortcut adjust";
            shortcutadjustbtn.UseVisualStyleBackColor = true;
            shortcutadjustbtn.Click += shortcutadjustbtn_Click;
            // 
            // setingmsgrichTextBox
            // 
            setingmsgrichTextBox.Location = new Point(9, 260);
            setingmsgrichTextBox.Name = "setingmsgrichTextBox";
            setingmsgrichTextBox.Size = new Size(326, 306);
            setingmsgrichTextBox.TabIndex = 4;
            setingmsgrichTextBox.Text = "";
            // 
            // shrotcutrichTextBox
            // 
            shrotcutrichTextBox.Location = new Point(757, 46);
            shrotcutrichTextBox.Name = "shrotcutrichTextBox";
            shrotcutrichTextBox.Size = new Size(646, 520);
            shrotcutrichTextBox.TabIndex = 3;
            shrotcutrichTextBox.Text = "";
            // 
            // shortcutgridindextxt
            // 
            shortcutgridindextxt.Location = new Point(232, 19);
            shortcutgridindextxt.Name = "shortcutgridindextxt";
            shortcutgridindextxt.Size = new Size(100, 23);
            shortcutgridindextxt.TabIndex = 2;
            // 
            // Key_matching_prepare_btn
            // 
            Key_matching_prepare_btn.Location = new Point(53, 19);
            Key_matching_prepare_btn.Name = "Key_matching_prepare_btn";
            Key_matching_prepare_btn.Size = new Size(173, 23);
            Key_matching_prepare_btn.TabIndex = 1;
            Key_matching_prepare_btn.Text = "Key_matching_prepare_Next";
            Key_matching_prepare_btn.UseVisualStyleBackColor = true;
            Key_matching_prepare_btn.Click += Key_matching_prepare_btn_Click;
            // 
            // dataGridshrotcutView
            // 
            dataGridshrotcutView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridshrotcutView.Location = new Point(341, 46);
            dataGridshrotcutView.Name = "dataGridshrotcutView";
            dataGridshrotcutView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridshrotcutView.Size = new Size(410, 520);
            dataGridshrotcutView.TabIndex = 0;
            dataGridshrotcutView.CurrentCellChanged += dataGridshrotcutView_CurrentCellChanged;
            // 
            // COREALABEL
            // 
            COREALABEL.AutoSize = true;
            COREALABEL.Font = new Font("맑은 고딕", 15F);
            COREALABEL.Location = new Point(471, 4);
            COREALABEL.Name = "COREALABEL";
            COREALABEL.Size = new Size(221, 28);
            COREALABEL.TabIndex = 7;
            COREALABEL.Text = "WWW.PIANOAPP.EXAMPLE";
            COREALABEL.Click += COREALABEL_Click;
            // 
            // SamickPianoLabel
            // 
            SamickPianoLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            SamickPianoLabel.AutoSize = true;
            SamickPianoLabel.Font = new Font("맑은 고딕", 15F);
            SamickPianoLabel.Location = new Point(13, 913);
            SamickPianoLabel.Name = "SamickPianoLabel";
            SamickPianoLabel.Size = new Size(112, 28);
            SamickPianoLabel.TabIndex = 8;
            SamickPianoLabel.Text = "삼익피아노";
            SamickPianoLabel.Click += SamickPianoLabel_Click;
            // 
            // YamahaPianoLabel
            // 
            YamahaPianoLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            YamahaPianoLabel.AutoSize = true;
            YamahaPianoLabel.Font = new Font("맑은 고딕", 15F);
            YamahaPianoLabel.Location = new Point(219, 913);
            YamahaPianoLabel.Name = "YamahaPianoLabel";
            YamahaPianoLabel.Size = new Size(132, 28);
            YamahaPianoLabel.TabIndex = 8;
            YamahaPianoLabel.Text = "야마하피아노";
            YamahaPianoLabel.Click += YamahaPianoLabel_Click;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(226, 627);
            label15.Name = "label15";
            label15.Size = new Size(705, 30);
            label15.TabIndex = 9;
            label15.Text = "~ 1 왼손 옥타브 [ ] 오른손 옥타브 꼬이면 뒤바뀜 F1~F7 octa change    에러나 건의사항 feedback@mail.example 이메일을 남겨주세요\r\n" + "피아노 외 다른 악기(음원)을 고르고 피아노 메이크를 하시면 " + "하얀 건반에 해당 악기(음원)이 순서대로 배정(반복)됩니다....";
            // 
            // keyboardsettxt
            // 
            keyboardsettxt.Location = new Point(120, 639);
            keyboardsettxt.Name = "keyboardsettxt";
            keyboardsettxt.Size = new Size(100, 23);
            keyboardsettxt.TabIndex = 10;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(3, 642);
            label20.Name = "label20";
            label20.Size = new Size(111, 15);
            label20.TabIndex = 11;
            label20.Text = "건반에 배정된 악기";
            // 
            // adbtn
            // 
            adbtn.Location = new Point(769, 15);
            adbtn.Name = "adbtn";
            adbtn.Size = new Size(56, 23);
            adbtn.TabIndex = 62;
            adbtn.Text = "Ad";
            adbtn.UseVisualStyleBackColor = true;
            adbtn.Click += adbtn_Click;
            // 
            // Form1
            // 
            Font = new Font("Segoe UI", 9F);
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1458, 950);
            Controls.Add(label20);
            Controls.Add(keyboardsettxt);
            Controls.Add(label15);
            Controls.Add(YamahaPianoLabel);
            Controls.Add(SamickPianoLabel);
            Controls.Add(COREALABEL);
            Controls.Add(tabControl1);
            KeyPreview = true;
            Name = "Form1";
            Text = "Form1";
            Load += Form1_Load;
            KeyDown += Form1_KeyDown;
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)adpictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataSetGrid2).EndInit();
            Metronome.ResumeLayout(false);
            Metronome.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)metronomebittrackbar1).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataNotesGrid1).EndInit();
            ((System.ComponentModel.ISupportInitialize)VolumetrackBar1).EndInit();
            ((System.ComponentModel.ISupportInitialize)BpmtrackBar1).EndInit();
            ((System.ComponentModel.ISupportInitialize)NotetrackBar1).EndInit();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)datanote1_2).EndInit();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridshrotcutView).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

    }
}
