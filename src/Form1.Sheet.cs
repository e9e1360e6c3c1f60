using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static WinFormsApp1.notation.NoteParser;

namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Draws into pictureBox1 a five-line staff with the notes of the page that holds row i,
        /// and marks row i. Rows are time slots as in the main grid, so each row takes one "note
        /// padding" step and the rows a longer note holds stay blank. pianoblink awaits this from
        /// worker threads, so all of it runs through Invoke.
        /// </summary>
        private async Task drawnotestostaff(int i)
        {
            this.Invoke(new Action(() =>
            {
                // The head size is also the gap between staff lines.
                int gap = int.Parse(noteheadsizetxt.Text);
                int overstaff = int.Parse(overstafflinetxt.Text);
                int startx = int.Parse(notestartxtxt.Text);
                int padding = int.Parse(notepaddingtxt.Text);
                int firstslice = int.Parse(firstslicetxt.Text);
                int slicenum = int.Parse(slicenumtxt.Text);
                float basenotes = float.Parse(basenotestxt.Text);
                int start = int.Parse(notestarttxt.Text);
                int pagesize = sheetpagesize();
                // Pages run a page at a time either way from "note start index", and row i picks
                // one of them. For example, start 3 and pages of 10 put row 25 on the page 23–32.
                int first = start + (int)Math.Floor((double)(i - start) / pagesize) * pagesize;
                if (first < 0) { first = 0; }

                Bitmap bitmap = new Bitmap(pictureBox1.Width, pictureBox1.Height);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Pen pen = new Pen(Color.Black, 1))
                using (Pen thickpen = new Pen(Color.Black, 2))
                using (Font font = new Font(Font.FontFamily, gap, GraphicsUnit.Pixel))
                {
                    g.Clear(Color.White);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // The staff sits in the middle of the picture. Its bottom line is e4, and each
                    // letter step up is half a gap higher.
                    int top = (bitmap.Height - 4 * gap) / 2;
                    int bottom = top + 4 * gap;
                    for (int line = 0; line < 5; line++)
                    {
                        g.DrawLine(pen, 0, top + line * gap, bitmap.Width, top + line * gap);
                    }

                    for (int row = first; row < first + pagesize; row++)
                    {
                        int x = startx + (row - first) * padding;
                        // Bar lines close the first "first slice" rows from row 0, and then
                        // every "slice num" rows.
                        if (row == firstslice || (row > firstslice && (row - firstslice) % slicenum == 0))
                        {
                            g.DrawLine(pen, x - padding / 2, top, x - padding / 2, bottom);
                        }

                        Note note = sheetnote(row);
                        // Rests and empty slots are marked at the middle line.
                        float y = top + 2 * gap;
                        if (note != null)
                        {
                            // The note's value in quarter notes: its count over "base notes
                            // mulitiple", so with 2 a count of 1 is an eighth and 3 a dotted
                            // quarter. kind is the plain value below it, dotted when 1.5 times.
                            float value = note.Count / basenotes;
                            float kind = value >= 4 ? 4 : value >= 2 ? 2 : value >= 1 ? 1 : value >= 0.5f ? 0.5f : 0.25f;
                            float width = gap * 4 / 3f;
                            if (note.Rest)
                            {
                                if (kind == 4)
                                {
                                    g.FillRectangle(Brushes.Black, x - width / 2, top + gap, width, gap / 2f);
                                }
                                else if (kind == 2)
                                {
                                    g.FillRectangle(Brushes.Black, x - width / 2, top + 2 * gap - gap / 2f, width, gap / 2f);
                                }
                                else
                                {
                                    g.DrawLines(thickpen, new[] { new PointF(x - gap / 3f, top + gap / 2f), new PointF(x + gap / 3f, top + gap * 1.4f), new PointF(x - gap / 3f, top + gap * 2.2f), new PointF(x + gap / 3f, top + gap * 3f), new PointF(x - gap / 4f, top + gap * 3.5f) });
                                }
                            }
                            else
                            {
                                int step = StaffStep(note);
                                y = bottom - (step - 30) * gap / 2f;
                                // Ledger lines below e4 and above f5, at most "over staff size"
                                // on each side.
                                for (int k = 1; k <= overstaff && 30 - 2 * k >= step; k++)
                                {
                                    g.DrawLine(pen, x - gap, bottom + k * gap, x + gap, bottom + k * gap);
                                }
                                for (int k = 1; k <= overstaff && 38 + 2 * k <= step; k++)
                                {
                                    g.DrawLine(pen, x - gap, top - k * gap, x + gap, top - k * gap);
                                }

                                RectangleF head = new RectangleF(x - width / 2, y - gap / 2f, width, gap);
                                if (kind >= 2) { g.DrawEllipse(thickpen, head); }
                                else { g.FillEllipse(Brushes.Black, head); }
                                if (kind < 4)
                                {
                                    // Stems go up on the right below the middle line (b4) and down
                                    // on the left from it, with a flag each for eighths and
                                    // sixteenths.
                                    int up = step < 34 ? -1 : 1;
                                    float stemx = up < 0 ? x + width / 2 : x - width / 2;
                                    float stemend = y + up * gap * 3.5f;
                                    g.DrawLine(pen, stemx, y, stemx, stemend);
                                    int flags = kind == 0.5f ? 1 : kind == 0.25f ? 2 : 0;
                                    for (int f = 0; f < flags; f++)
                                    {
                                        float flagy = stemend - up * f * gap * 0.6f;
                                        g.DrawLine(thickpen, stemx, flagy, stemx + gap * 0.8f, flagy - up * gap);
                                    }
                                }
                                if (value >= kind * 1.5f)
                                {
                                    g.FillEllipse(Brushes.Black, x + width / 2 + 2, y - 2, 4, 4);
                                }
                                // ♯ and ♭ are drawn with lines, since not every font has
                                // them, just left of the head.
                                float signx = x - width / 2 - gap * 0.6f;
                                if (note.Accidental == "#")
                                {
                                    g.DrawLine(pen, signx - gap * 0.2f, y - gap * 0.8f, signx - gap * 0.2f, y + gap * 0.9f);
                                    g.DrawLine(pen, signx + gap * 0.2f, y - gap * 0.9f, signx + gap * 0.2f, y + gap * 0.8f);
                                    g.DrawLine(thickpen, signx - gap * 0.45f, y - gap * 0.2f, signx + gap * 0.45f, y - gap * 0.4f);
                                    g.DrawLine(thickpen, signx - gap * 0.45f, y + gap * 0.4f, signx + gap * 0.45f, y + gap * 0.2f);
                                }
                                else if (note.Accidental == "b")
                                {
                                    g.DrawLine(pen, signx - gap * 0.3f, y - gap * 1.3f, signx - gap * 0.3f, y + gap * 0.5f);
                                    g.DrawBezier(thickpen, signx - gap * 0.3f, y, signx + gap * 0.6f, y - gap * 0.6f, signx + gap * 0.5f, y + gap * 0.2f, signx - gap * 0.3f, y + gap * 0.5f);
                                }
                            }
                            if (NoteslabelcheckBox.Checked)
                            {
                                SizeF size = g.MeasureString(note.Name, font);
                                g.DrawString(note.Name, font, Brushes.Black, x - size.Width / 2, bottom + (overstaff + 2) * gap);
                            }
                        }

                        if (row == i)
                        {
                            // Until a shape is picked the box reads "highlight shape", and the
                            // empty box is drawn.
                            Color color = Color.FromArgb(int.Parse(highalphatxt.Text), highlightBox.BackColor);
                            RectangleF box = new RectangleF(x - padding / 2f + 1, y - gap, padding - 2, 2 * gap);
                            using (Pen markpen = new Pen(color, 2))
                            using (Brush markbrush = new SolidBrush(color))
                            {
                                if (highlightcomboBox.Text == "fill box")
                                {
                                    g.FillRectangle(markbrush, box);
                                }
                                else if (highlightcomboBox.Text == "line")
                                {
                                    g.DrawLine(markpen, x, 0, x, bitmap.Height);
                                }
                                else
                                {
                                    g.DrawRectangle(markpen, box.X, box.Y, box.Width, box.Height);
                                }
                            }
                        }
                    }
                }
                Image old = pictureBox1.Image;
                pictureBox1.Image = bitmap;
                old?.Dispose();
            }));
        }

        /// <summary>
        /// The sheet's note at a row: datanote1_2's first sound column (column 0 is the interval),
        /// read by ParseNote. Null for an empty slot, or when no notes were brought.
        /// </summary>
        private Note sheetnote(int row)
        {
            if (datanote1_2.ColumnCount < 2 || row < 0 || row >= datanote1_2.Rows.Count) { return null; }
            return ParseNote(datanote1_2.Rows[row].Cells[1].Value?.ToString());
        }

        // Rows a page holds: "note cnt of page", or when it is blank as many as fit across the
        // picture from "note start x".
        private int sheetpagesize()
        {
            if (notecntofpagetxt.Text.Trim() == "")
            {
                return (pictureBox1.Width - int.Parse(notestartxtxt.Text)) / int.Parse(notepaddingtxt.Text);
            }
            return int.Parse(notecntofpagetxt.Text);
        }

        private void prevsheetbtn_Click(object sender, EventArgs e)
        {
            int start = Math.Max(0, int.Parse(notestarttxt.Text) - sheetpagesize());
            notestarttxt.Text = start.ToString();
            drawnotestostaff(start);
        }

        private void nextsheetbnt_Click(object sender, EventArgs e)
        {
            int start = int.Parse(notestarttxt.Text) + sheetpagesize();
            notestarttxt.Text = start.ToString();
            drawnotestostaff(start);
        }

        private void datanote1_2_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A header double click has row -1 and moves nothing.
            if (e.RowIndex < 0) { return; }
            notestarttxt.Text = e.RowIndex.ToString();
            drawnotestostaff(e.RowIndex);
        }

        private void playnotesonlybtn_Click(object sender, EventArgs e)
        {
            playnotesonly(1);
        }

        private void reverseplaybtn2_Click(object sender, EventArgs e)
        {
            playnotesonly(-1);
        }

        /// <summary>
        /// Plays the sheet's notes from "note start index" to the end of its last note (direction
        /// 1) or back (-1) on the piano keys, one play time a row, each through Pianopressprocess
        /// with its row. Rests and empty rows only wait. interrupt is clear only while this runs, so
        /// a click meanwhile sets it, which ends the walk and drops the notes still on their way.
        /// </summary>
        private async void playnotesonly(int direction)
        {
            if (!interrupt)
            {
                interrupt = true;
                return;
            }
            // Fewer than 20 piano buttons means Piano Make has not built the keyboard yet.
            var pianoKeys = this.Controls.OfType<Control>().Where(ctrl => ctrl is Button && ctrl.Name.Contains("piano")).ToArray();
            if (pianoKeys.Count() < 20)
            {
                errortxt.AppendText("피아노 건반이 없습니다... Piano Make 를 먼저 눌러주세요...\r\n");
                return;
            }

            int start = int.Parse(notestarttxt.Text);
            int last = datanote1_2.Rows.Count - 1;
            while (last >= 0 && sheetnote(last) == null) { last--; }
            // The walk runs to the end of the last note's length, and going back starts there.
            int end = last < start ? last : last + sheetnote(last).Count - 1;
            // Each note is keyed by the row it sounds at: its own row going forward, and going
            // back the last row it holds, so it keeps its length and does not overlap the next.
            Dictionary<int, int> noteatrow = new Dictionary<int, int>();
            for (int row = start; row <= end; row++)
            {
                Note note = sheetnote(row);
                if (note != null) { noteatrow[direction == 1 ? row : row + note.Count - 1] = row; }
            }

            interrupt = false;
            for (int slot = direction == 1 ? start : end; slot >= start && slot <= end; slot += direction)
            {
                if (noteatrow.TryGetValue(slot, out int row) && !sheetnote(row).Rest)
                {
                    Note key = ToFlats(sheetnote(row));
                    Pianopressprocess(key.Letter, key.Octave.ToString(), key.Count, key.Accidental, row);
                }
                await Task.Delay(int.Parse(playtimetxt.Text));
                if (interrupt) { break; }
            }
            interrupt = true;
        }
    }
}
