/*
 * Plays a prepared list of audio samples in step with a note grid, records key presses into that
 * grid, converts grid cells to and from a comma-and-plus note text, and builds the on-screen piano
 * keys. playNotes walks playbackList and hands each item to Playdirectionprocess. That method
 * highlights the matching grid row, waits the item's interval and starts PlayPreparedAudioAsync,
 * whose playtask runs the NAudio player for the item's play time. The playbool flag is the shared
 * stop signal, and preparesemaphore lets only one playback step or labelrename run at a time. Key
 * buttons carry a dataSetGrid2 column-2 value in their Tag, RecordProcess stores such a value in a
 * cell's Tag, and convertindexing maps note names back to those values.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;


namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Plays one playbackList item as one step of the walk and returns its Interval, which
        /// playNotes uses to decide whether the grid line advances. The wait comes before the sound
        /// starts, so Interval is the gap since the previous step. The sound is started without
        /// being awaited, so it can still be sounding while the next step waits. When playbool is
        /// set, the item's player is instead passed on with volume 0, which stops and disposes it.
        /// </summary>
        private async Task<float> Playdirectionprocess(AudioPlaybackInfo item, int playlinecnt, string totalline, int direction)
        {
            // The semaphore is held from here to the final Release, so this runs one at a time
            // with labelrename. It is released in finally, so an exception in between does not
            // block later waits on it.
            await preparesemaphore.WaitAsync();
            try
            {
                float waittime = item.Interval;
                float playTime = item.PlayTime;
                float internalvolume = volume;
                Invoke((MethodInvoker)(() =>
                {
                    // volume is read again on the UI thread, so a change made during the walk
                    // takes effect from the next note.
                    internalvolume = volume;

                    // Row 0 and the row equal to totalline are never highlighted. The row at
                    // playlinecnt + direction is selected and set back to white, and the current
                    // row turns yellow. Example: playlinecnt 3 going forward selects row 4 and
                    // paints row 3 yellow.
                    if (playlinecnt > 0 && playlinecnt < int.Parse(totalline))
                    {
                        dataNotesGrid1.ClearSelection();
                        dataNotesGrid1.Rows[playlinecnt + direction].Selected = true;
                        dataNotesGrid1.Rows[playlinecnt + direction].DefaultCellStyle.BackColor = Color.White;
                        dataNotesGrid1.Rows[playlinecnt].DefaultCellStyle.BackColor = Color.Yellow;
                        // Keeps the current row about five rows below the top and does not scroll
                        // within five rows of either end. With 30 rows, row 12 scrolls so that row
                        // 7 is the first one shown.
                        if (playlinecnt > 5 && playlinecnt + 5 < int.Parse(totalline))
                            dataNotesGrid1.FirstDisplayedScrollingRowIndex = playlinecnt - 5;
                    }

                }));
                Invoke((MethodInvoker)(() =>
                {
                    // Shows progress as the line counter over the row total, e.g. "4 / 30".
                    CurrentLineTxt.Text = playlinecnt.ToString() + " / " + totalline;
                }));
                // An item without a player still returns its Interval, so it advances the line
                // counter, but it neither waits nor plays.
                if (item.WaveOut != null)
                {
                    WaveOutEvent waveOut = item.WaveOut;
                    MemoryStream MS = item.MS;
                    if (playbool == false)
                    {
                        // The semaphore stays held during this delay, so labelrename waits until
                        // the delay has ended.
                        await Task.Delay((int)waittime);
                        // Not awaited: the step returns while the note sounds, so a playTime
                        // longer than the next Interval makes notes overlap.
                        Task.Run(() => PlayPreparedAudioAsync(waveOut, playTime, MS, internalvolume));

                    }
                    else
                    {
                        // Awaited here, unlike the play path, so the stop and disposal finish
                        // before the row is reset and playNotes checks playbool.
                        await Task.Run(() => PlayPreparedAudioAsync(waveOut, playTime, MS, 0));

                    }
                    // The await may resume off the UI thread, so the row is reset through Invoke.
                    Invoke((MethodInvoker)(() => dataNotesGrid1.Rows[playlinecnt].DefaultCellStyle.BackColor = Color.White));


                }
                return waittime;
            }
            finally
            {
                preparesemaphore.Release();
            }
        }
        /// <summary>
        /// Walks the prepared samples forward (direction 1) or backward (direction -1) and plays
        /// each through Playdirectionprocess. A stop request sets playbool, and the walk breaks
        /// after the current item. Going forward the walk leaves out the last item of
        /// playbackList; going backward it takes every item.
        /// </summary>
        private async void playNotes(int direction)
        {
            // The method is async void, so an exception not caught here could not be observed by
            // any caller. An empty grid, which fails at Rows[0], ends up here and is written to
            // errortxt.
            try
            {
                // Cleared at the start so that a stop left over from an earlier walk does not end
                // this one at once.
                playbool = false;
                int playlinecnt = 0;
                int totalcol = dataNotesGrid1.Rows[0].Cells.Count;
                // The row total leaves out the grid's last row, and Playdirectionprocess uses it
                // as the upper limit for highlighting.
                int totalrowInt = dataNotesGrid1.Rows.Count - 1;
                string totalline = totalrowInt.ToString();
                dataNotesGrid1.FirstDisplayedScrollingRowIndex = 0;
                dataNotesGrid1.Rows[0].Selected = true;

                if (direction == 1)
                {
                    for (int i = 0; i < playbackList.Count - 1; i++)
                    {
                        var item = playbackList[i];

                        float waittime = await Playdirectionprocess(item, playlinecnt, totalline, direction);
                        if (waittime != 0)
                        {
                            playlinecnt += 1;
                        }


                        // Checked after each awaited step, so a stop takes effect once the current
                        // item has been handled.
                        if (playbool)
                        {
                            break;
                        }



                    }
                }
                else if (direction == -1)
                {

                    // Going backward, the counter starts at the last row index and counts down
                    // under the same non-zero-Interval rule.
                    playlinecnt = dataNotesGrid1.Rows.Count - 1;
                    for (int i = playbackList.Count - 1; i >= 0; i--)
                    {
                        var item = playbackList[i];
                        float waittime = await Playdirectionprocess(item, playlinecnt, totalline, direction);
                        if (waittime != 0)
                        {
                            playlinecnt -= 1;
                        }
                        if (playbool)
                        {
                            break;
                        }

                    }
                }

                // Cleared so that the next walk sees no pending stop.
                playbool = false;


            }
            catch (Exception ex)
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    errortxt.AppendText(ex.Message);
                }));
            }

            // Runs after both success and a caught error: it drops the highlight selection and
            // restores the play button's text.
            this.Invoke((MethodInvoker)(() =>
            {
                dataNotesGrid1.ClearSelection();
                PlayBtn.Text = "Play";
            }));

        }

        /// <summary>
        /// A volume of 0 is a stop command: the item's player and its MemoryStream are stopped and
        /// disposed. Any other volume plays the item on a new thread. The lambda calls playtask
        /// without awaiting it, and playtask returns its Task at its first await. So the thread,
        /// and therefore the Join, end soon after Play is called, and the Stop after playTimeMs
        /// runs later as a continuation.
        /// </summary>
        private async Task PlayPreparedAudioAsync(
            WaveOutEvent waveOut, float playTimeMs, MemoryStream MS, float internalvolume)
        {
            if (internalvolume == 0)
            {
                try
                {
                    if (waveOut != null)
                    {
                        waveOut.Stop();

                        waveOut.Dispose();
                        MS.Dispose();

                    }
                }
                catch (Exception ex)
                {
                    // This runs on a Task.Run thread, so errortxt is reached through Invoke.
                    this.Invoke((MethodInvoker)(() =>
                    {
                        errortxt.AppendText(ex.Message);
                    }));
                }
            }
            else
            {
                if (waveOut != null)
                {
                    Thread thr = new Thread(() =>
                    {
                        playtask(waveOut, playTimeMs, MS, internalvolume);
                    });//delegete로 익명메서드


                    // Join blocks the Task.Run worker, not the UI thread.
                    thr.Start();
                    thr.Join();
                }
            }



        }
        /// <summary>
        /// Sets the volume, starts the player and stops it after playTimeMs. The int cast drops
        /// fractions, so 250.9 waits 250 ms. The player is stopped but not disposed here, so it
        /// stays with its playbackList item.
        /// </summary>
        private async Task playtask(WaveOutEvent waveOut, float playTimeMs, MemoryStream MS, float internalvolume)
        {

            try
            {
                // Volume 0 never reaches this line, because PlayPreparedAudioAsync treats 0 as a
                // stop.
                waveOut.Volume = internalvolume;
                waveOut.Play();


                await Task.Delay((int)playTimeMs);
                waveOut.Stop();
            }
            catch (Exception ex)
            {
                // This can run on a worker thread, so errortxt is appended through Invoke. A rest's
                // uninitialised player lands here ("Must call Init first").
                this.Invoke((MethodInvoker)(() => { errortxt.AppendText(ex.ToString()); }));
            }


        }
        /// <summary>
        /// Disposes every prepared player and its stream, then empties playbackList so the next
        /// preparation starts from an empty list. The stream of an item without a player is not
        /// touched. Nothing here awaits, so the method completes synchronously. It appends to
        /// errortxt directly, so it has to run on the UI thread.
        /// </summary>
        private async Task disposetask()
        {
            if (playbackList.Count > 0)
            {
                foreach (var item in playbackList)
                {
                    if (item.WaveOut != null)
                    {
                        // A failure while disposing a stream is logged, and the loop goes on to
                        // the next item. A failure while disposing a player is not caught here.
                        item.WaveOut.Dispose();

                        try
                        {
                            item.MS.Dispose();

                        }
                        catch (Exception ex)
                        {
                            errortxt.AppendText(ex.Message);
                        }
                    }
                }
                // Clear comes after the loop because changing a List while foreach walks it
                // throws.
                playbackList.Clear();
            }
        }




        /// <summary>
        /// Empties the grid and blanks the stored selection, so the next RecordProcess call
        /// rebuilds the grid and writes from row 0, column 0.
        /// </summary>
        private void ExcelClearBtn_Click(object sender, EventArgs e)
        {
            dataNotesGrid1.Rows.Clear();
            dataNotesGrid1.Columns.Clear();
            SelColsTxt.Text = "";
            SelRowsTxt.Text = "";
        }

        private void recBtn_Click(object sender, EventArgs e)
        {
            // The text holds the recording state: RecordProcess writes only while it reads "●".
            // Switching to "■" pauses writing and enables PrepareBtn.
            if (recBtn.Text == "●")
            {
                recBtn.Text = "■";
                PrepareBtn.Enabled = true;
            }
            else
            {
                recBtn.Text = "●";
            }
        }





        /// <summary>
        /// Writes one recorded key into dataNotesGrid1. Column 0 of a new row holds the
        /// bpmintervaltxt interval, a note cell holds the display name, and the cell's Tag keeps
        /// the raw value. Everything runs inside Invoke, so callers on other threads are
        /// marshalled, and each return statement inside leaves only the lambda.
        /// </summary>
        private void RecordProcess(string wavindex)
        {
            this.Invoke((MethodInvoker)(() =>
            {
                if (recBtn.Text != "●")
                {
                    return;
                }
                int col;
                // TryParse leaves 0 on empty or bad text, so with nothing stored the write goes to
                // row 0, column 0.
                int.TryParse(SelColsTxt.Text, out col);
                int row;
                int.TryParse(SelRowsTxt.Text, out row);

                int inputinterval = 0;
                int.TryParse(bpmintervaltxt.Text, out inputinterval);



                string keyinput = wavindex;
                if (dataSetGrid2.Rows.Count < 1)
                {
                    MessageBox.Show("Need scale settings~~~~ ");
                    return;
                }
                // The display name is column 0 of the first dataSetGrid2 row whose column 2 equals
                // wavindex. With no match the raw value is written, as happens with the 쉼표 value
                // from AddRowBtn unless some row holds it.
                foreach (DataGridViewRow dr in dataSetGrid2.Rows)
                {
                    if (dr.Cells.Count > 2)
                    {
                        if (dr.Cells[2].Value != null && wavindex == dr.Cells[2].Value.ToString())
                        {
                            keyinput = dr.Cells[0].Value.ToString();
                            break;

                        }
                    }

                }
                if (dataNotesGrid1.Rows.Count < 1)
                {
                    initializingGrid(dataNotesGrid1, "none");
                    GridAddColumn(dataNotesGrid1, "none");
                }


                // With a cell selected, the note goes into it and the cursor moves one row down. A
                // row is appended first when the selection is near the end. Example: with 4 rows
                // and row 2 selected, 2 + 2 > 3, so a fifth row is added.
                if (dataNotesGrid1.SelectedCells.Count > 0)
                {
                    if (row + 2 > dataNotesGrid1.Rows.Count - 1)
                    {
                        dataNotesGrid1.Rows.Add(new object[] { inputinterval.ToString(), "" });
                        dataNotesGrid1.Rows[(dataNotesGrid1.Rows.Count - 1)].HeaderCell.Value = dataNotesGrid1.Rows.Count.ToString();
                    }

                    dataNotesGrid1.Rows[row].Cells[col].Value = keyinput;
                    dataNotesGrid1.Rows[row].Cells[col].Tag = wavindex;
                    dataNotesGrid1.ClearSelection();
                    // Moving the current cell updates the stored row and column through
                    // dataNotesGrid1_SelectionChanged, so consecutive records fill one column
                    // downward.
                    dataNotesGrid1.CurrentCell = dataNotesGrid1.Rows[row + 1].Cells[col];
                }
                else
                {

                    // With no cell selected, a row is appended with the interval and the name in
                    // column 1. The Tag is set on the second-to-last row, and the cursor is left
                    // on the last row's column 1.
                    dataNotesGrid1.Rows.Add(new object[] { inputinterval.ToString(), keyinput });
                    dataNotesGrid1.Rows[(dataNotesGrid1.Rows.Count - 1)].HeaderCell.Value = dataNotesGrid1.Rows.Count.ToString();
                    dataNotesGrid1.Rows[(dataNotesGrid1.Rows.Count - 2)].Cells[1].Tag = wavindex;
                    dataNotesGrid1.ClearSelection();
                    dataNotesGrid1.CurrentCell = dataNotesGrid1.Rows[(dataNotesGrid1.Rows.Count - 1)].Cells[1];
                }
            }));
        }

        /// <summary>
        /// Stores the position of the first selected cell as text, which RecordProcess and
        /// delcolBtn_Click later read back.
        /// </summary>
        private void dataNotesGrid1_SelectionChanged(object sender, EventArgs e)
        {
            if (dataNotesGrid1.SelectedCells.Count > 0)
            {
                SelRowsTxt.Text = dataNotesGrid1.SelectedCells[0].RowIndex.ToString();
                SelColsTxt.Text = dataNotesGrid1.SelectedCells[0].ColumnIndex.ToString();
            }
        }

        private void dataNotesGrid1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Turns note tokens into "value,ms" strings. The part before 'x' is the name, and the
        /// number after it multiplies playtimetxt. Example: with playtime 250, "c4x3" becomes the
        /// column-2 value at c4's setbuffer position plus ",750", and a rest becomes "0,0,750".
        /// Null and empty tokens are skipped, and names not in setbuffer are dropped.
        /// </summary>
        private List<string> convertindexing(string[] notetokens)
        {
            List<string> indexes = new List<string>();
            int playtime = 0;
            // playtimetxt is read on the UI thread through Invoke, because this method may be
            // called from another thread.
            this.Invoke((MethodInvoker)(() =>
            {
                playtime = int.Parse(playtimetxt.Text);
            }));


            foreach (string item in notetokens)
            {

                if (item == null)
                    continue;
                string n = item.Split('x')[0];
                if (n == null || n.Trim() == "")
                    continue;
                int cnt = 1;
                if (item.Contains('x'))
                {
                    // Only the text after the first 'x' is used as the count: "c4x2" gives cnt 2.
                    cnt = int.Parse(item.Split('x')[1]);
                }
                string notemap = "," + (cnt * playtime).ToString();
                // A rest is recognised by 쉼표 or "0,0" in the name; it keeps its duration but has
                // no sample.
                if (n.Contains("쉼표") || n.Contains("0,0"))
                {
                    indexes.Add("0,0" + notemap);
                    continue;
                }


                // The setbuffer position is used directly as a dataSetGrid2 row index, so the two
                // must stay in the same order.
                int index = setbuffer.IndexOf(n);
                if (index > 0)
                {
                    indexes.Add(dataSetGrid2.Rows[index].Cells[2].Value.ToString() + notemap);

                }
            }

            return indexes;
        }

        /// <summary>
        /// Writes the notes grid out as text. Each note column after column 0 becomes a
        /// comma-terminated list of its cells in row order, and columns are joined with '+'. A null
        /// cell gives an empty entry. Example: a column holding c4x3, "", "", d4 becomes
        /// "c4x3,d4,".
        /// </summary>
        private void ExceltoNotesBtn_Click(object sender, EventArgs e)
        {
            string notes = "";
            int totalcol = dataNotesGrid1.Columns.Count;
            for (int i = 1; i < totalcol; i++)
            {
                // The empty slots after an "xN" cell are the ones ▼data made for it, so they are
                // left out: the xN in the text makes them again.
                int heldslots = 0;
                foreach (DataGridViewRow dr in dataNotesGrid1.Rows)
                {
                    if (heldslots > 0 && (dr.Cells[i].Value == null || dr.Cells[i].Value.ToString() == ""))
                    {
                        heldslots--;
                        continue;
                    }
                    heldslots = 0;
                    if (dr.Cells[i].Value != null)
                    {

                        // 0,0 is written as 쉼표 so that its comma is not read as a separator in the
                        // comma-joined text.
                        notes += dr.Cells[i].Value.ToString().Replace("0,0", "쉼표");
                        notes += ",";
                        // heldslots is the sum of N−1 over every xN in the cell, with each match
                        // floored at 0: "c4x3" holds 2 slots, and "c4x1" or "c4x0" holds none.
                        heldslots = Regex.Matches(dr.Cells[i].Value.ToString(), @"x(\d+)").Cast<Match>().Sum(m => Math.Max(0, int.Parse(m.Groups[1].Value) - 1));
                    }
                    else
                    {
                        notes += ",";
                    }

                }
                // No '+' follows the last column.
                if (i < totalcol - 1)
                    notes += "+";
            }
            notestxt.Text = notes;
        }

        /// <summary>
        /// Deletes the column whose index is in SelColsTxt, then renames every remaining column to
        /// value[index] by position. Removing column 1 of three turns value[2] into value[1].
        /// SelColsTxt must hold a number, so a cell must have been selected since the last clear.
        /// </summary>
        private void delcolBtn_Click(object sender, EventArgs e)
        {
            this.Invoke((MethodInvoker)(() =>
            {
                int selectindex = int.Parse(SelColsTxt.Text);

                foreach (DataGridViewRow dr in dataNotesGrid1.Rows)
                {
                    if (selectindex <= dr.Cells.Count)
                        dr.Cells[selectindex].Value = "";
                }
                dataNotesGrid1.Columns.RemoveAt(selectindex);

                dataNotesGrid1.Refresh();
                //update column header

                int columindex = 0;
                foreach (DataGridViewColumn column in dataNotesGrid1.Columns)
                {
                    column.Name = "value[" + columindex.ToString() + "]";
                    column.DataPropertyName = "value[" + columindex.ToString() + "]";

                    columindex++;

                }
            }));
        }

        private void errortxt_TextChanged(object sender, EventArgs e)
        {
            // AppendText moves the caret to the end, so scrolling to it keeps the newest error
            // text in view.
            errortxt.ScrollToCaret();
        }

        private void AddRowBtn_Click(object sender, EventArgs e)
        {

            // Records a rest through the same path as a key, so it lands in the selected cell or
            // in a new row.
            RecordProcess("쉼표");
        }

        /// <summary>
        /// Builds seven octaves of piano keys on the form, octaves 1 to 7, each with seven white
        /// and five black buttons plus labels. Each button's Tag holds its note's dataSetGrid2
        /// column-2 value. At the end it starts labelrename.
        /// </summary>
        private void initializekeytable()
        {
            baseocta = 1;
            #region 처음음값
            // Left edge and top of the keyboard. currentwidth grows by one octave width, 7 × 38 =
            // 266, after each octave.
            int currentwidth = 15;

            int currentheight = 700;
            int whitewidth = 38;
            int whiteheight = 200;
            int blackwidth = 25;
            int blackheight = 120;
            string[] whitekey = new string[7] { "C", "D", "E", "F", "G", "A", "B" };
            int noteterm = 38;
            string[] blackkey = new string[5] { "Db", "Eb", "Gb", "Ab", "Bb" };
            float blackhalfterm = 12.5f;
            #endregion
            int octave = 7;
            int shortindex = 0;
            int singleindex = 0;
            int pianoblackindex = 0;
            int pianoindex = 0;




            for (int i = baseocta; i < baseocta + octave; i++)
            {
                for (int whiteindex = 0; whiteindex < whitekey.Length; whiteindex++)
                {
                    var tempwhitekey = whitekey[whiteindex] + i.ToString();
                    tempwhitekey = tempwhitekey.ToLower();

                    string tempwavindex = "";
                    string tempwavname = tempwhitekey;
                    // The second comma field of InstrumentTxt selects the mapping. Without
                    // "piano", white keys take dataSetGrid2 rows in order, restarting at row 0
                    // when a row's column 2 is empty, and the label shows that row's column 1.
                    // With "piano", each key uses the row whose column 1 equals its name, e.g.
                    // "c3".
                    if (!InstrumentTxt.Text.Split(',')[1].ToLower().Contains("piano"))
                    {
                        if (dataSetGrid2.Rows[singleindex].Cells[2].Value != null)
                        {
                            tempwavindex = dataSetGrid2.Rows[singleindex].Cells[2].Value.ToString();
                            tempwavname = dataSetGrid2.Rows[singleindex].Cells[1].Value.ToString();
                        }
                        else
                        {
                            singleindex = 0;
                            tempwavindex = dataSetGrid2.Rows[singleindex].Cells[2].Value.ToString();
                            tempwavname = dataSetGrid2.Rows[singleindex].Cells[1].Value.ToString();
                        }


                        if (singleindex > dataSetGrid2.Rows.Count)
                        {
                            singleindex = 0;
                        }
                    }
                    else
                    {
                        foreach (DataGridViewRow dr in dataSetGrid2.Rows)
                        {
                            if (dr.Cells[1].Value != null)
                            {
                                if (dr.Cells[1].Value.ToString().ToLower() == tempwhitekey)
                                {
                                    tempwavindex = dr.Cells[2].Value.ToString();
                                    break;
                                }
                            }

                        }
                    }


                    Button whitebutton = new Button();
                    whitebutton.Name = "piano" + tempwhitekey;

                    whitebutton.Text = tempwhitekey;
                    whitebutton.Size = new Size(whitewidth, whiteheight);
                    // White keys are 38 px apart: in the second octave, "d2" sits at 281 + 38 =
                    // 319.
                    whitebutton.Location = new Point(noteterm * whiteindex + currentwidth, currentheight);
                    whitebutton.BackColor = Color.White;
                    whitebutton.TextAlign = ContentAlignment.BottomCenter;
                    whitebutton.Tag = tempwavindex;
                    whitebutton.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                    // Hovering over a key raises the same handler as clicking it.
                    whitebutton.MouseEnter += new EventHandler(PianoKey_Click);
                    whitebutton.Click += new EventHandler(PianoKey_Click);
                    Controls.Add(whitebutton);

                    var shortlabel = new Label();
                    shortlabel.Name = tempwhitekey;

                    shortlabel.Text = tempwavname;
                    shortlabel.Tag = tempwavindex;
                    shortlabel.Location = new Point(noteterm * whiteindex + currentwidth, currentheight + whiteheight);

                    shortlabel.AutoSize = true;
                    shortlabel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                    Controls.Add(shortlabel);
                    shortlabel.BringToFront();

                    var shortcutlabel = new Label();
                    shortcutlabel.Name = "pianoshorts" + shortindex.ToString();

                    shortcutlabel.Text = "shorts" + shortindex.ToString();
                    shortcutlabel.Location = new Point(noteterm * whiteindex + currentwidth + 10, currentheight + whiteheight + shortlabel.Height);

                    shortcutlabel.AutoSize = true;
                    shortcutlabel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                    Controls.Add(shortcutlabel);
                    shortcutlabel.BringToFront();




                    shortindex++;
                    singleindex++;



                }


                #region blackkey
                pianoblackindex = 0;
                var blackindex = 0;

                // i_black runs from 0 to 5 and skips slot 2, the gap between E and F. So the five
                // black keys sit at slots 0, 1, 3, 4 and 5 while blackindex walks from Db to Bb.
                for (int i_black = 0; i_black < blackkey.Length + 1; i_black++)
                {
                    //black button

                    switch (i_black)
                    {
                        case 2:
                            continue;

                        case 6:
                            continue;

                        case 9:
                            continue;

                        case 13:
                            continue;

                    }

                    string tempblackkey = blackkey[blackindex] + i.ToString();
                    tempblackkey = tempblackkey.ToLower();
                    var tempwavindex = "";
                    foreach (DataGridViewRow dr in dataSetGrid2.Rows)
                    {
                        if (dr.Cells[1].Value != null)
                        {
                            if (dr.Cells[1].Value.ToString().ToLower() == tempblackkey)
                            {
                                tempwavindex = dr.Cells[2].Value.ToString();
                                break;
                            }
                        }

                    }
                    Button blackbutton = new Button();
                    blackbutton.Name = "piano" + tempblackkey;
                    blackbutton.Text = tempblackkey;
                    blackbutton.Size = new Size(blackwidth, blackheight);
                    // x = 38 × slot + 38 − 12 + octave left. This centres the 25 px key on the
                    // edge between two white keys: the first Db spans 41 to 66, around the C/D
                    // edge at 53.
                    blackbutton.Location = new Point(noteterm * i_black + whitewidth - (int)blackhalfterm + currentwidth, currentheight);
                    blackbutton.BackColor = Color.Black;
                    blackbutton.ForeColor = Color.White;
                    blackbutton.TextAlign = ContentAlignment.BottomCenter;
                    blackbutton.Tag = tempwavindex;
                    blackbutton.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;


                    blackbutton.MouseEnter += new EventHandler(PianoKey_Click);
                    blackbutton.Click += new EventHandler(PianoKey_Click);
                    Controls.Add(blackbutton);
                    // Brought to the front so it draws over the white keys it overlaps.
                    blackbutton.BringToFront();
                    var shortlabel = new Label();
                    // pianoindex is not reset per octave, so these label names stay unique across
                    // all octaves.
                    shortlabel.Name = "pianoblack" + pianoindex.ToString();

                    shortlabel.Text = "black" + pianoindex.ToString();
                    shortlabel.Location = new Point(noteterm * i_black + whitewidth - (int)blackhalfterm + currentwidth, currentheight + blackheight);

                    shortlabel.AutoSize = true;
                    shortlabel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                    Controls.Add(shortlabel);
                    shortlabel.BringToFront();

                    pianoblackindex++;
                    pianoindex++;
                    blackindex++;
                }
                #endregion
                currentwidth += noteterm * whitekey.Length;
            }

            // The returned Task is not awaited, so labelrename runs on after this method returns,
            // waiting on preparesemaphore if a playback step holds it.
            labelrename();
        }

        /// <summary>
        /// Shows one octave of setting keys, octave baseocta, on tabPage3 just below and to the
        /// right of the clicked button. It also adds a dataGridshrotcutView row headed by each
        /// key's name, twelve rows per call. Each call advances baseocta, so repeated clicks step
        /// through the octaves. The earlier keys are removed, but the shortcut rows from earlier
        /// calls stay.
        /// </summary>
        private async Task initializekeysettingtable(object sender)
        {

            int maxoctavevalue = 0;
            try
            {
                // A bad or empty limit is logged and leaves maxoctavevalue at 0, which fails the
                // check below for any baseocta above 0.
                maxoctavevalue = int.Parse(octavelimittxt.Text);
            }
            catch (Exception ex)
            {
                errortxt.AppendText(ex.ToString());


            }

            // Past the limit the message is shown and nothing is drawn, though baseocta still
            // advances.
            if (maxoctavevalue < baseocta)
            {
                baseocta++;
                setingmsgrichTextBox.AppendText("미리 준비된 피아노 음원의 옥타브값은 여기까지 입니다.\r\n");
                setingmsgrichTextBox.AppendText("prepared piano sound sample octave limit....\r\n");
                return;
            }
            // A sender that is not a Button only advances baseocta.
            if (sender is Button)
            {
                await terminatepianobutton("setting");
                Button existbutton = (Button)sender;
                int onsetxinitleft = existbutton.Left;
                int onsetyinitlower = existbutton.Bottom;
                // Keys start 7 px to the right of the button's left edge and 7 px below its
                // bottom.
                int onsetleft = onsetxinitleft + 7;
                int onsetlower = onsetyinitlower + 7;
                #region 처음음값
                int whitewidth = 38;
                int whiteheight = 200;
                int blackwidth = 25;
                int blackheight = 120;
                string[] whitekey = new string[7] { "C", "D", "E", "F", "G", "A", "B" };
                int noteterm = 38;
                string[] blackkey = new string[5] { "Db", "Eb", "Gb", "Ab", "Bb" };
                float blackhalfterm = 12.5f;
                #endregion
                int octavecnt = 1;

                var shortindex = 0;
                var singleindex = 0;

                var pianoblackindex = 0;
                var pianoindex = 0;
                var currentside = onsetleft;

                // octavecnt is 1, so this loop draws only octave baseocta.
                for (int i = baseocta; i < baseocta + octavecnt; i++)
                {
                    //whitekey
                    for (int whiteindex = 0; whiteindex < whitekey.Length; whiteindex++)
                    {
                        var tempwhitekey = whitekey[whiteindex] + i.ToString();
                        tempwhitekey = tempwhitekey.ToLower();


                        var tempwavindex = "";
                        foreach (DataGridViewRow dr in dataSetGrid2.Rows)
                        {
                            if (dr.Cells[1].Value != null)
                            {
                                if (dr.Cells[1].Value.ToString().ToLower() == tempwhitekey)
                                {
                                    tempwavindex = dr.Cells[2].Value.ToString();
                                    break;
                                }
                            }

                        }
                        Button whitebutton = new Button();
                        whitebutton.Name = "setting" + tempwhitekey;
                        whitebutton.Text = tempwhitekey;
                        whitebutton.Size = new Size(whitewidth, whiteheight);
                        whitebutton.Location = new Point(noteterm * whiteindex + currentside, onsetlower);
                        whitebutton.BackColor = Color.White;
                        whitebutton.TextAlign = ContentAlignment.BottomCenter;
                        whitebutton.Tag = tempwavindex;
                        whitebutton.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                        whitebutton.MouseEnter += new EventHandler(PianoKey_Click);
                        whitebutton.Click += new EventHandler(PianoKey_Click);

                        tabPage3.Controls.Add(whitebutton);

                        whitebutton.BringToFront();
                        // Invoke runs the row add on the UI thread. Each key gets one empty row
                        // whose header is the key's name.
                        Invoke((MethodInvoker)(() =>
                        {
                            var row1 = dataGridshrotcutView.Rows.Add(new object[] { "" });
                            dataGridshrotcutView.Rows[row1].HeaderCell.Value = tempwhitekey;
                        }));
                        shortindex++;
                        singleindex++;

                    }

                    #region blackkey
                    pianoblackindex = 0;
                    var blackindex = 0;
                    for (int i_black = 0; i_black < blackkey.Length + 1; i_black++)
                    {
                        //black button

                        switch (i_black)
                        {
                            case 2:
                                continue;

                            case 6:
                                continue;

                            case 9:
                                continue;

                            case 13:
                                continue;

                        }

                        var tempblackkey = blackkey[blackindex] + i.ToString();
                        tempblackkey = tempblackkey.ToLower();


                        var tempwavindex = "";

                        foreach (DataGridViewRow dr in dataSetGrid2.Rows)
                        {
                            if (dr.Cells[1].Value != null)
                            {
                                if (dr.Cells[1].Value.ToString().ToLower() == tempblackkey)
                                {
                                    tempwavindex = dr.Cells[2].Value.ToString();
                                    break;
                                }
                            }

                        }
                        Button blackbutton = new Button();
                        blackbutton.Name = "setting" + tempblackkey;
                        blackbutton.Text = tempblackkey;
                        blackbutton.Size = new Size(blackwidth, blackheight);
                        blackbutton.Location = new Point(noteterm * i_black + whitewidth - (int)blackhalfterm + currentside, onsetlower);
                        blackbutton.BackColor = Color.Black;
                        blackbutton.ForeColor = Color.White;
                        blackbutton.TextAlign = ContentAlignment.BottomCenter;
                        blackbutton.Tag = tempwavindex;
                        blackbutton.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                        blackbutton.MouseEnter += new EventHandler(PianoKey_Click);
                        blackbutton.Click += new EventHandler(PianoKey_Click);
                        tabPage3.Controls.Add(blackbutton);

                        blackbutton.BringToFront();
                        Invoke((MethodInvoker)(() =>
                        {
                            var row1 = dataGridshrotcutView.Rows.Add(new object[] { "" });
                            dataGridshrotcutView.Rows[row1].HeaderCell.Value = tempblackkey;
                        }));
                        pianoblackindex++;
                        pianoindex++;
                        blackindex++;
                    }
                    #endregion
                    currentside += noteterm * whitekey.Length;
                }
            }
            // Reached whenever the limit check passes, so the next call shows the next octave.
            baseocta++;


        }

        /// <summary>
        /// Disposes every control whose name contains searchTerm, with a case-sensitive match, and
        /// logs each name to errortxt. Nothing in it awaits, so it finishes before the caller's
        /// await resumes.
        /// </summary>
        private async Task terminatepianobutton(string searchTerm)
        {

            // ToArray takes a snapshot first, because disposing a control removes it from Controls
            // during the loop. The form's children and the key setting tab's (its "setting" keys)
            // are searched.
            foreach (var control in Controls.OfType<Control>().Concat(tabPage3.Controls.OfType<Control>()).Where(c => c.Name.Contains(searchTerm)).ToArray())
            {
                this.errortxt.AppendText(control.Name);
                control.Dispose();
            }
            // A second pass over the form's own Labels. Controls disposed in the first pass are no
            // longer among them.
            foreach (var control in Controls.OfType<System.Windows.Forms.Label>().Where(c => c.Name.Contains(searchTerm)).ToArray())
            {
                this.errortxt.AppendText(control.Name);
                control.Dispose();
            }

        }

        /// <summary>
        /// While holding preparesemaphore, relabels the form labels pianokey0 to pianokey48 from
        /// dataSetGrid2, so it cannot overlap a playback step. When the folder of
        /// wavFiles[cindex][1] contains "piano", the labels are only cleared. Otherwise each label
        /// gets the column-0 name of the row whose column 2 is "cindex,note". Example: with cindex
        /// 3, pianokey12 shows the name from the row holding "3,12".
        /// </summary>
        private async Task labelrename()
        {
            await preparesemaphore.WaitAsync();
            try
            {
                // cindex is the integer before the comma in row 1, column 2. If that row or number
                // is missing, the parse throws, finally still releases the semaphore, and the
                // returned Task faults.
                var cindex = int.Parse(dataSetGrid2.Rows[1].Cells[2].Value.ToString().Split(',')[0]);
                var issingle = false;
                if (Path.GetDirectoryName(wavFiles[cindex][1]).ToLower().Contains("piano"))
                {
                    issingle = true;
                }
                for (int noteIndex = 0; noteIndex < 49; noteIndex++)
                {
                    if (noteIndex > 49)
                        break;
                    string currentnote = $"{cindex},{noteIndex}";
                    var pianokeyname = $"pianokey{noteIndex}";

                    // Only the form's direct children are searched, and a matching control that is
                    // not a Label is left alone.
                    var controls = Controls.Find(pianokeyname, false);

                    if (controls.Length > 0 && controls[0] is Label label)
                    {
                        this.Invoke((MethodInvoker)(() =>
                        {

                            label.Text = "";
                        }));
                        if (issingle == false)
                        {
                            bool found = false;
                            foreach (DataGridViewRow row in dataSetGrid2.Rows)
                            {
                                // Each check goes through Invoke because the method may continue
                                // off the UI thread after WaitAsync. found is set inside the
                                // delegate and can be read afterwards because Invoke blocks until
                                // the delegate has run.
                                this.Invoke((MethodInvoker)(() =>
                                {
                                    if (row.Cells[0].Value != null)
                                    {

                                        // Rows with an empty column 0 are skipped, and the first
                                        // match wins.
                                        if (row.Cells[2].Value.ToString() == currentnote)
                                        {
                                            label.Text = row.Cells[0].Value.ToString();
                                            found = true;
                                        }
                                    }
                                }));
                                if (found)
                                    break;
                            }
                        }


                    }
                }
            }
            finally
            {
                preparesemaphore.Release();
            }
            // shortcutrename runs after the semaphore has been released, outside the locked
            // section.
            shortcutrename();
        }


    }
}
