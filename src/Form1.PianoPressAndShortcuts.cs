/*
 * Turns note events into piano-key feedback and sample playback, and keeps the keyboard-shortcut
 * table. Pianopressprocess resolves a note to a "folder,file" sample pair and a piano button.
 * CreateObjectsAsync then either queues a falling block for the flyingboxes loop, which calls
 * pianoblink when the block reaches the key, or calls pianoblink at once. pianoblink starts
 * playback on its own thread, may draw and time the staff note, and flashes the key for a time
 * shortened by that measurement. The shortcut handlers record keys into dataGridshrotcutView,
 * build keyToButtonNameKeyboard from it, and save or load it as "shortcut.keys" lines of key,
 * button and recorded text.
 */
#pragma warning disable CA1416 // 플랫폼 호환성 유효성 검사
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NAudio.Wave;
using Path = System.IO.Path;
using System.Drawing;
using Timer = System.Windows.Forms.Timer;
using WinFormsApp1.notation;
using System.Diagnostics;
using WinFormsApp1.codes;
using System.Drawing.Drawing2D;
using static WinFormsApp1.notation.NoteParser;

namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
        // Flying notes
        public sealed class flyingbox
        {
            /// <summary>
            /// The key button that the block falls toward; its Top is the line where the sound
            /// starts and where the block is removed.
            /// </summary>
            public Control blinkcntrl;
            public Button _blinkBox;
            public int playtime;
            public int folderIndex;
            public int fileIndex;
            public int i;
            /// <summary>
            /// Set once the sound for this block has been started, so the animation loop triggers
            /// pianoblink only once per block even though the block stays in contact with the key
            /// for several frames.
            /// </summary>
            public bool played;
        }

        // Keyboard pressing processing functions
        private void Pianopressprocess(string noteposition,string octave, int cntofplaytime,string accidental, int i)
        {
            // While interrupt is set, incoming notes are dropped before any parsing, lookup or
            // playback happens.
            if (interrupt) { return; }

            // Base note length in milliseconds, read from the text box on every note; non-numeric
            // text makes int.Parse throw here.
            var playtime = int.Parse(playtimetxt.Text);
            // Counts of 0 or 1 keep the base length; larger counts multiply it, e.g. 200 with a
            // count of 3 gives 600.
            if (cntofplaytime > 1)
            {
                playtime = playtime * cntofplaytime;
            }

        
            // Column 2 of the row for this note, keyed by lower-case name plus accidental plus octave,
            // holds a "folder,file" sample pair. If the note is unknown or the cell is blank, it
            // falls back to "0,0" so the parse below always gets two fields.
            int buffernoteindex = setbuffer.IndexOf((noteposition + accidental + octave).ToLower());
            string split;
            if (buffernoteindex == -1) { split = "0,0"; }
            else if (dataSetGrid2.Rows[buffernoteindex].Cells[2].Value == null || dataSetGrid2.Rows[buffernoteindex].Cells[2].Value.ToString().Trim() == "") { split = "0,0"; }
            else { split = dataSetGrid2.Rows[buffernoteindex].Cells[2].Value.ToString(); }
            string[] splitarrtemp = split.Split(',');
            // The pair must hold two comma-separated integers; a cell without a comma makes
            // splitarrtemp[1] throw, and non-numeric parts make int.Parse throw.
            var folderIndex = int.Parse(splitarrtemp[0]);
            var fileIndex = int.Parse(splitarrtemp[1]);


            // Find the corresponding button
            var buttonname = "piano" + noteposition.ToUpper() + accidental + octave;
            // Sharp keys are looked up under the flat a semitone above. For example, D with "#"
            // in octave 4 becomes button "pianoeb4", and B with "#" in octave 3 "pianoc4".
            if (accidental == "#")
            {
                Note flat = ToFlats(new Note { Letter = noteposition.ToLower(), Accidental = accidental, Octave = int.Parse(octave) });
                buttonname = "piano" + flat.Letter + flat.Accidental + flat.Octave;

            }

            // Searches child controls recursively and takes the first match; when no button has
            // this name the note is neither shown nor played, because playback is started only
            // from the button path.
            var button = this.Controls.Find(buttonname, true).FirstOrDefault() as Button;
            if (button != null)
            {
                // Runs on the thread pool without being awaited, so the caller returns at once and
                // successive notes are not held up by animation or playback.
                Task.Run(() => CreateObjectsAsync(button, playtime, folderIndex, fileIndex, i));
            }
        }
        private async Task CreateObjectsAsync(Button blinkcntrl, int playtime, int folderIndex, int fileIndex, int i)
        {
            if (FlyingcheckBox.Checked)
            {
                // The counter only gives each falling block a distinct control name.
                _blinkcnt += 1;
                // Block height is playtime / 15 pixels and it starts fully above the form's top
                // edge; for playtime 600 it is 40 pixels tall at Top -40, so longer notes give
                // longer blocks.
                Button _blinkBox = new Button
                {
                    Name = "_blinkBox" + _blinkcnt.ToString(),
                    Size = new Size(blinkcntrl.Width, playtime / 15),
                    Location = new Point(blinkcntrl.Left, 0 - playtime / 15),
                    BackColor = textBox1.BackColor
                };
                // This method runs on a thread-pool thread, so the control must be added through
                // Invoke on the UI thread that owns the form.
                this.Invoke(new Action(async () =>
                {
                    this.Controls.Add(_blinkBox);
                    _blinkBox.BringToFront();
                }));

                flyingbox temp = new flyingbox
                {
                    blinkcntrl = blinkcntrl,
                    _blinkBox = _blinkBox,
                    playtime = playtime,
                    folderIndex = folderIndex,
                    fileIndex = fileIndex,
                    i = i,
                    played = false,
                };
                // playingstaffbool marks the animation loop as running, so only the first block
                // starts the loop. Later blocks just join the shared list. Both happen on the UI
                // thread, where the loop walks the list.
                this.Invoke(new Action(() =>
                {
                    flyingboxeslist.Add(temp);
                    if (!playingstaffbool)
                    {
                        // Not awaited; flyingboxes posts the loop to the UI thread and the list
                        // entry added above is already visible to it.
                        flyingboxes();
                    }
                }));

            }
            else
            {
                // Without falling blocks the key flashes and the sound plays at once.
                Task.Run(() => pianoblink(blinkcntrl, playtime, folderIndex, fileIndex, i));
            }

        }
        /// <summary>
        /// Runs one animation loop on the UI thread for all queued blocks. Each await Task.Delay
        /// releases the message loop between frames, which lets new blocks be added to
        /// flyingboxeslist and the form repaint while the loop is running.
        /// </summary>
        private async Task flyingboxes()
        {
            this.Invoke(new Action(async () =>
            {

                // Flying notes

                playingstaffbool = true;
                // The speed in pixels per frame is read once per loop start, so edits to
                // flyingspdtxt apply only when a new loop begins.
                int flyingspd = int.Parse(flyingspdtxt.Text);
                // Finished blocks are collected here and removed after the foreach, because
                // removing from flyingboxeslist while enumerating it would throw.
                List<flyingbox> itemsToRemove = new List<flyingbox>();
                while (true)
                {
                    foreach (flyingbox flyingobj in flyingboxeslist)
                    {
                        flyingobj._blinkBox.Top += flyingspd;
                        flyingobj._blinkBox.BringToFront();
                        // The sound starts when the block's lower edge first reaches the key's top
                        // edge, i.e. when the front of the falling note arrives.
                        if (flyingobj._blinkBox.Bottom >= flyingobj.blinkcntrl.Top && !flyingobj.played)
                        {
                            Task.Run(() => pianoblink(
                                flyingobj.blinkcntrl,
                                flyingobj.playtime,
                                flyingobj.folderIndex,
                                flyingobj.fileIndex,
                                flyingobj.i
                            ));
                            flyingobj.played = true;
                        }
                        // The block is removed once its top edge passes the key's top, so it keeps
                        // sliding over the key for about height / speed frames after the sound
                        // starts; a 40-pixel block at speed 5 takes 8 frames.
                        if (flyingobj._blinkBox.Top >= flyingobj.blinkcntrl.Top)
                        {
                            this.Controls.Remove(flyingobj._blinkBox);
                            flyingobj._blinkBox.Dispose();
                            itemsToRemove.Add(flyingobj);
                        }

                    }
                    foreach (flyingbox item in itemsToRemove)
                    {
                        flyingboxeslist.Remove(item);
                    }
                    itemsToRemove.Clear();
                    // The loop ends only when playingstaffbool becomes false; any blocks still in
                    // the list are then dropped from it.
                    if (!playingstaffbool)
                    {
                        flyingboxeslist.Clear();
                        break;
                    }
                    // At least 3 milliseconds between frames; the actual step depends on the
                    // system timer resolution.
                    await Task.Delay(3);
                }
            }));
        }
        /// <summary>
        /// async void, so callers cannot await it; it is started on the thread pool both for direct
        /// presses and for blocks reaching their key.
        /// </summary>
        private async void pianoblink(Control blinkcntrl, int playtime, int folderIndex, int fileIndex, int i)
        {

            // Play sound
            if (soundcheck.Checked == true)
            {
                // Playback gets its own thread so the staff drawing and key flash below start
                // without waiting for the sample.
                new Thread(() => PlayWav2(folderIndex, fileIndex, playtime)).Start();

                // An index of -1 means there is no staff note for this press, so drawing and
                // timing are skipped.
                if (i != -1)
                {
                    // Each note times its own drawing; notes of a chord run at the same time.
                    Stopwatch stopwatch = new Stopwatch();
                    if (adjustintervalcheckBox.Checked)
                    {
                        stopwatch.Start();
                    }
                    if (drawstaffcheckbox.Checked)
                    {
                        await drawnotestostaff(i);
                    }
                    if (adjustintervalcheckBox.Checked)
                    {
                        stopwatch.Stop();
                        // Stored in the shared lastelapsed field, which the flash below uses to
                        // shorten itself by the drawing time of the most recent timed note.
                        lastelapsed = (int)stopwatch.Elapsed.TotalMilliseconds;
                        stopwatch.Reset();
                    }
                }
              

            }


            
            // The colour change must run on the thread that owns the key control, hence Invoke on
            // blinkcntrl.
            if ( pianopresscheckBox.Checked ) { 
            blinkcntrl.Invoke(new Action(async () =>
            {

                // A key already showing the highlight colour is not flashed again, so an
                // overlapping press cannot store the highlight as the colour to restore.
                if (blinkcntrl.BackColor != textBox1.BackColor)
                {
                    Color originalColor = blinkcntrl.BackColor;
                    blinkcntrl.BackColor = textBox1.BackColor;
                    
                    // The flash lasts playtime / 2 minus twice lastelapsed, and never goes
                    // negative. For playtime 600 and lastelapsed 100 it lasts 100 ms; with
                    // lastelapsed 200, 400 exceeds 300, so lastelapsed is set to 150 and the delay
                    // becomes 0.
                    if(lastelapsed * 2 > playtime / 2) { lastelapsed = playtime / 4; }
                    await Task.Delay(playtime  / 2 - lastelapsed * 2);
                    
                    blinkcntrl.BackColor = originalColor;
                }

            }));
            }
           
                
        }

        // Necessary event functions, like pianoovercheckbox
        private void pianoovercheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children of the form are scanned, not controls nested in panels or tabs,
            // and any button whose name contains "piano" counts as a key.
            var pianoKeys = this.Controls.OfType<Control>().Where(ctrl => ctrl is Button && ctrl.Name.Contains("piano")).ToArray();
            // With fewer than 20 such keys the checkbox change has no effect.
            if (pianoKeys.Count() < 20) { return; }
            if (pianoovercheckbox.Checked)
            {
                foreach (var control in pianoKeys)
                {
                    // Hovering then acts like a click; the add and remove branches alternate with
                    // the checkbox state, so handlers are not stacked.
                    control.MouseEnter += PianoKey_Click;
                }
            }
            else
            {
                foreach (var control in pianoKeys)
                {
                    control.MouseEnter -= PianoKey_Click;
                }

            }
        }
        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // textBox1's background is the highlight colour used above for both the key flash and
            // the falling blocks.
            ColorDialog colorDialog = new ColorDialog();

            // 사용자 지정 색상 비활성화
            colorDialog.AllowFullOpen = false;

            // 도움말 버튼 표시
            colorDialog.ShowHelp = true;

            // 기본 색상 설정
            colorDialog.Color = textBox1.BackColor;

            // ColorDialog 표시
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // 사용자가 선택한 색상으로 textBox1의 배경색 변경
                textBox1.BackColor = colorDialog.Color;
            }
        }
        private void highlightBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Same dialog flow as textBox1_MouseDown, applied to highlightBox's background.
            ColorDialog colorDialog = new ColorDialog();

            // 사용자 지정 색상 비활성화
            colorDialog.AllowFullOpen = false;

            // 도움말 버튼 표시
            colorDialog.ShowHelp = true;

            // 기본 색상 설정
            colorDialog.Color = highlightBox.BackColor;

            // ColorDialog 표시
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // 사용자가 선택한 색상으로 highlightBox의 배경색 변경
                highlightBox.BackColor = colorDialog.Color;
            }
        }
        private void Key_matching_prepare_btn_Click(object sender, EventArgs e)
        {
            // Rebuilds the grid under the "단축키" header plus a "modifier" column, then hands sender
            // on to initializekeysettingtable; later handlers read column 0 as the recorded key
            // text and column 1 as the Keys name.
            initializingGrid(dataGridshrotcutView, "단축키");
            GridAddColumn(dataGridshrotcutView, "modifier");

            // Set the width
            dataGridshrotcutView.RowHeadersWidth = 70;
            dataGridshrotcutView.Columns[0].Width = 250;

            initializekeysettingtable(sender);
        }

        // Key Matching Grid control events
        private void dataGridshrotcutView_CurrentCellChanged(object sender, EventArgs e)
        {
            // The current cell, not the selection: Mono raises this event before it moves the
            // selection to the new cell.
            if (dataGridshrotcutView.CurrentCell != null)
            {
                var selectedCell = dataGridshrotcutView.CurrentCell;
                int rowIndex = selectedCell.RowIndex;
                int columnIndex = selectedCell.ColumnIndex;

                shortcutgridindextxt.Text = $"행: {rowIndex}, 열: {columnIndex}";
                // Rows without a header name have no key to select, so only the position text is
                // updated.
                if (dataGridshrotcutView.Rows[rowIndex].HeaderCell.Value == null) { return; }
                string buttonName = dataGridshrotcutView.Rows[rowIndex].HeaderCell.Value.ToString().ToLower();
                // Matches a tabPage3 button whose Text equals the lower-cased row header and
                // clicks it, so moving through the grid triggers the key being assigned.
                var button = tabPage3.Controls.OfType<Button>().Where(btn => btn.Text == buttonName).ToArray();
                if (button.Length != 0)
                {
                    button[0].PerformClick();
                    return;
                }
            }
            else
            {
                shortcutgridindextxt.Text = "선택된 셀이 없습니다.";

            }

        }

        private void shortcutclearbtn_Click(object sender, EventArgs e)
        {
            // Resets baseocta to 1 along with emptying the grid; the dictionary in use is left
            // unchanged until it is rebuilt.
            baseocta = 1;
            dataGridshrotcutView.Rows.Clear();
        }
        /// <summary>
        /// Applies the grid to keyToButtonNameKeyboard without writing the file; setsavebtn_Click
        /// builds the same dictionary and saves it too.
        /// </summary>
        private void shortcutadjustbtn_Click(object sender, EventArgs e)
        {
            // 새로운 Dictionary 생성 
            keyToButtonNameKeyboard = new Dictionary<Keys, string>();

            foreach (DataGridViewRow gridrow in dataGridshrotcutView.Rows)
            {
                if (gridrow != null && gridrow.HeaderCell.Value != null) // Null 체크
                {
                    // The dictionary maps the Keys value parsed from column 1 to "header,column 0
                    // text"; the modifier bits kept in column 1's Tag are not part of the key, so
                    // rows that differ only in modifiers collide.
                    string buttonname = gridrow.HeaderCell.Value.ToString();
                    string keystring = gridrow.Cells[1].Value?.ToString();
                    string keystring2 = gridrow.Cells[0].Value?.ToString();
                    // An empty column 1 gives null, and Enum.Parse then throws
                    // ArgumentNullException, which is an ArgumentException and so is reported by
                    // the catch below instead of stopping the loop.
                    try
                    {
                        // 문자열을 Keys로 변환
                        Keys key = (Keys)Enum.Parse(typeof(Keys), keystring);
                        setingmsgrichTextBox.AppendText($"'{keystring}'을(를) Keys로 변환: {key} \r\n");

                        // Dictionary에 키-값 추가
                        if (!keyToButtonNameKeyboard.ContainsKey(key))
                        {
                            keyToButtonNameKeyboard.Add(key, buttonname + "," + keystring2);
                            shrotcutrichTextBox.AppendText(keystring + " 를 단축키에 할당 : " + keystring + " \r\n");
                        }
                        else
                        {
                            setingmsgrichTextBox.AppendText($"Warning: Key '{keystring}' already exists in keyToButtonName.");
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        setingmsgrichTextBox.AppendText("오류: " + ex.Message);
                    }
                }
                else
                {
                    setingmsgrichTextBox.AppendText("Warning: 발견된 null 행 또는 헤더 셀");
                }
            }
        }
        private void setshrotcutkeytxt_KeyDown(object sender, KeyEventArgs e)
        {
            // With no selection the first row is selected, so the first key press always lands
            // somewhere when the grid has rows.
            if (dataGridshrotcutView.SelectedCells.Count <= 0)
            {
                if (dataGridshrotcutView.Rows.Count > 0)
                {
                    dataGridshrotcutView.CurrentCell = dataGridshrotcutView.Rows[0].Cells[0];
                }
            }
            if (dataGridshrotcutView.SelectedCells.Count > 0)
            {
                var selectedCell = dataGridshrotcutView.SelectedCells[0];
                int rowIndex = selectedCell.RowIndex;
                int columnIndex = selectedCell.ColumnIndex;

                string modkeys = "";
                int modifierbits = 0;

                // Modifiers become bits Alt 1, Control 2, Shift 4; Ctrl+Shift+A gives bits 6 and
                // the text "Control +Shift + A".
                if ((ModifierKeys & Keys.Control) == Keys.Control) { modifierbits |= 0x2; modkeys += "Control +"; }
                if ((ModifierKeys & Keys.Shift) == Keys.Shift) { modifierbits |= 0x4; modkeys += "Shift +"; }
                if ((ModifierKeys & Keys.Alt) == Keys.Alt) { modifierbits |= 0x1; modkeys += "Alt +"; }
                // Only letters, top-row and keypad digits, F1 to F12, Space, minus and plus are
                // recorded; any other key leaves the row unchanged and shows the message below.
                if ((e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F12) || e.KeyCode == Keys.Space || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Oemplus)
                {
                    string temp = $"{modkeys} {e.KeyCode}";
                    // Shortcutting Key Recorded
                    selectedCell.Value = temp;
                    // Column 0 gets the readable combination, column 1 the bare key name that
                    // Enum.Parse reads back later, and its Tag the modifier bits as text.
                    dataGridshrotcutView.Rows[rowIndex].Cells[0].Value = temp;
                    dataGridshrotcutView.Rows[rowIndex].Cells[1].Value = $"{e.KeyCode}";
                    dataGridshrotcutView.Rows[rowIndex].Cells[1].Tag = $"{modifierbits}";
                    setshrotcutkeytxt.Text = temp;
                    // Next Row to Current Cell
                    int nextRowIndex = rowIndex + 1;
                    if (nextRowIndex < dataGridshrotcutView.Rows.Count)
                    {
                        dataGridshrotcutView.CurrentCell = dataGridshrotcutView.Rows[nextRowIndex].Cells[0];
                    }
                    else if (dataGridshrotcutView.Rows.Count > 0)
                    {
                        dataGridshrotcutView.CurrentCell = dataGridshrotcutView.Rows[0].Cells[0];
                    }
                }
                else
                {
                    shortcutgridindextxt.Text = "단축키는 A-Z, 0-9, Ctrl, Shift, Alt 조합만 가능합니다.";
                    e.Handled = true; // 이벤트 처리 완료    
                }
            }
            else
            {

                shortcutgridindextxt.Text = "선택된 셀이 없습니다.";
            }
            // Focus returns to the text box so the next key press comes back to this handler.
            setshrotcutkeytxt.Focus();
        }

        // Setting button and keyboard events
        private void setsavebtn_Click(object sender, EventArgs e)
        {
            // Only rows that were parsed and accepted into the dictionary become lines, so
            // rejected and duplicate rows are not saved.
            var lines = new List<string>();
            // 새로운 Dictionary 생성 
            keyToButtonNameKeyboard = new Dictionary<Keys, string>();

            foreach (DataGridViewRow gridrow in dataGridshrotcutView.Rows)
            {
                if (gridrow != null && gridrow.HeaderCell.Value != null) // Null 체크
                {
                    string buttonname = gridrow.HeaderCell.Value.ToString();
                    string keystring = gridrow.Cells[1].Value?.ToString();
                    string keystring2 = gridrow.Cells[0].Value?.ToString();
                    try
                    {
                        // 문자열을 Keys로 변환
                        Keys key = (Keys)Enum.Parse(typeof(Keys), keystring);
                        setingmsgrichTextBox.AppendText($"'{keystring}'을(를) Keys로 변환: {key} \r\n");

                        // Dictionary에 키-값 추가
                        if (!keyToButtonNameKeyboard.ContainsKey(key))
                        {
                            keyToButtonNameKeyboard.Add(key, buttonname + "," + keystring2);
                            shrotcutrichTextBox.AppendText(keystring + " 를 단축키에 할당 : " + keystring + " \r\n");
                            // Line format is "key name,button name,recorded text", which
                            // ReadFileToDictionary splits back into those three fields.
                            lines.Add($"{keystring},{buttonname},{keystring2}");
                        }
                        else
                        {
                            setingmsgrichTextBox.AppendText($"Warning: Key '{keystring}' already exists in keyToButtonName.");
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        setingmsgrichTextBox.AppendText("오류: " + ex.Message);
                    }
                }
                else
                {
                    setingmsgrichTextBox.AppendText("Warning: 발견된 null 행 또는 헤더 셀");
                }
            }
            setingmsgrichTextBox.AppendText($"{lines.Count}개의 단축키 Dictionary 파일 저장 프로세스 시작 \r\n");
            try
            {
                // 파일 경로 설정
                string filePath = "shortcut.keys";


                // 문자열 배열을 파일에 저장
                File.WriteAllLines(filePath, lines, System.Text.Encoding.UTF8);

                setingmsgrichTextBox.AppendText($"Dictionary가 파일에 저장되었습니다: {filePath}\r\n");
            }
            catch (Exception ex)
            {
                setingmsgrichTextBox.AppendText($"파일 저장 중 오류 발생: {ex.Message}\r\n");
            }

        }
        private void setloadbtn_Click(object sender, EventArgs e)
        {

            ReadFileToDictionary();



        }
        private void ReadFileToDictionary()
        {
            string message = "키매칭프리페어넥스트로 한옥타브씩 건반을 불러오신 다음에 쇼트컷택스트 박스에 마우스클릭함 해주시고 건반을 누르시면" +
                "키보드 누르는 값이 하나씩 배치됩니다 한옥타브 끝나면 한번 더 눌러주시고" +
                "반복하시면 됩니다 ";
            setingmsgrichTextBox.AppendText(message);
            string filePath = "shortcut.keys";
            // The dictionary is replaced before the existence check, so a missing file leaves an
            // empty mapping.
            keyToButtonNameKeyboard = new Dictionary<Keys, string>();
            if (!File.Exists(filePath))
            {
                setingmsgrichTextBox.AppendText(filePath + " 파일 없습니다... 세팅을 먼저 저장해주세요...\r\n");
                errortxt.AppendText(filePath + " 파일 없습니다... 세팅을 먼저 저장해주세요...\r\n");
                return;
            }
            else
            {
                errortxt.AppendText("단축키 설정파일 " + filePath + " 불러옵니다... \r\n");
                shrotcutrichTextBox.AppendText("단축키 설정파일 " + filePath + " 불러옵니다... \r\n");
            }
            initializingGrid(dataGridshrotcutView, "단축키");
            GridAddColumn(dataGridshrotcutView, "modifier");

            // Set the width
            dataGridshrotcutView.RowHeadersWidth = 70;
            dataGridshrotcutView.Columns[0].Width = 250;
            dataGridshrotcutView.Rows.Clear();
            try
            {
                // 파일의 모든 라인을 읽어서 Dictionary로 변환
                var lines = File.ReadAllLines(filePath, System.Text.Encoding.UTF8);
                foreach (var line in lines)
                {
                    if (string.IsNullOrWhiteSpace(line)) continue; // 빈 줄은 건너뜁니다.

                    // 라인을 쉼표로 구분하여 키와 값을 추출
                    var parts = line.Split(',');

                    // Lines with fewer than three fields are skipped; fields after the third are
                    // ignored.
                    if (parts.Length < 3)
                    {
                        setingmsgrichTextBox.AppendText("잘못된 형식의 줄: " + line + "\r\n");
                        continue;
                    }

                    var keyText = parts[0].Trim();
                    // Rebuilds the same "button name,recorded text" value that
                    // shortcutadjustbtn_Click and setsavebtn_Click store.
                    var value = parts[1].Trim() + "," + parts[2].Trim();
                    if (string.IsNullOrEmpty(keyText))
                    {
                        setingmsgrichTextBox.AppendText("키가 없는 줄: " + line + "\r\n");
                        continue;
                    }

                    // Dictionary에 추가
                    Keys key = (Keys)Enum.Parse(typeof(Keys), keyText);
                    if (!keyToButtonNameKeyboard.ContainsKey(key))
                    {
                        keyToButtonNameKeyboard.Add(key, value);
                        shrotcutrichTextBox.AppendText($"설정값 {key}, {value} dictionary에 추가되었습니다 \r\n");
                        // The grid is refilled from the file in the same column layout the
                        // recording handler uses, so it can be edited and saved again.
                        int newrow = dataGridshrotcutView.Rows.Add("");
                        dataGridshrotcutView.Rows[newrow].HeaderCell.Value = parts[1].Trim();
                        dataGridshrotcutView.Rows[newrow].Cells[0].Value = parts[2].Trim();
                        dataGridshrotcutView.Rows[newrow].Cells[1].Value = $"{key}";
                    }
                    else
                    {
                        setingmsgrichTextBox.AppendText($"Warning: 중복된 키 '{key}'\r\n");
                    }
                }
                setingmsgrichTextBox.AppendText("파일 '" + filePath + "'에서 데이터를 읽어 Dictionary에 저장했습니다.\r\n");
            }
            catch (FileNotFoundException)
            {
                setingmsgrichTextBox.AppendText("오류: 파일을 찾을 수 없습니다. 경로: " + filePath + "\r\n");
            }
            catch (IOException ioEx)
            {
                setingmsgrichTextBox.AppendText("파일을 읽는 도중 오류가 발생했습니다.: " + ioEx.Message + "\r\n");
            }
            catch (Exception ex)
            {
                setingmsgrichTextBox.AppendText("예상치 못한 오류가 발생했습니다: " + ex.Message + "\r\n");
            }
        }

        // Misc Functions
        public void errorlog(string temp)
        {
            // Invoke marshals the append to the UI thread, so this can be called from any thread;
            // the caller waits until the text is added.
            Invoke((MethodInvoker)delegate
            {
                errortxt.AppendText(temp + Environment.NewLine);
                errortxt.ScrollToCaret();
            });
        }
        
        // Ad Functions
        private void adpictureBox2_Click(object sender, EventArgs e)
        {
            // Builds an address from upgrader.adlink by character replacement, then adds an ad
            // parameter with upgrader.currentFilePath, using "?" or "&" depending on whether a
            // query string is already present.
            string link = "http://" + upgrader.adlink.Replace("-", "?").Replace("_", "/").Replace("__", "");

            if (!link.Contains("?"))
            {
                link = link + "?ad='" + upgrader.currentFilePath + "'";
            }
            else
            {
                link = link + "&ad='" + upgrader.currentFilePath + "'";
            }
            LinkLauncher2(link);
        }
        private void LinkLauncher2(string temp)
        {
            try
            {
                // UseShellExecute hands the address to the system's default handler; any failure
                // is written to richTextBox1 instead of being thrown.
                var startInfo = new ProcessStartInfo(temp) { UseShellExecute = true };
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                richTextBox1.AppendText("웹 브라우저를 열 수 없습니다: " + ex.Message);
            }
        }
        private void adbtn_Click(object sender, EventArgs e)
        {
            upgrader.adwebload();
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer pattern: the component container is disposed only on an explicit
            // Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
#pragma warning restore CA1416 // 플랫폼 호환성 유효성 검사
