/*
 * Handles the notes grid's clipboard, delete and undo keys, the computer-keyboard piano with its
 * octave shortcut labels, links opened in the browser, and self-upgrade and sound-set download
 * from an update server. Form1_KeyDown is the hub: with the grid focused it sends Ctrl+V to one of
 * three paste methods, Ctrl+C to CopyClipBoard, Delete to delSelectedCell and Ctrl+Z to Undo, then
 * handles octave keys and note keys for every key press. Grid changes share the undoing flag and
 * undoStack: each change first snapshots the whole grid as tab and CRLF text through stack_undo,
 * and Undo reads a snapshot back with GetNoteValuesFromClipBoard, the same column reader the paste
 * uses. Note keys find a button whose text is the note name and click it, which reaches
 * PianoKey_Click and plays the sample on a pool thread. upgraderoutine compares a date from the
 * server with a local file's creation date and, once the user agrees, backs up, replaces and
 * starts the file.
 */
using System.Data;
using System.Diagnostics;
using System.Media;
using System.Net;
using System.Net.Mime;
using NAudio.Wave;
using System;
using NAudio.Mixer;
using NAudio.CoreAudioApi;
using System.Numerics;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Principal;
using WinFormsApp1.codes;
using System.Drawing;
using static NAudio.Dsp.BiQuadFilter;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
        private async void shortcutrename()
        {
            // Held for the whole relabelling, so two calls from quick octave presses, or other
            // preparesemaphore holders, do not write the labels at the same time.
            await preparesemaphore.WaitAsync();

            int ctrlkeyindex = 0;
            // Letters shown on the labels, in the order they are handed out; they match the keys
            // that Form1_KeyDown maps to notes.
            string[] blackshortkeys = new string[10] { "2", "3", "5", "6", "7", "G", "H", "K", "L", ";" };
            string[] whiteshortkeys = new string[14] { "Q", "W", "E", "R", "T", "Y", "U", "V", "B", "N", "M", ",", ".", "/" };

            // Find all labels
            string searchTerm = "pianoshorts";
            // This search only yields the count; each label is then looked up by the exact name
            // pianoshorts{i}, so a missing index is skipped.
            Label[] labelsContainingPianoKeyNotes = this.Controls.OfType<Label>().Where(label => label.Name.Contains(searchTerm)).ToArray();
            int labelsCount = labelsContainingPianoKeyNotes.Length;

            for (int i = 0; i < labelsCount; i++)
            {
                string controlName = $"pianoshorts{i}";
                Control[] controls = this.Controls.Find(controlName, false);
                if (controls.Length > 0)
                {
                    Control control = controls[0];
                    if (control is Label label)
                    {
                        // White key i lies in octave i / 7, seven labels per octave. A label is
                        // lit when its octave is leftocta or rightocta and that value is below 7.
                        // Letters go out in ascending i, so the lower octave gets Q to U whichever
                        // side it is: leftocta 4 and rightocta 3 give labels 21 to 27 the letters
                        // Q to U and labels 28 to 34 the letters V to /.
                        if (i >= leftocta * 7 && i < (leftocta + 1) * 7 && leftocta < 7 || i >= rightocta * 7 && i < (rightocta + 1) * 7 && rightocta < 7)
                        {
                            this.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                            {
                                label.Text = whiteshortkeys[ctrlkeyindex];
                                label.Font = new System.Drawing.Font(label.Font, FontStyle.Bold);
                                label.BackColor = System.Drawing.Color.Yellow;
                            });
                            // Counts only lit labels, so the second octave continues where the
                            // first stopped.
                            ctrlkeyindex++;
                            if (ctrlkeyindex > whiteshortkeys.Length)
                            {
                                ctrlkeyindex = 0;
                            }
                        }
                        else
                        {
                            this.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                            {
                                label.Text = "";
                                label.Font = new System.Drawing.Font(label.Font, FontStyle.Regular);
                                label.BackColor = System.Drawing.Color.Transparent;
                            });
                        }

                    }
                }
            }

            // Find all black keys
            searchTerm = "pianoblack";
            // Same scheme for black keys, five labels per octave, using their own letter list and
            // a counter started again at 0.
            Label[] blackLabels = this.Controls.OfType<Label>().Where(label => label.Name.Contains(searchTerm)).ToArray();
            int blacklabelsCount = blackLabels.Length;
            ctrlkeyindex = 0;
            for (int i = 0; i < blacklabelsCount; i++)
            {
                string controlName = $"pianoblack{i}";
                Control[] controls = this.Controls.Find(controlName, false);
                if (controls.Length > 0)
                {
                    Control control = controls[0];
                    if (control is Label label)
                    {
                        // Invoke runs the delegate and waits for it, so ctrlkeyindex, which
                        // changes inside the delegate, is updated before the next label is
                        // handled.
                        this.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                        {
                            label.Text = blackshortkeys[ctrlkeyindex];
                            // Black key i is in octave i / 5; for leftocta 2 labels 10 to 14 are
                            // lit, and the counter wraps to 0 after the tenth letter.
                            if (i >= rightocta * 5 && i < (rightocta + 1) * 5 && rightocta < 7 || i >= leftocta * 5 && i < (leftocta + 1) * 5 && leftocta < 7)
                            {
                                label.Text = blackshortkeys[ctrlkeyindex];
                                label.Font = new System.Drawing.Font(label.Font, FontStyle.Bold);
                                label.BackColor = System.Drawing.Color.Yellow;
                                ctrlkeyindex++;
                                if (ctrlkeyindex > blackshortkeys.Length - 1)
                                {
                                    ctrlkeyindex = 0;
                                }
                            }
                            else
                            {
                                label.Text = "";
                                label.Font = new System.Drawing.Font(label.Font, FontStyle.Regular);
                                label.BackColor = System.Drawing.Color.Transparent;
                            }
                        });
                    }
                }
            }
            // Released only after both label sets are done, so the next waiter sees a finished
            // layout.
            preparesemaphore.Release();
        }

        /// <summary>
        /// Click handler of the note buttons, reached either by a mouse click or by PerformClick
        /// from Form1_KeyDown.
        /// </summary>
        private void PianoKey_Click(object sender, EventArgs e)
        {
            // With mute checked, neither the mouse nor the keyboard makes a sound.
            if (PianoMuteCheckBox.Checked)
            {
                return;
            }
            Button key = sender as Button;
            if (key != null && key.Tag != null)
            {
                // The Tag must hold two comma-separated integers, folder index then file index;
                // int.Parse throws on anything else and a Tag without a comma leaves no second
                // part.
                string[] keytextindexs = key.Tag.ToString().Split(',');
                // An empty folder part falls back to folder 1, file 1 and leaves a line in
                // errortxt.
                if (keytextindexs[0] == null || keytextindexs[0] == "")
                {
                    keytextindexs = "1,1".Split(',');
                    errortxt.AppendText("keyboard key tag value null \r\n");
                }
                int folderIndex = int.Parse(keytextindexs[0]);
                int fileIndex = int.Parse(keytextindexs[1]);
                this.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                {
                    // pianoblink runs on a pool thread so a held note does not block the UI; it
                    // gets the button, the note length from noteplaytime and both indices.
                    Task.Run(() => { pianoblink(key, (int)noteplaytime, folderIndex, fileIndex, -1); });
                });
            }
            else
            {
                this.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                {
                    errortxt.AppendText("key == null && key.Tag == null \r\n");
                });
            }
        }

        /// <summary>
        /// Opens a fixed web address in the default browser through LinkLauncher.
        /// </summary>
        private void COREALABEL_Click(object sender, EventArgs e)
        {
            string linkname = "http://www.updates.example/index.php?ct=bankinfo";
            LinkLauncher(linkname);
        }

        /// <summary>
        /// Starts cmd with /c start and the address, and no console window, so the shell opens it
        /// with the default handler; if cmd cannot be started, a message box shows the exception
        /// text.
        /// </summary>
        private void LinkLauncher(string temp)
        {
            try
            {
                Process.Start(new ProcessStartInfo("cmd", $"/c start " + temp) { CreateNoWindow = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show("웹 브라우저를 열 수 없습니다: " + ex.Message);
            }
        }

        /// <summary>
        /// Pastes a block at the row in SelRowsTxt and the column in SelColsTxt. Example:
        /// "a\tb\r\nc\td" with row 5 and column 2 writes a and c to rows 5 and 6 of column 2, and b
        /// and d to rows 5 and 6 of column 3.
        /// </summary>
        private async void PasteClipboardData(string tmpClipboardtxt)
        {
            if (string.IsNullOrEmpty(tmpClipboardtxt))
            {
                return;
            }
            // The snapshot is pushed before undoing is set, because stack_undo returns without
            // pushing while undoing is true.
            await Task.Run(() =>
            {
                stack_undo();
            });
            // While true, stack_undo and dataNotesGrid1_CellBeginEdit skip their snapshots, so the
            // whole paste is one undo step.
            undoing = true;
            // Assuming the clipboard data is in text format
            string[] tmpClipboardlines = tmpClipboardtxt.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // The first line's tab count sets how many columns are pasted; later lines with more
            // fields have their extra fields ignored.
            string[] firstline = tmpClipboardlines[0].Split('\t');
            int strcolcount = firstline.Count();
            for (int clipcols = 0; clipcols < strcolcount; clipcols++)
            {
                // Values of one clipboard column, read down to the first line that has too few
                // fields.
                List<string> notesvalues = GetNoteValuesFromClipBoard(tmpClipboardtxt, clipcols);
                int notecounts = notesvalues.Count;
                // Read again for each column, so a non-integer in either box throws out of this
                // method.
                int droprow = int.Parse(SelRowsTxt.Text);
                int pastecol = int.Parse(SelColsTxt.Text) + clipcols;
                int rowindex = 0;
                errortxt.Text = (pastecol + clipcols).ToString();
                // Columns are added one at a time until pastecol exists.
                while (pastecol > dataNotesGrid1.ColumnCount - 1)
                {
                    GridAddColumn(dataNotesGrid1, "none");
                }
                // Rows are added through ModAddindex when the block would reach the last row.
                if (droprow + notesvalues.Count >= dataNotesGrid1.RowCount)
                {
                    ModAddindex(notecounts, droprow, pastecol);
                }
                dataNotesGrid1.Refresh();
                // Only rows droprow to droprow + notecounts - 1 are written; other rows are left
                // as they are.
                foreach (DataGridViewRow row in dataNotesGrid1.Rows)
                {
                    // 조건에 따라 셀 값 변경
                    if (rowindex >= droprow && rowindex < notecounts + droprow)
                    {
                        row.Cells[pastecol].Value = notesvalues[rowindex - droprow];
                    }
                    rowindex++;
                }
            }
            dataNotesGrid1.Refresh();
            undoing = false;
        }

        /// <summary>
        /// Returns field cols of each CRLF line, top down. A field that is empty becomes a single
        /// space, so a blank cell still counts and keeps later values in their rows. Example:
        /// "a\tb\r\nc\r\nd\te" with cols 1 gives just "b", since the line "c" has one field and
        /// stops the scan, while cols 0 gives a, c and d.
        /// </summary>
        private List<string> GetNoteValuesFromClipBoard(string dividedscaletxt, int cols)
        {
            List<string> values = new List<string>();
            string multigridPattern = @"x(\d+)";

            // 문자열 교체
            string result = Regex.Replace(dividedscaletxt, multigridPattern, match =>
            {
                int count = int.Parse(match.Groups[1].Value);
                string replacedTxt = "";
                for (int i = 1; i < count; i++)
                {
                    replacedTxt = replacedTxt + "\r\n";
                }
                return "x" + count.ToString() + replacedTxt;
            });

            // Empty entries are kept, so an empty line is seen and, for any column above 0, ends
            // the list there.
            string[] pastetxtlines = dividedscaletxt.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string tmpvalues = "";
            for (int clipcloopcount = 0; clipcloopcount < pastetxtlines.Length; clipcloopcount++)
            {
                try
                {
                    // A line with cols or fewer fields has no field cols, and the scan stops at it
                    // rather than skipping it.
                    if (pastetxtlines[clipcloopcount].Split('\t').Count() <= cols)
                    {
                        break;
                    }
                    else if (pastetxtlines[clipcloopcount].Split('\t')[cols] == "")
                    {
                        tmpvalues = " ";
                    }
                    else
                    {
                        tmpvalues = pastetxtlines[clipcloopcount].Split('\t')[cols];
                    }
                    values.Add(tmpvalues);
                }
                catch (Exception ex)
                {
                    // A line that throws is logged to errortxt and left out, and the scan goes on
                    // with the next line.
                    errortxt.AppendText(ex.ToString());
                }
            }
            return values;
        }

        /// <summary>
        /// Builds tab-separated text from the selected cells, in the order SelectedCells lists
        /// them. A cell in the largest selected column ends its line with CRLF, and every other
        /// cell is followed by a tab; for a selection of columns 1 and 2 each column-2 cell closes
        /// a line. Null values are written as a space. An empty selection gives an empty string.
        /// </summary>
        private string CopyClipBoard(System.Windows.Forms.DataGridView datagridview)
        {
            string tmp = "";
            if (datagridview.SelectedCells == null)
            {
                return "null";
            }
            // DefaultIfEmpty gives 0 for an empty selection, so Max does not throw.
            int lastcolindex = datagridview.SelectedCells.Cast<DataGridViewCell>().Select(c => c.ColumnIndex).DefaultIfEmpty().Max();
            foreach (DataGridViewCell cell in datagridview.SelectedCells)
            {
                int colindex = cell.ColumnIndex;
                if (cell != null)
                {
                    if (cell.Value == null)
                    {
                        tmp = tmp + " ";
                    }
                    else
                    {
                        tmp = tmp + cell.Value.ToString();
                    }
                    // Line breaks come from the column alone, so the text has rows only if the
                    // enumeration reaches the last column once per row.
                    if (colindex != lastcolindex)
                    {
                        tmp = tmp + "\t";
                    }
                    else
                    {
                        tmp = tmp + "\r\n";
                    }
                }
            }
            return tmp;
        }

        /// <summary>
        /// Clears every selected cell to an empty string, after one snapshot so Ctrl+Z restores
        /// them.
        /// </summary>
        private async void delSelectedCell(System.Windows.Forms.DataGridView datagridview)
        {
            if (datagridview.SelectedCells == null)
            {
                return;
            }
            await Task.Run(() =>
            {
                stack_undo();
            });
            // Blocks the other snapshot paths for as long as the cells are being cleared.
            undoing = true;
            foreach (DataGridViewCell cell in datagridview.SelectedCells)
            {
                if (cell != null)
                {
                    cell.Value = "";
                }
            }
            undoing = false;
            datagridview.Refresh();
        }

        /// <summary>
        /// One clipboard value written to every selected cell, used when the text is a single field
        /// and more than one cell is selected.
        /// </summary>
        private async void PasteClipboardDataOnetoMulti(string tmpClipboardtxt)
        {
            if (string.IsNullOrEmpty(tmpClipboardtxt))
            {
                return;
            }
            await Task.Run(() =>
            {
                stack_undo();
            });
            undoing = true;
            foreach (DataGridViewCell cell in dataNotesGrid1.SelectedCells)
            {
                cell.Value = tmpClipboardtxt;
            }
            undoing = false;
        }

        /// <summary>
        /// Fills the selection with the values of the clipboard's first column only, repeating them
        /// when the selection has more cells. A non-empty text always yields at least one value,
        /// because its first line has at least one field.
        /// </summary>
        private async void PasteClipboardDataMultitoMulti(string tmpClipboardtxt)
        {
            if (string.IsNullOrEmpty(tmpClipboardtxt))
            {
                return;
            }
            await Task.Run(() =>
            {
                stack_undo();
            });
            undoing = true;
            List<string> notevaluefromclipboard = GetNoteValuesFromClipBoard(tmpClipboardtxt, 0);
            int clipnotecounts = 0;
            // Taken in grid order, last cell first, as Windows lists a selection made top down
            // (Mono lists it row by row).
            var selectedcells = dataNotesGrid1.SelectedCells.Cast<DataGridViewCell>().OrderByDescending(c => c.RowIndex).ThenByDescending(c => c.ColumnIndex).ToList();
            // Walking the descending list from its end visits cells by ascending row, then
            // ascending column. Example: values a, b, c into rows 0 and 1 of columns 0 and 1 give
            // (0,0)=a, (0,1)=b, (1,0)=c, (1,1)=a.
            for (int i = selectedcells.Count - 1; i >= 0; i--)
            {
                selectedcells[i].Value = notevaluefromclipboard[clipnotecounts];
                clipnotecounts++;
                if (clipnotecounts > notevaluefromclipboard.Count - 1)
                {
                    clipnotecounts = 0;
                }
            }
            undoing = false;
        }

        /// <summary>
        /// Has no await, so it runs to the end before the Task.Run that calls it completes. The
        /// snapshot holds every cell of every row, with a space for null and a tab after each
        /// value, including the last one, and a CRLF after each row: two columns holding 60 and c4
        /// give "60\tc4\t\r\n".
        /// </summary>
        private async void stack_undo()
        {
            // Returns when a change is already in progress, and sets the flag itself so it is not
            // entered again during the snapshot.
            if (undoing)
            {
                return;
            }
            undoing = true;
            string tmp = "";
            foreach (System.Windows.Forms.DataGridViewRow row in dataNotesGrid1.Rows)
            {
                int maxcolumn = dataNotesGrid1.ColumnCount;
                for (int i = 0; i < maxcolumn; i++)
                {
                    if (row.Cells[i].Value != null)
                    {
                        tmp = tmp + row.Cells[i].Value.ToString();
                    }
                    else
                    {
                        tmp = tmp + " ";
                    }

                    if (i != maxcolumn)
                    {
                        tmp = tmp + "\t";
                    }
                }
                tmp = tmp + "\r\n"; ;
            }
            // Each push is one undo step; the stack has no size limit and nothing removes entries
            // except Undo.
            undoStack.Push(tmp); // Pushing the state before data change onto the stack
            undoing = false;
        }

        /// <summary>
        /// Pops the newest snapshot and writes it back column by column; an empty stack does
        /// nothing.
        /// </summary>
        private void Undo()
        {
            undoing = true;
            if (undoStack.Count > 0)
            {
                string previousState = undoStack.Pop();
                // Only the first line is split here, to count columns.
                string[] pastetxtlines = previousState.Split(new string[] { "\r\n" }, StringSplitOptions.None)[0].Split(new string[] { "\t" }, StringSplitOptions.None);

                // Each snapshot row ends with a tab, so the first line has one more field than the
                // grid had columns; the minus one removes that empty field.
                int strcolcount = pastetxtlines.Count() - 1;
                for (int clipcols = 0; clipcols < strcolcount; clipcols++)
                {
                    List<string> notesvalues = GetNoteValuesFromClipBoard(previousState, clipcols);
                    // For column 0 the snapshot's empty trailing line adds one more blank value at
                    // the end, which this bound leaves out.
                    for (int jj = 0; jj < notesvalues.Count - 1; jj++)
                    {
                        // 이전 상태 값을 데이터 그리드뷰에 적용
                        dataNotesGrid1.Rows[jj].Cells[clipcols].Value = notesvalues[jj];
                    }
                }
            }
            undoing = false;
        }
        /// <summary>
        /// Runs before the user changes a cell, so the snapshot holds the value before the edit.
        /// </summary>
        private async void dataNotesGrid1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Called as a cell's edit begins, so stack_undo keeps the state before the change
            if (undoing)
            {
                return;
            }
            await Task.Run(() =>
            {
                stack_undo();
            });
            undoing = false;
        }
        /// <summary>
        /// Enter in datasheetEditText writes its text into the first cell of SelectedCells, after
        /// one snapshot so the change can be undone.
        /// </summary>
        private async void datasheetEditText_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return && dataNotesGrid1.SelectedCells.Count > 0)
            {
                await Task.Run(() =>
                {
                    stack_undo();
                });
                dataNotesGrid1.SelectedCells[0].Value = datasheetEditText.Text;
            }
        }

        /// <summary>
        /// Grid shortcuts act only while dataNotesGridFocus is true, which the grid's Enter and
        /// Leave handlers keep up to date. After them, every key press goes on to the octave keys
        /// and both note tables, whether the grid has focus or not.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (dataNotesGridFocus)
            {
                if (e.Control && e.KeyCode == Keys.V)
                {
                    // Paste data from the clipboard into dataNotesGrid1
                    string tmpClipboardtxt = Clipboard.GetText();
                    if (string.IsNullOrEmpty(tmpClipboardtxt))
                    {
                        return;
                    }
                    // The existing comment covers why the trailing CRLF is removed; without this
                    // the block would end in an empty line.
                    if (tmpClipboardtxt.EndsWith("\r\n"))
                    {
                        // A copy ends its last line with \r\n too; that is not one more line
                        tmpClipboardtxt = tmpClipboardtxt.Substring(0, tmpClipboardtxt.Length - 2);
                    }
                    // More than one selected cell: one value fills them all and anything larger is
                    // repeated over them; with one or no cell the block goes to the SelRowsTxt and
                    // SelColsTxt position.
                    if (dataNotesGrid1.SelectedCells.Count > 1)
                    {
                        var linesCount = tmpClipboardtxt.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Count();
                        var cellCount = tmpClipboardtxt.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)[0].Split('\t').Count();
                        if (linesCount == 1 && cellCount == 1 && dataNotesGrid1.SelectedCells.Count > 1)
                        {
                            PasteClipboardDataOnetoMulti(tmpClipboardtxt);
                        }
                        else
                        {
                            PasteClipboardDataMultitoMulti(tmpClipboardtxt);
                        }
                    }
                    else
                    {
                        PasteClipboardData(tmpClipboardtxt);
                    }

                }
                else if (e.Control && e.KeyCode == Keys.C)
                {
                    errortxt.AppendText(e.Control.ToString());
                    errortxt.AppendText(e.KeyCode.ToString());
                    // Copy data from dataNotesGrid1 to the clipboard
                    if (dataNotesGrid1 != null)
                    {
                        // Assumes the copied text is not empty, since Clipboard.SetText is given
                        // it directly.
                        Clipboard.SetText(CopyClipBoard(dataNotesGrid1));
                    }
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    delSelectedCell(dataNotesGrid1);
                }
                else if (e.Control && e.KeyCode == Keys.Z)
                {
                    Undo();
                }
            }
            // The backtick key and 1 move the left octave down and up, and the bracket keys move
            // the right one, each between 0 and 8; shortcutrename then relabels the keys.
            if (e.KeyCode == Keys.Oemtilde)
            {
                if (leftocta > 0)
                {
                    leftocta = leftocta - 1;
                }
                shortcutrename();
            }
            else if (e.KeyCode == Keys.D1)
            {
                if (leftocta < 8)
                {
                    leftocta = leftocta + 1;
                }
                shortcutrename();
            }
            else if (e.KeyCode == Keys.OemOpenBrackets)
            {
                if (rightocta > 0)
                {
                    rightocta = rightocta - 1;
                }
                shortcutrename();
            }
            else if (e.KeyCode == Keys.OemCloseBrackets)
            {
                if (rightocta < 8)
                {
                    rightocta = rightocta + 1;
                }
                shortcutrename();
            }

            // 매핑 테이블
            var keyMappings = new Dictionary<Keys, string>
            {
                { Keys.Q, $"C{leftocta+1}" },
                { Keys.W, $"D{leftocta+1}" },
                { Keys.E, $"E{leftocta+1}" },
                { Keys.R, $"F{leftocta+1}" },
                { Keys.T, $"G{leftocta+1}" },
                { Keys.Y, $"A{leftocta+1}" },
                { Keys.U, $"B{leftocta+1}" },
                { Keys.D2, $"Db{leftocta+1}" },
                { Keys.D3, $"Eb{leftocta+1}" },
                { Keys.D5, $"Gb{leftocta+1}" },
                { Keys.D6, $"Ab{leftocta+1}" },
                { Keys.D7, $"Bb{leftocta+1}" },
                { Keys.V, $"C{rightocta+1}" },
                { Keys.B, $"D{rightocta+1}" },
                { Keys.N, $"E{rightocta+1}" },
                { Keys.M, $"F{rightocta+1}" },
                { Keys.Oemcomma, $"G{rightocta+1}" },
                { Keys.OemPeriod, $"A{rightocta+1}" },
                { Keys.OemQuestion, $"B{rightocta+1}" },
                { Keys.G, $"Db{rightocta+1}" },
                { Keys.H, $"Eb{rightocta+1}" },
                { Keys.K, $"Gb{rightocta+1}" },
                { Keys.L, $"Ab{rightocta+1}" },
                { Keys.OemSemicolon, $"Bb{rightocta+1}" },
            };
            // The table is rebuilt on every press, so it uses the octaves just changed above. Only
            // with no modifier held: with leftocta 3, Q gives c4 after lowercasing, and the first
            // button whose text is exactly c4 is clicked. Names that match no button do nothing.
            if (e.Modifiers == Keys.None && keyMappings.TryGetValue(e.KeyCode, out var buttonName))
            {
                buttonName = buttonName.ToLower();
                // 버튼 찾기
                var buttons = this.Controls.OfType<Button>().Where(btn => btn.Text == buttonName).ToArray();

                // 버튼이 존재하면 클릭 이벤트 실행
                if (buttons.Length > 0)
                {
                    buttons[0].PerformClick();
                }
            }

            // User-defined table, created empty on first use so the lookup below never sees null.
            if (keyToButtonNameKeyboard == null)
            {
                keyToButtonNameKeyboard = new Dictionary<Keys, string>();
            }
            // An entry reads "note,modifiers", and the part after the comma must be there. The
            // modifier words control, shift and alt in it are counted, and then only those among
            // them that are held.
            if (keyToButtonNameKeyboard.TryGetValue(e.KeyCode, out var mappedKey))
            {
                var parts = mappedKey.Split(',');
                string notes = parts[0].ToLower();
                string keytext = parts[1].ToLower();
                int keymodifiercount = 0;
                int holdkeymodifiercount = 0;

                if (keytext.Contains("control"))
                {
                    keymodifiercount++;
                }
                if (keytext.Contains("shift"))
                {
                    keymodifiercount++;
                }
                if (keytext.Contains("alt"))
                {
                    keymodifiercount++;
                }
                if (keytext.Contains("control") && e.Control)
                {
                    holdkeymodifiercount++;
                }
                if (keytext.Contains("shift") && e.Shift)
                {
                    holdkeymodifiercount++;
                }
                if (keytext.Contains("alt") && e.Alt)
                {
                    holdkeymodifiercount++;
                }

                // Every listed modifier must be held. Modifiers not listed are not checked:
                // "c4,shift" plays with Ctrl+Shift held, while "c4,control shift" with only Ctrl
                // held returns here.
                if (holdkeymodifiercount != keymodifiercount)
                {
                    return;
                }

                // 버튼 찾기
                var buttons = this.Controls.OfType<Button>().Where(btn => btn.Text == notes).ToArray();

                // 버튼이 존재하면 클릭 이벤트 실행
                if (buttons.Length > 0)
                {
                    buttons[0].PerformClick();
                }
            }
        }

        /// <summary>
        /// For the program, a nonzero soundset takes the date from the running file's path in
        /// upgrader; for the sound set it takes progname plus .exe, a relative path. The server's
        /// first answer is Base64 text of a yyyyMMdd date. All exceptions end in the outer catch
        /// and are written to errortxt.
        /// </summary>
        private async void upgraderoutine(string progname, bool soundset)
        {
            string URLpromaker = null;
            string currentFilePath = null;
            WebClient wc = new WebClient();
            string result = "";
            try
            {
                URLpromaker = upgrader.updateserver + "upgrader.php?program=" + progname;
                result = wc.DownloadString(URLpromaker);
                // A reply that is not valid Base64, or a date not in exact yyyyMMdd form, throws
                // and is logged by the outer catch.
                byte[] base64EncodedBytes = Convert.FromBase64String(result);
                string serverdatetxt = System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
                errortxt.AppendText("version : " + serverdatetxt + "\r\n");

                // 버전 정보 파싱
                DateTime serverDate = DateTime.ParseExact(serverdatetxt, "yyyyMMdd", null);
                // 현재 실행 중인 파일의 경로
                currentFilePath = upgrader.currentFilePath;
                if (soundset)
                {
                    currentFilePath = progname + ".exe";
                }
                // A file that does not exist reports a very early creation time, so any server
                // date is newer and the download is offered.
                FileInfo fileInfo = new FileInfo(currentFilePath);

                // 파일의 생성 시일을 DateTime 형식으로 변환합니다.
                string currentTimetxt = fileInfo.CreationTime.ToString("yyyyMMdd");

                // serverdate와 fileCreationTime을 비교합니다.
                errortxt.AppendText("System.DateTime.Now :" + System.DateTime.Now.ToString() + "\r\n");
                errortxt.AppendText("currentTime : " + currentTimetxt + "\r\n");
                errortxt.AppendText("serverDate : " + serverdatetxt + "\r\n");
                // Both dates are compared as yyyyMMdd integers; year, month and day run from most
                // to least significant, so a later day is always a larger number.
                if (int.Parse(currentTimetxt) < int.Parse(serverdatetxt))
                {
                    errortxt.AppendText("서버파일이 최신입니다. \r\n");
                    // 사용자에게 업그레이드 여부를 묻는 대화 상자 표시
                    DialogResult answer = System.Windows.Forms.MessageBox.Show("서버파일이 최신입니다 업그레이드 하시겠습니까?", "업그레이드 알림", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    if (answer == System.Windows.Forms.DialogResult.Yes)
                    {
                        bool upgraded = false;
                        // The first await that yields; callers' code after the call runs from here
                        // on, after the user has already answered.
                        await Task.Run(() =>
                        {
                            try
                            {
                                // 업그레이드된 파일 다운로드 및 덮어쓰기
                                URLpromaker = upgrader.updateserver + "upgrader.php?program=" + progname + "&upgrade=upgradenow";
                                result = wc.DownloadString(URLpromaker);
                                byte[] newfile = Convert.FromBase64String(result);
                                string extension = Path.GetExtension(currentFilePath);
                                // The current extension is replaced, giving the .exe name to write
                                // and an _b.exe name for the old copy.
                                string programfile = currentFilePath.Replace(extension, ".exe"); // 이전 파일 이름 ( 윈도우 파일명 )
                                string backupfile = currentFilePath.Replace(extension, "_b.exe");  // 새로 만들 파일 이름 ( 윈폼 파일명 )
                                // Windows lets a running executable be renamed but not
                                // overwritten, so the old copy is moved aside first. A failed move
                                // is only logged, and WriteAllBytes may then fail, which the catch
                                // below records.
                                try
                                {
                                    // 동일한 이름의 파일이 이미 존재하는지 확인
                                    if (System.IO.File.Exists(backupfile))
                                    {
                                        // 기존 파일 삭제
                                        System.IO.File.Delete(backupfile);
                                    }
                                    System.IO.File.Move(programfile, backupfile);
                                    Console.WriteLine("파일 이름이 변경되었습니다.");
                                }
                                catch (IOException ex)
                                {
                                    Console.WriteLine("파일을 이동하는 중 오류가 발생했습니다: " + ex.Message);
                                }
                                // 다운로드된 데이터를 파일로 저장
                                System.IO.File.WriteAllBytes(programfile, newfile);
                                // FileInfo 객체 생성
                                FileInfo file = new FileInfo(programfile);
                                // 파일 생성 시간 변경
                                file.CreationTime = DateTime.Now; // 현재 시간으로 변경
                                // 다운로드된 파일 실행
                                Process.Start(programfile);
                                // Set only after the new file was written and started, so a
                                // failure anywhere above keeps the program running.
                                upgraded = true;
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("파일 실행 실패: " + ex.Message);
                            }
                        });
                        // Only the program upgrade exits, three seconds after starting the new
                        // copy; the sound-set download leaves the program open.
                        if (!soundset && upgraded)
                        {
                            await Task.Delay(3000);
                            Environment.Exit(0);
                        }
                    }
                    else
                    {
                        Console.WriteLine("업그레이드를 취소했습니다.");
                    }
                }

            }
            catch (Exception ex)
            {
                errortxt.AppendText(ex.ToString());
            }
            // Reached on both success and failure, since the catch above does not rethrow.
            wc.Dispose();
            // The sound-set message replaces errortxt's contents whatever the result was.
            if (soundset)
            {
                errortxt.Text = "press  Folder button for load sound set";
            }

        }

        /// <summary>
        /// The colour changes run once upgraderoutine first awaits or returns, after the server
        /// check and any dialog.
        /// </summary>
        private void UpgradeCheckBtn_Click(object sender, EventArgs e)
        {
            try
            {
                upgraderoutine("promaker", false);
                SoundDownBtn.BackColor = System.Drawing.Color.Transparent;
                folderbtn.BackColor = System.Drawing.Color.Red;
            }
            catch (Exception)
            {
                errortxt.AppendText("upgarde server online yet...");
            }

        }

        /// <summary>
        /// Fetches the sound set through the same routine, then marks the folder button red.
        /// </summary>
        private void SoundDownBtn_Click(object sender, EventArgs e)
        {
            try
            {
                upgraderoutine("soundset", true);
            }
            catch (Exception)
            {
                errortxt.AppendText("upgarde server online yet...");
            }
            SoundDownBtn.BackColor = System.Drawing.Color.Transparent;
            folderbtn.BackColor = System.Drawing.Color.Red;
        }

        /// <summary>
        /// Grid keys in Form1_KeyDown are active only between this and the Leave handler.
        /// </summary>
        private void dataNotesGrid1_Enter(object sender, EventArgs e)
        {
            dataNotesGridFocus = true;
        }

        private void dataNotesGrid1_Leave(object sender, EventArgs e)
        {
            dataNotesGridFocus = false;
        }
        /// <summary>
        /// Opens a fixed web address in the default browser through LinkLauncher.
        /// </summary>
        private void SamickPianoLabel_Click(object sender, EventArgs e)
        {
            string linkname = "http://search.shopping.naver.com/ns/search?query=%EC%82%BC%EC%9D%B5%ED%94%BC%EC%95%84%EB%85%B8";
            LinkLauncher(linkname);
        }

        /// <summary>
        /// Opens a fixed web address in the default browser through LinkLauncher.
        /// </summary>
        private void YamahaPianoLabel_Click(object sender, EventArgs e)
        {
            string linkname = "http://search.shopping.naver.com/ns/search?query=%EC%95%BC%EB%A7%88%ED%95%98%ED%94%BC%EC%95%84%EB%85%B8";
            LinkLauncher(linkname);
        }
        /// <summary>
        /// Writes the form's IME mode to errortxt and moves focus to the form; the mode is compared
        /// by its enum name.
        /// </summary>
        private void focusbtn_Click(object sender, EventArgs e)
        {
            if (ImeContext.GetImeMode(this.Handle).ToString() == "Hangul")
            {
                GetAsyncKeyState(Keys.IMEConvert);
            }
            errortxt.AppendText("getimemode : " + ImeContext.GetImeMode(this.Handle).ToString() + "\r\n");
            this.Focus();
        }
        /// <summary>
        /// Unmutes the piano, loads the sound folder if the tree is empty, and rebuilds the
        /// keyboard setup. InstrumentTxt must hold "index,name"; without a comma the Split index
        /// throws and errorlog records it.
        /// </summary>
        private async void button2_Click(object sender, EventArgs e)
        {
            PianoMuteCheckBox.Checked = false;
            if (wavtree.Nodes.Count < 1)
            {
                await Folderload("button");
            }
            try
            {
                await terminatepianobutton("piano");
                keyboardsettxt.Text = InstrumentTxt.Text.Split(',')[1];
                if (pianowavready && InstrumentTxt.Text.Split(',')[1].Contains("piano"))
                {
                    await autoparsescalesettingbyfilename();
                    ScaleSettingProcess();
                    NotesToExcelBtn.Enabled = true;
                    initializekeytable();
                }
                else
                {
                    await autoparsescalesettingbyfilename();
                    ScaleSettingProcess();
                    NotesToExcelBtn.Enabled = true;
                    initializekeytable();
                }
            }
            catch (Exception ex)
            {
                errorlog(ex.ToString());
            }
        }

        private void errortxt_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            errortxt.Text = "";
        }

        private  void replayBtn_Click(object sender, EventArgs e)
        {
            playNotes(1);
        }

        /// <summary>
        /// Writes the integer from bpmintervaltxt into the first column of every row; int.Parse
        /// throws on text that is not an integer.
        /// </summary>
        private void intervaladjustBtn_Click(object sender, EventArgs e)
        {
            int intervalval = int.Parse(bpmintervaltxt.Text);
            foreach (DataGridViewRow row in dataNotesGrid1.Rows)
            {
                row.Cells[0].Value = intervalval;
            }
        }

        /// <summary>
        /// Selects the first sound folder whose second file path contains header, ignoring case,
        /// then runs the scale and label setup in order. Folders with no files are skipped.
        /// </summary>
        private async Task Setinstrument(string header)
        {
            int loopsearch = 0;
            while (loopsearch < wavFiles.Count - 1)
            {
                if (wavFiles[loopsearch].Count != 0)
                {
                    if (Path.GetFullPath(wavFiles[loopsearch][1]).ToLower().Contains(header.ToLower()))
                    {
                        // The path is lowercased before splitting, so its last part, the file
                        // name, goes into InstrumentTxt in lower case: entry 3 with a path ending
                        // in piano/c4.wav gives "3,c4.wav".
                        string[] pathfactor = Path.GetFullPath(wavFiles[loopsearch][1]).ToLower().Split('\\', '/');
                        // The two text boxes are written under preparesemaphore, so other holders
                        // of the semaphore do not read them half set.
                        await preparesemaphore.WaitAsync();
                        this.Invoke(async () =>
                        {
                            wavindextxt.Text = $"{loopsearch},1";
                            InstrumentTxt.Text = $"{loopsearch},{pathfactor[pathfactor.Length - 1]}";
                        });
                        preparesemaphore.Release();
                        // The following steps are awaited one after another, and break then stops
                        // the search at the first match.
                        await autoparsescalesettingbyfilename();
                        await ScaleSettingProcess();
                        await labelrename();
                        break;
                    }
                }
                loopsearch++;
            }
        }

        /// <summary>
        /// Runs datagridtagset on a pool thread so the click returns at once.
        /// </summary>
        private async void button1_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                datagridtagset();
            });
        }
    }
}
