/*
 * Turns note text into cells of dataNotesGrid1 and that grid into playbackList, a list of prepared
 * audio players. Text from notestxt is split into notes and either appended as new rows or written
 * from the selected column and row, with each '+' starting another column. A settings text of
 * "code=scalecode=folder,index_" entries is built from the names of the sound files in a folder,
 * can be pointed at another folder, and is copied to and from dataSetGrid2. The prepare methods
 * walk the notes grid row by row, open each note's file through PrepareAudio, and store one
 * AudioPlaybackInfo per note, with the row's "interval" value on the first note after it. The
 * methods that build or parse the settings text wait on preparesemaphore.
 */
using NAudio.Wave;

using NAudio.Dsp;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.Policy;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Reflection;
using NAudio.CoreAudioApi;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Ensures the grid has a column with the given header text, where "none" means "interval".
        /// A column is added only when no existing column has that header, so repeated calls never
        /// duplicate the interval column.
        /// </summary>
        private void initializingGrid(DataGridView grid, string header)
        {
            if(header == "none")
            {
                header = "interval";
            }
           
            grid.RowHeadersWidth = 70;
            bool found = false;
            // Every column is cast to DataGridViewTextBoxColumn while searching for the header.
            foreach (DataGridViewTextBoxColumn item in grid.Columns)
            {
                if (item.HeaderText == header)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                // Создание экземпляра DataGridViewTextBoxColumn
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();

                // Установка свойств столбца
                column.Name = "Values[0]";
                column.HeaderText = header;
                column.DataPropertyName = "Values[0]"; // Привязка данных о значении
                column.Width = 50;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter; // 가운데 정렬

                // Добавление столбца к DataGridView
                grid.Columns.Add(column);
            }


        }
        /// <summary>
        /// Adds one note column named after the current column count. For example, with two columns
        /// the new one is "Values[2]". It adds nothing unless InstrumentTxt holds exactly two
        /// comma-separated parts.
        /// </summary>
        private void GridAddColumn(DataGridView grid, string header)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();

            // With InstrumentTxt "3,piano", a "none" header becomes "piano".
            if (InstrumentTxt.Text.Split(',').Count() == 2)
            {
                if (header== "none" )
                {
                    header = InstrumentTxt.Text.Split(',')[1].Trim();
                }
                // Установка свойств столбца
                column.Name = $"Values[{grid.Columns.Count}]";
                column.HeaderText = header;
                column.DataPropertyName = $"Values[{grid.Columns.Count}]"; // Привязка данных о значении
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter; // 가운데 정렬
                // The count before the add is the new column's index, so the selection box points
                // at the column being added.
                SelColsTxt.Text = grid.Columns.Count.ToString();
                // Добавление столбца к DataGridView
                grid.Columns.Add(column);
            }
            
            // This runs even when no column was added, so every column stays unsortable and the
            // row order, which is the play order, cannot be changed by clicking a header.
            foreach (DataGridViewTextBoxColumn col in grid.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
           
        }
        /// <summary>
        /// Routes notestxt into the grid. With both selection boxes filled, notes are written from
        /// the selected cell with ModScaleFunction. Otherwise the first part is appended as new
        /// rows by scaletxttoexcel. Parts after a '+' each go to a new last column, starting at row
        /// 0.
        /// </summary>
        private void ScaleTxttoColumnBTN_Click_Function()
        {
            ExcelClearBtn.Enabled= true;
            string scaleTxt = notestxt.Text;

            if (SelColsTxt.Text!="" && SelRowsTxt.Text != "")
            {
                if (notestxt.Text.Contains("+"))
                {
                    string[] dividedscaltxt = scaleTxt.Split('+');
                   
                    // Text split by '+' fills one new column per part after the first, past the
                    // grid's last column. The first part goes at the selected cell.
                    int temprownum = dataNotesGrid1.Columns.Count - 1 + dividedscaltxt.Length;
                    // Example: with 3 columns and "a+b+c", temprownum is 5. Part "a" goes to the
                    // selected cell, "b" to a new column 3 and "c" to a new column 4. If
                    // GridAddColumn adds nothing, the later parts overwrite the same last column.
                    ModScaleFunction(dividedscaltxt[0]);

                    for (int i = 1; i < dividedscaltxt.Length; i++)
                    {
                        if (dataNotesGrid1.Columns.Count <= temprownum)
                        {
                            GridAddColumn(dataNotesGrid1,"none");
                        }
                        int templastindex = dataNotesGrid1.Columns.Count -1;
                        SelColsTxt.Text = templastindex.ToString();
                        SelRowsTxt.Text = "0";
                        ModScaleFunction(dividedscaltxt[i]);
                        
                    }
                }
                else
                {
                    // "null" tells ModScaleFunction to use the whole of notestxt.
                    ModScaleFunction("null");
                }
                PrepareBtn.Enabled = true;
                PlayBtn.Enabled= true;
            }
            else
            {
                if (notestxt.Text.Contains("+"))
                {
                    string[] dividedscaltxt = scaleTxt.Split('+');
                    // On a grid that already has columns, the first part gets a fresh note column.
                    // The interval column is added only if it is missing.
                    if (dataNotesGrid1.Columns.Count > 0)
                    {
                        initializingGrid(dataNotesGrid1, "none");
                        GridAddColumn(dataNotesGrid1,"none");
                    }
                   

                    scaletxttoexcel(dividedscaltxt[0]);
                    for (int i = 1; i < dividedscaltxt.Length; i++)
                    {
                        // Once the first part has been appended, a column is added while the count
                        // is at most i+2.
                        if (dataNotesGrid1.Columns.Count <= i+2)
                        {
                            GridAddColumn(dataNotesGrid1,"none");
                        }
                        int templastindex = dataNotesGrid1.Columns.Count - 1;
                        // The loop sets the selection boxes as it goes, so they are left filled
                        // after this branch.
                        SelColsTxt.Text = templastindex.ToString();
                        SelRowsTxt.Text = "0";
                        ModScaleFunction(dividedscaltxt[i]);
                    }

                }
                else
                {
                    scaletxttoexcel(scaleTxt);
                }
                PlayBtn.Enabled = true;
                PrepareBtn.Enabled = true;
            }
        }
        /// <summary>
        /// Appends one row per note below the existing rows and writes the notes into column index
        /// 1. Each new row's first cell gets the bpmintervaltxt text.
        /// </summary>
        private void scaletxttoexcel(string dividedscalstr)
        {
            int columnIndex = 0;
            int interval = 0;

            // A parse error from either box is only appended to errortxt, and the method goes on.
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    // UI 컨트롤 접근
                    if (SelColsTxt.Text != "")
                    {
                        columnIndex = int.Parse(SelColsTxt.Text);
                    }
                    else
                    {
                        columnIndex = 0;
                    }
                    if (bpmintervaltxt.Text != "")
                    {
                        interval = int.Parse(bpmintervaltxt.Text);
                    }
                    else
                    {
                        interval = 0;
                    }
                }));
            }
            catch (Exception ex)
            {

                this.Invoke(new MethodInvoker(() =>
                {
                    errortxt.AppendText(ex.Message);
                }));
            }




            // Example: with 3 data rows plus the new-entry row, NewRowIndex is 3. Adding 4 notes
            // fills rows 3 to 6, and the loop below writes notes 0 to 3 into them.
            List<string> noteValues = GetNoteValuesFromTextBox(dividedscalstr);
            // The grid's new-entry row is not counted: the added rows go in before it.
            int beforeItemscount = dataNotesGrid1.NewRowIndex < 0 ? dataNotesGrid1.Rows.Count : dataNotesGrid1.NewRowIndex;
            this.Invoke(new MethodInvoker(() => { errortxt.AppendText("before addindex :" + noteValues.Count.ToString() + "\r\n"); }));
            this.Invoke(new MethodInvoker(() => { errortxt.AppendText("dataNotesGrid1.Rows.Count :" + dataNotesGrid1.Rows.Count.ToString() + "\r\n"); }));
            // An empty grid first gets its interval and note columns, because Addindex reads
            // column 0.
            if (dataNotesGrid1.Columns.Count > 0)
            {
                Addindex(noteValues);
                this.Invoke(new MethodInvoker(() => { errortxt.AppendText("dataNotesGrid1.Columns.Count :" + dataNotesGrid1.Columns.Count.ToString() + "\r\n"); }));
            }
            else
            {
                initializingGrid(dataNotesGrid1, "none");
                GridAddColumn(dataNotesGrid1, "none");
                Addindex(noteValues);
            }
            // Rows.Count - 1 leaves out the new-entry row, which stays last.
            for (int j = beforeItemscount; j < dataNotesGrid1.Rows.Count - 1 ; j++)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    dataNotesGrid1.Rows[j].Cells[1].Value = noteValues[j - beforeItemscount];
                });
            }
        }
        /// <summary>
        /// Writes notes down the column given in SelColsTxt, from the row given in SelRowsTxt,
        /// overwriting cells already there and adding rows when the notes run past the end.
        /// </summary>
        private void ModScaleFunction(string scaleTxtdivided)
        {
            if(scaleTxtdivided == "null")
            {
                scaleTxtdivided = notestxt.Text;
            }
            List<String> noteValues = GetNoteValuesFromTextBox(scaleTxtdivided);
            int notescnt = noteValues.Count;
            int column;
            int rows ;
            // If either box is not a number, the error is logged and nothing is written.
            try
            {
                column = int.Parse(SelColsTxt.Text);
                rows = int.Parse(SelRowsTxt.Text);
            }
            catch (Exception ex)
            {

                errortxt.AppendText(ex.Message);
                return;


            }


            // Rows are added when the notes would reach the grid's new-entry row.
            if (rows + noteValues.Count >= dataNotesGrid1.Rows.Count)
            {
                // Example: row 2, 3 notes and Rows.Count 4. Since 5 >= 4, ModAddindex adds two
                // rows, and rows 2, 3 and 4 receive the notes.
                ModAddindex(notescnt,rows,column);
            }

            for (int i = rows; i < notescnt + rows; i++)
            {
                dataNotesGrid1.Rows[i].Cells[column].Value = noteValues[i-rows];
            }
        }
        /// <summary>
        /// Turns note text into one string per grid cell. Empty parts are kept as empty cells, so a
        /// trailing comma gives a final empty cell.
        /// </summary>
        private List<string> GetNoteValuesFromTextBox(string dividedscaletxt)
        {
            List<string> noteValues = new List<string>();

            // TextBox에서 줄바꿈 문자 제거
            // Line breaks are dropped without adding a separator, so every note in the box must be
            // comma-separated, even across lines.
            dividedscaletxt = dividedscaletxt.Replace("\r\n", "");

            // 정규식으로 "xed" 패턴에 해당하는 부분을 찾고 부가적인 ","를 채워줌
            string pattern = @"x(\d+)";
            // Each "xN" becomes "xN" plus N-1 commas, so a note marked xN fills N cells and the
            // following notes move down N-1 rows. For example, "C4x3,D4" becomes "C4x3,,,D4" and
            // splits into "C4x3", "", "", "D4". "x0" adds none, as "x1" does.
            string endtally = Regex.Replace(dividedscaletxt, pattern, match =>
            {
                // A digit run too large for int makes int.Parse throw, and the error reaches the
                // caller.
                int count = int.Parse(match.Groups[1].Value);
                string additionalCommas = new string(',', Math.Max(0, count - 1));
                return "x" + count + additionalCommas;
            });

            // ",&"를 "&"로 바꾼 후 쉼표로 분리
            string[] noteTxtValues= endtally.Replace(",&", "&").Split(',');
           
            for (int i = 0; i < noteTxtValues.Length; i++)
            {
                
                noteValues.Add(noteTxtValues[i]);

            }

            
            return noteValues;
        }
        /// <summary>
        /// Appends noteValues.Count rows, each with bpmintervaltxt in its first cell and its own
        /// row index as the row header.
        /// </summary>
        private void Addindex(List<string> noteValues)
        {
            int rows = 0;
            // Column 0 is read by index, so callers first make sure the grid has columns.
            DataGridViewColumn col = dataNotesGrid1.Columns[0];
            string bpminterval = bpmintervaltxt.Text;
           
            if (col != null)
            {
                for (int i = rows; i < noteValues.Count() + rows; i++)
                {
                    if (i < 10)
                    {
                        int added = dataNotesGrid1.Rows.Add(bpminterval);
                        dataNotesGrid1.Rows[added].HeaderCell.Value = added.ToString();
                    }
                    else
                    {
                        int added = dataNotesGrid1.Rows.Add(bpminterval);
                        dataNotesGrid1.Rows[added].HeaderCell.Value = added.ToString();
                    }
                    
                }

            }
            else
            {
                MessageBox.Show("dataNotesGrid1 column does not exist.");
            }
        }
        /// <summary>
        /// Makes sure rows up to rows + noteCNT exist, and on a grid with no columns first creates
        /// the interval column and note columns up to index column.
        /// </summary>
        private void ModAddindex(int noteCNT , int rows , int column) 
        {
            int Rowcnt = dataNotesGrid1.Rows.Count;
            int Columncnt = dataNotesGrid1.Columns.Count;
            int totalAdd = noteCNT;
            string bpminterval = bpmintervaltxt.Text;
           
            if (Columncnt <= 0)
            {
                // 열 생성
                initializingGrid(dataNotesGrid1, "none");
                GridAddColumn(dataNotesGrid1, "none");
                Columncnt = dataNotesGrid1.Columns.Count;
                while (Columncnt <= column)
                {
                    GridAddColumn(dataNotesGrid1, "none");
                    // If GridAddColumn added nothing, the count cannot grow, and the loop stops
                    // here instead of spinning.
                    if (dataNotesGrid1.Columns.Count == Columncnt)
                    {
                        break;
                    }
                    Columncnt = dataNotesGrid1.Columns.Count;
                }
                
            }

            // 행 생성
            if (totalAdd + rows >= Rowcnt)
            {

                // The bound is inclusive, so Rowcnt 4, rows 2 and noteCNT 3 add rows 4 and 5. That
                // is totalAdd + rows - Rowcnt + 1 rows.
                for (int i = Rowcnt; i <= totalAdd + rows; i++)
                {
                    dataNotesGrid1.Rows.Add(bpminterval);
                }
            }
 
            
        }

        private void NotesToExcelBtn_Click(object sender, EventArgs e)
        {
            ScaleTxttoColumnBTN_Click_Function();
            PrepareBtn.Enabled= true;
        }

        /// <summary>
        /// The button text holds the play state. "Play" starts playNotes with 1, and any other text
        /// switches the text back and sets playbool to true.
        /// </summary>
        private async void PlayBtn_Click(object sender, EventArgs e)
        {
          
            if (PlayBtn.Text == "Play")
            {
                PlayBtn.Text = "Stop";

                playNotes(1);

            }
            else
            {
                PlayBtn.Text = "Play";
                playbool = true;
               
            }
        }

        /// <summary>
        /// Shares PlayBtn's text as its state, and passes -1 to playNotes instead of 1.
        /// </summary>
        private void reverseplaybtn_Click(object sender, EventArgs e)
        {
            if (PlayBtn.Text == "Play")
            {
                PlayBtn.Text = "Stop";

                playNotes(-1);

            }
            else
            {
                PlayBtn.Text = "Play";
                playbool = true;

            }
        }

        /// <summary>
        /// The settings text is built before ScaleSettingProcess runs, because that method parses
        /// settingtxt into dataSetGrid2. Both wait on preparesemaphore, and the first has released
        /// it by the time the second starts.
        /// </summary>
        private async void LoadSetFromSelectBtn_Click(object sender, EventArgs e)
        {
            await autoparsescalesettingbyfilename();
            ScaleSettingProcess();
            NotesToExcelBtn.Enabled = true;
            labelrename();
        }

        /// <summary>
        /// Returns the text before the first '='. When there is none, or it is the first character,
        /// the whole string is returned. For example, "C4=C4=0,3_" gives "C4".
        /// </summary>
        static string GetPrefix(string part)
        {
            int index = part.IndexOf('=');
            return (index > 0) ? part.Substring(0, index) : part;
        }
        /// <summary>
        /// Returns the text from the last '=' on, including it, so "C4=C4=0,3_" gives "=0,3_".
        /// </summary>
        static string GetSuffix(string part)
        {
            int index = part.LastIndexOf('=');
            return (index > 0) ? part.Substring(index) : part;
        }

        /// <summary>
        /// Fills settingtxt with one "name=name=folder,index_" entry per file in the folder named
        /// by InstrumentTxt. Each name is cut down from its file name. It does nothing unless
        /// InstrumentTxt has exactly two parts.
        /// </summary>
        private async Task autoparsescalesettingbyfilename()
        {
            await preparesemaphore.WaitAsync();
            try
            {
                int inscnt = 0;
                this.Invoke((MethodInvoker)delegate
                {
                    inscnt = InstrumentTxt.Text.Split(',').Count();
                });
                if (inscnt == 2)
                {
                    int folderindex = 0;
                    int index = 0;
                    this.Invoke((MethodInvoker)delegate
                    {
                        folderindex = int.Parse(InstrumentTxt.Text.Split(',')[0].Trim());
                        index = int.Parse(wavindextxt.Text.Split(',')[0].Trim());
                
                    });
                    // The file at the wavindextxt index and the file after it are compared to find
                    // the words the file names share.
                    string prefix = Path.GetFileName(wavFiles[folderindex][index]).Replace(Path.GetExtension(wavFiles[folderindex][index]), "");
                    string prefix2 = Path.GetFileName(wavFiles[folderindex][(index + 1)]).Replace(Path.GetExtension(wavFiles[folderindex][(index + 1)]), "");
                    // 공통 청크 찾기
                    List<string> commonChunks = FindCommonChunks(prefix, prefix2);
                    int idx = 0;


                    // 영문자와 숫자가 연속으로 오는 단어를 추출하는 정규 표현식
                    Regex regex = new Regex(@"[a-zA-Z]+(?<!\W)\d+");

                    Regex regex2 = new Regex(@"[^a-zA-Z0-9]");

                    if (folderindex >= 0 && folderindex < wavFiles.Count)
                    {
                        this.Invoke((MethodInvoker)delegate {
                            this.settingtxt.Text = ""; }); // TextBox 초기화
                        List<string> tempList = new List<string>();
                        foreach (string item in wavFiles[folderindex])
                        {
                            string filename2 = Path.GetFileName(wavFiles[folderindex][idx]).Replace(Path.GetExtension(wavFiles[folderindex][idx]), "");

                            // A run of letters followed by digits, such as "C4" in "piano_C4",
                            // becomes the name. Otherwise the words shared by the two sample names
                            // are removed.
                            Match matches = regex.Match(filename2);

                            if (matches.Success)
                            {
                                filename2 = matches.Value;
                            }

                            else
                            {

                                foreach (string chunk in commonChunks)
                                {
                                    filename2 = filename2.Replace(chunk, "");
                                }
                            }
                            // Only the first non-alphanumeric character found is looked up, but
                            // Replace removes each occurrence of that character.
                            Match matches2 = regex2.Match(filename2);
                            if (matches2.Success)
                            {
                                filename2 = filename2.Replace(matches2.Value, "");
                            }

                            filename2 = $"{filename2}={filename2}={folderindex},{idx}_";
                            tempList.Add($"{filename2}");


                            idx += 1;
                        }


                        // 접두부 길이 내림차순, 접두부, 접미부 순으로 정렬
                        List<string> sortedstrings = tempList.OrderByDescending(p => GetPrefix(p).Length).ThenBy(p => GetPrefix(p)).ThenBy(p => GetSuffix(p)).ToList();

                        // 정렬된 결과 출력



                        foreach (string res in sortedstrings)
                        {
                            this.Invoke((MethodInvoker)delegate
                            {
                                settingtxt.AppendText(res);
                            });
                        }
                    }
                    else
                    {
                        Console.WriteLine("Invalid folder index.");
                    }





                }
            }
            finally
            {
                preparesemaphore.Release();
            }
        }

        /// <summary>
        /// Returns the chunks of str2 that also occur in str1, in str2's order. A chunk is a digit
        /// run not touching letters, or a letter run not followed by a digit. For example,
        /// "piano_C4" and "piano_D4" share only "piano". "C" is followed by a digit, and "4"
        /// follows a letter.
        /// </summary>
        public static List<string> FindCommonChunks(string str1, string str2)
        {
            Regex regex = new Regex("(?<![a-zA-Z])\\d+(?![a-zA-Z])|[a-zA-Z]+(?!\\d)"); // 공통된 부분: 단일 문자열이거나 영문과 숫자의 조합
            MatchCollection matches1 = regex.Matches(str1);
            MatchCollection matches2 = regex.Matches(str2);

            HashSet<string> chunks1 = new HashSet<string>();
            foreach (Match match in matches1)
            {
                chunks1.Add(match.Value);
            }

            List<string> commonChunks = new List<string>();
            foreach (Match match in matches2)
            {
                if (chunks1.Contains(match.Value))
                {
                    commonChunks.Add(match.Value);
                }
            }

            return commonChunks;
        }
        private void SettoExcelBtn_Click(object sender, EventArgs e)
        {

            ScaleSettingProcess();

        }

        private void ExceltoSetBtn_Click(object sender, EventArgs e)
        {
            ExcelSettoSettxt();
                



        }
        private void CovertInsttrumentBtn_Click(object sender, EventArgs e)
        {
            convertInstrument();

        }
        /// <summary>
        /// Points each settings entry at a file in the folder named by the first part of
        /// wavindextxt. The third field becomes "folder,index" of the file found. Entries without
        /// three '='-separated fields are dropped, and fields past the third are lost.
        /// </summary>
        private void convertInstrument()
        {
            
            string[] setTxt = settingtxt.Text.Split('_');
            int folderIdx = int.Parse(wavindextxt.Text.Split(',')[0]);
            string[] fileNamesWithoutExtensions = wavFiles[folderIdx].Select(file => Path.GetFileNameWithoutExtension(file)).ToArray();
            settingtxt.Text = "";
            foreach (string setEach in setTxt)
            {
                if (setEach != "")
                {
                    string[] notesTXT = setEach.Split('=');


                    if (notesTXT.Count() > 2)
                    {
                        if (notesTXT[1] != "")
                        {


                            // The scale code is lowercased before matching, so file names must
                            // contain it in lowercase. The file named by the code wins, else the
                            // first file that contains it.
                            int findIdx = Array.IndexOf(fileNamesWithoutExtensions, notesTXT[1].ToLower());
                            if (findIdx == -1)
                            {
                                findIdx = Array.FindIndex(fileNamesWithoutExtensions, l => l.Contains(notesTXT[1].ToLower()));
                            }
                            if (findIdx != -1)
                            {

                                // Example: for "a=C4=0,3" with folder 2 and a file named "c4" at
                                // index 5, the entry becomes "a=C4=2,5_". When nothing matches,
                                // the old index is kept.
                                notesTXT[2] = $"{folderIdx},{findIdx}";
                            }
                        }
                        settingtxt.AppendText($"{notesTXT[0]}={notesTXT[1]}={notesTXT[2]}_");




                    }
                }

            }
            // The grid is rebuilt from the rewritten text.
            ScaleSettingProcess();
        }
        /// <summary>
        /// Rebuilds settingtxt from dataSetGrid2. Rows with an empty code cell, such as the
        /// new-entry row, are skipped. A null scalecode or index cell becomes an empty field in the
        /// concatenation.
        /// </summary>
        private void ExcelSettoSettxt()
        {
            settingtxt.Text = "";
            foreach (DataGridViewRow row in dataSetGrid2.Rows)
            {
                if (row.Cells.Count>2)
                {
                    if (row.Cells[0].Value != null)
                    {
                        string setline = row.Cells[0].Value.ToString() + "=" + row.Cells[1].Value + "=" + row.Cells[2].Value + "_";
                        this.Invoke(new MethodInvoker(() => { settingtxt.AppendText(setline); }));
                    }
                }
                
            }

        }

        /// <summary>
        /// Clears dataSetGrid2, recreates its three columns, and adds one row for each settings
        /// entry with at least three '='-separated fields. It returns setbuffer, the same list
        /// object, refilled with the codes each time.
        /// </summary>
        private async Task<List<string>> ScaleSettingProcess()
        {
            await preparesemaphore.WaitAsync();
            // Columns are cleared first, so SetInitialize below never adds a duplicate set.
            this.Invoke(new MethodInvoker(() => {dataSetGrid2.Rows.Clear(); dataSetGrid2.Columns.Clear(); }));

            SetInitialize();
            this.Invoke(new MethodInvoker(()=>
            {
                string[] templines = settingtxt.Text.Split('_');
                setbuffer.Clear(); 
                foreach (string templine in templines)
                {

                    string[] valuedividetxt = templine.Split('=');
                    if (valuedividetxt.Count() > 2)
                    {
                        dataSetGrid2.Rows.Add(valuedividetxt[0], valuedividetxt[1], valuedividetxt[2]);
                        setbuffer.Add(valuedividetxt[0]);
                    }
                    
                }
                dataSetGrid2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            ));
            preparesemaphore.Release();
            return setbuffer;

        }
        /// <summary>
        /// Adds the code, scalecode and index columns that ScaleSettingProcess fills by position.
        /// </summary>
        private void SetInitialize()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = "Values[0]";
                column.HeaderText = "code";
                column.DataPropertyName = "Values[0]";
                column.Width = 40;
                // 가운데 정렬
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataSetGrid2.Columns.Add(column);

                DataGridViewTextBoxColumn column2 = new DataGridViewTextBoxColumn();
                column2.Name = "Values[1]";
                column2.HeaderText = "scalecode";
                column2.DataPropertyName = "Values[1]";
                column2.Width = 40;
                // 가운데 정렬
                column2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataSetGrid2.Columns.Add(column2);

                DataGridViewTextBoxColumn column3 = new DataGridViewTextBoxColumn();
                column3.Name = "Values[2]";
                column3.HeaderText = "index";
                column3.DataPropertyName = "Values[2]";
                column3.Width = 40;
                // 가운데 정렬
                column3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataSetGrid2.Columns.Add(column3);
            }));
        }

        /// <summary>
        /// Builds playbackList from the Tag of each note cell, in row then column order, instead of
        /// from the displayed text. An empty or missing Tag counts as "0,0", a rest. Each '&amp;'
        /// part of a tag is one entry.
        /// </summary>
        private async void prepareBufferFromExcelTag()
        {

            await disposetask();
            int playlinecnt = 0;

            int nowfoldernum;
            int nowscalenum;
            float noteintervalnum;
            string Utagvalues;
            // The progress total leaves out the new-entry row. With 10 rows the text runs from "0
            // / 9" to "9 / 9".
            int totalrow = dataNotesGrid1.Rows.Count - 1;
            string totallines = totalrow.ToString();
            playbackList.Clear();



            int baseplaytime = 0;
            this.Invoke((MethodInvoker)delegate { baseplaytime = int.Parse(playtimetxt.Text); });
            nowfoldernum = 0;
            nowscalenum = 0;
            noteintervalnum = 0;

            Utagvalues = "";
            int Columcnt = dataNotesGrid1.ColumnCount;
            foreach (DataGridViewRow row in dataNotesGrid1.Rows)
            {
                // The row's interval is kept until the next entry is added, so only the first note
                // after the interval column carries it. For "1,2&1,4" after an interval of 250,
                // the entries get 250 and 0.
                float notesintervaltemp = 0;
                for (int i = 0; i < Columcnt; i++)
                {
                    string headertxt = dataNotesGrid1.Columns[i].HeaderText;

                    if (headertxt == "interval")
                    {
                        if (row.Cells[i].Value != null)
                        {
                            if (row.Cells[i].Value.ToString().Trim() != "")
                            {
                                notesintervaltemp = float.Parse(row.Cells[i].Value.ToString());
                            }
                        }
                    }

                    else
                    {
                        if (row.Cells[i].Tag != null)
                        {
                            Utagvalues = row.Cells[i].Tag.ToString();
                        }
                        else
                        {
                            Utagvalues = "0,0";
                        }
                        string[] notesarr = Utagvalues.Split('&');
                        if (Utagvalues.Trim() == "")
                        {
                            notesarr[0] = "0,0";
                        }
                        foreach (var arritem in notesarr)
                        {
                            try
                            {

                                string[] Val = arritem.Split('x')[0].Split(',');
                                // An item without both folder and index ends the cell: its
                                // remaining '&' parts are skipped.
                                if (Val.Count() < 2)
                                {
                                    break;
                                }

                                nowfoldernum = int.Parse(Val[0]);
                                nowscalenum = int.Parse(Val[1]);
                                if (arritem.Contains('x'))
                                {
                                    // A cell such as "3,5x2" plays for 2 × baseplaytime.
                                    noteintervalnum = (int.Parse(arritem.Split('x')[1]) * baseplaytime);
                                }
                                else if (Val.Count() > 2)
                                {
                                    // "folder,index,duration" from before prepare carries its own
                                    // duration.
                                    noteintervalnum = int.Parse(Val[2]);
                                }
                                else
                                {

                                    // A plain "folder,index" plays for baseplaytime.
                                    noteintervalnum = baseplaytime;
                                }





                                MemoryStream memoryStream1 = new MemoryStream();
                                WaveOutEvent data = new WaveOutEvent();
                                // Both values negative ends the cell without adding an entry.
                                if (nowfoldernum < 0 && nowscalenum < 0)
                                {
                                    break;
                                }
                                // When either value is zero, the entry keeps an uninitialised
                                // player and an empty stream, and is kept as a rest that still
                                // takes its place and duration.
                                if (nowfoldernum != 0 && nowscalenum != 0)
                                {

                                    data = PrepareAudio(nowfoldernum, nowscalenum, out memoryStream1);
                                }

                                playbackList.Add(new AudioPlaybackInfo { Interval = notesintervaltemp, WaveOut = data, MS = memoryStream1, PlayTime = noteintervalnum, Volume = volume });


                                notesintervaltemp = 0;


                            }
                            catch (Exception ex)
                            {


                                // A bad number loses only that item. The loop goes on with the
                                // next one.
                                this.Invoke(new MethodInvoker(() => { errortxt.AppendText(ex.ToString()); }));
                            }


                        }
                    }
                }
                this.Invoke((MethodInvoker)delegate { updatetext(CurrentLineTxt, playlinecnt.ToString() + " / " + totallines, int.Parse(totallines), playlinecnt); });


                playlinecnt++;
            }
            this.Invoke(new MethodInvoker(() => { errortxt.AppendText("loaded count : " + playbackList.Count.ToString() + "\r\n"); }));

        }
        /// <summary>
        /// Builds playbackList from the displayed cell text. Each '&amp;' part is turned by
        /// convertindexing into "folder,index,duration" strings. Cells whose Value is null are
        /// skipped entirely, including the interval cell.
        /// </summary>
        private async void prepareBufferFromExcel()
        {
            await disposetask();
            int playlinecnt = 0;

            int nowfoldernum;
            int nowscalenum;
            float noteintervalnum;
            string Utagvalues;
            int totalrow = dataNotesGrid1.Rows.Count - 1;
            string totallines = totalrow.ToString();
            playbackList.Clear();



            int baseplaytime = int.Parse(playtimetxt.Text);
            nowfoldernum = 0;
            nowscalenum = 0;
            noteintervalnum = 0;
            Utagvalues = "";
            int Columcnt = dataNotesGrid1.ColumnCount;
            foreach (DataGridViewRow row in dataNotesGrid1.Rows)
            {
                // The row's interval, read from the "interval" column before its note columns.
                float notesintervaltemp = 0;
                for (int i = 0; i < Columcnt; i++)
                {
                    string headertxt = dataNotesGrid1.Columns[i].HeaderText;
                    if (row.Cells[i].Value != null)
                    {
                        Utagvalues = row.Cells[i].Value.ToString();
                        if (headertxt == "interval")
                        {
                            if (Utagvalues.Trim() != "")
                            {
                                notesintervaltemp = float.Parse(Utagvalues);
                            }
                        }
                        else
                        {
                            string[] notesarr = Utagvalues.Split('&');
                            if (Utagvalues.Trim() == "")
                            {
                                // An empty cell goes on to convertindexing as the single entry
                                // "쉼표".
                                notesarr[0] = "쉼표";
                            }
                            var indexing = convertindexing(notesarr);
                            foreach (var arritem in indexing)
                            {
                                try
                                {


                                    string[] notesstr = arritem.Split(',');
                                    nowfoldernum = int.Parse(notesstr[0]);
                                    nowscalenum = int.Parse(notesstr[1]);
                                    noteintervalnum = float.Parse(notesstr[2]);




                                    MemoryStream memoryStream1 = new MemoryStream();
                                    WaveOutEvent data = new WaveOutEvent();

                                    // Entries with a negative folder or index are not added. "0,0"
                                    // becomes a rest with an uninitialised player and an empty
                                    // stream.
                                    if (nowfoldernum >= 0 && nowscalenum >= 0)
                                    {

                                        if (nowfoldernum == 0 && nowscalenum == 0)
                                        {
                                            data = new WaveOutEvent();
                                        }
                                        else
                                        {
                                            data = PrepareAudio(nowfoldernum, nowscalenum, out memoryStream1);
                                        }
                                        playbackList.Add(new AudioPlaybackInfo { Interval = notesintervaltemp, WaveOut = data, MS = memoryStream1, PlayTime = noteintervalnum, Volume = volume });
                                        notesintervaltemp = 0;
                                    }

                                }
                                catch (Exception ex)
                                {

                                    this.Invoke(new MethodInvoker(() => { errortxt.AppendText(ex.ToString()); }));
                                }


                            }
                        }
                    }
                }
                this.Invoke((MethodInvoker)delegate { updatetext(CurrentLineTxt, playlinecnt.ToString() + " / " + totallines, int.Parse(totallines), playlinecnt); });


                playlinecnt++;
            }
            this.Invoke(new MethodInvoker(() => { errortxt.AppendText("loaded count : " + playbackList.Count.ToString() + "\r\n"); }));
        }
        /// <summary>
        /// Opens one file from wavFiles into memory and returns a WaveOutEvent initialised on it.
        /// The stream goes back through memoryStream so it can be stored with the player, whose
        /// reader reads from it. Out-of-range indexes give a null player and a null stream.
        /// </summary>
        private WaveOutEvent PrepareAudio(int folderIndex, int index, out MemoryStream memoryStream)
        {
            memoryStream = null;
            WaveOutEvent audioFilePlayer = null;
            if (folderIndex < wavFiles.Count&&index < wavFiles[folderIndex].Count)
            {
                memoryStream = CopyToMemoryStream(wavFiles[folderIndex][index]);
                WaveStream tempaudioFile = null;
                try
                {
                    // The reader is chosen by the ".wav" suffix, in any case. Every other file is
                    // opened as MP3.
                    if (wavFiles[folderIndex][index].EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                    {
                        tempaudioFile = new WaveFileReader(memoryStream);
                    }
                    else
                    {

                        tempaudioFile = new Mp3FileReader(memoryStream);
                    }
                    tempaudioFile.Position = 0; // 메모리 스트림 위치 초기화

                  

                    audioFilePlayer = new WaveOutEvent();
                    audioFilePlayer.Volume = volume;

                    audioFilePlayer.Init(tempaudioFile);

                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error initializing audio: " + ex.Message);
                    tempaudioFile?.Dispose();
                }

                return audioFilePlayer;
            }
            return audioFilePlayer;
        }
    }

    static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before the first window is created, which is why it comes before
            // Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
