/*
 * Turns the note text in dataNotesGrid1 into per-cell Tag strings that pair a value from
 * dataSetGrid2 with a duration, and shows progress while it does so. datagridtagset goes through
 * the instrument columns one at a time: it reads the header on the UI thread, awaits
 * Setinstrument, then tags that column's cells while holding preparesemaphore. The other handlers
 * dump the tags, copy the note grid into datanote1_2 and delete a column from it, band rows with
 * random colours, and show or hide labels named "sequence…". Moving the mouse onto such a label
 * draws a reversible line and arrowhead in screen coordinates toward the next numbered label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes Tags of the form "value,duration", where duration is beatcount * baseplaytime.
        /// For example, a cell "C4x2" with playtimetxt 250 finds "C4" in setbuffer at index 5 and
        /// gets the Tag dataSetGrid2.Rows[5].Cells[2] + ",500". Column 0 is never tagged.
        /// </summary>
        private async void datagridtagset()
        {
            int baseplaytime = 0;

            // Neither this delegate nor buttonEnable reaches a real await, so the whole delegate
            // runs before Invoke returns, and baseplaytime is already set when the loop starts.
            this.Invoke((MethodInvoker)async delegate
            {
                PlayBtn.Enabled = false;
                await buttonEnable(false);
                baseplaytime = int.Parse(playtimetxt.Text);

            });

            string temptxt = "";

            // Counts the cells in every column except column 0. For example, 4 columns and 10 rows
            // give 30. currentrow counts note parts instead, so a cell split by '&' can push it
            // past totrow.
            int totrow = (dataNotesGrid1.ColumnCount - 1) * dataNotesGrid1.RowCount;
            int currentrow = 0;


            try
            {
                for (int cols = 1; cols < dataNotesGrid1.ColumnCount; cols++)
                {
                    string header = "";
                    this.Invoke((MethodInvoker)async delegate
                    {
                        header = dataNotesGrid1.Columns[cols].HeaderText;
                        errortxt.AppendText("header : " + header + " \r\n");
                    });
                    // header is filled in before Task.Run starts, because the Invoke delegate
                    // above has no await and finishes synchronously.
                    await Task.Run(() => Setinstrument(header));
                    // The semaphore is held only while this one column is tagged. The finally
                    // releases it even when a parse throws, and the exception then goes to the
                    // outer catch.
                    await preparesemaphore.WaitAsync();
                    try
                    {
                        foreach (DataGridViewRow row in dataNotesGrid1.Rows)
                        {
                            List<string> notesbeat = new List<string>();
                            // An empty or blank cell is treated as the single part "0,0", so it
                            // still gets a rest-style Tag with one beat.
                            if (row.Cells[cols].Value == null || row.Cells[cols].Value.ToString().Trim() == "")
                            {
                                notesbeat.Add("0,0");
                            }
                            else
                            {
                                // Several notes in one cell are joined by '&'. Each part writes
                                // the same cell's Tag, so the last part is the one that stays.
                                notesbeat.AddRange(row.Cells[cols].Value.ToString().ToLower().Split('&'));
                            }


                            foreach (string notepart in notesbeat)
                            {


                                // The note name is the text before the first 'x'. Whatever comes
                                // after it is the beat multiplier.
                                string notes = notepart.Split('x')[0].ToLower();

                                if (notes != null && notes.Trim() != "")
                                {
                                    int beatcount = 1;
                                    if (notepart.Contains('x'))
                                    {
                                        // int.Parse throws if the text after 'x' is not a number.
                                        // The error is logged, and the finally block still
                                        // re-enables the buttons and reloads the folder.
                                        beatcount = int.Parse(notepart.Split('x')[1]);

                                    }

                                    // The position found in setbuffer is used as a row index into
                                    // dataSetGrid2, so the two must list entries in the same
                                    // order. The uppercase spelling is tried first, then the
                                    // lowercase one.
                                    int idx = setbuffer.IndexOf(notes.ToUpper());

                                    if (idx == -1)
                                    {
                                        idx = setbuffer.IndexOf(notes.ToLower());

                                        // A note that is not found, the literal shown here, or any
                                        // text containing "0,0" gets the three-field Tag
                                        // "0,0,duration" instead of a looked-up value.
                                        if (idx == -1 || notes.Trim() == "쉼표" || notes.Trim().Contains("0,0"))
                                        {

                                            row.Cells[cols].Tag = $"0,0,{beatcount * baseplaytime}";
                                        }
                                        else
                                        {
                                            row.Cells[cols].Tag = dataSetGrid2.Rows[idx].Cells[2].Value.ToString() + "," + (beatcount * baseplaytime).ToString();

                                        }

                                    }
                                    else
                                    {
                                        row.Cells[cols].Tag = dataSetGrid2.Rows[idx].Cells[2].Value.ToString() + "," + (beatcount * baseplaytime).ToString();

                                    }
                                }
                                // Progress moves forward once per note part, including parts whose
                                // name is blank and so get no Tag.
                                currentrow++;
                                temptxt = $"{currentrow} / {totrow}";
                                updatetext(CurrentLineTxt, temptxt, totrow, currentrow);
                            }
                        }
                    }
                    finally
                    {
                        preparesemaphore.Release();
                    }
                    // Logs the size of setbuffer after each column, so any change made by
                    // Setinstrument can be seen in errortxt.
                    this.Invoke((MethodInvoker)async delegate
                    {
                        errortxt.AppendText($"setbuffer ====== {setbuffer.Count} \r\n");
                    });
                }

            }
            catch (Exception ex)
            {
                errorlog(ex.Message);
            }
            finally
            {
                // This runs on both success and failure, so the UI is never left with buttons
                // disabled after tagging. The folder reload sets the tree's selection, so it runs
                // on the UI thread too.
                this.Invoke((MethodInvoker)async delegate
                {
                    await buttonEnable(true);
                    PlayBtn.Enabled = true;
                    PrepareBtn.Enabled = true;
                    Folderload("load");
                });
            }

        }


        /// <summary>
        /// Sets the text and the progress percentage directly when already on the UI thread. From
        /// any other thread it marshals the same steps through Invoke.
        /// </summary>
        private async void updatetext(TextBox tempbox, string temp, int tot, int current)
        {
            if (this.InvokeRequired
                )
            {
                this.Invoke((MethodInvoker)async delegate
                {
                    tempbox.Text = temp;

                    if (tot > 0)
                    {
                        // For example, current 15 of tot 30 gives 50. The float division keeps the
                        // fraction, which would otherwise truncate to 0 before the multiply.
                        int percentageComplete = (int)((float)current / tot * 100);
                        // The cap matters because datagridtagset can report more parts than cells,
                        // which would give a value above the progress bar's maximum of 100.
                        if (percentageComplete > 100)
                        {
                            percentageComplete = 100;
                        }
                        progressBar1.Value = percentageComplete;
                        if (percentageComplete >= 100)
                        {
                            // Keeps a full bar on screen for one second before hiding it. Any
                            // later update below 100 shows it again.
                            await Task.Delay(1000);
                            progressBar1.Visible = false;
                        }
                        else
                        {
                            if (progressBar1.Visible == false)
                            {
                                progressBar1.Visible = true;
                            }
                        }
                    }

                });
            }
            else
            {
                tempbox.Text = temp;


                // A tot of zero skips the percentage entirely, so no division by zero happens and
                // only the text changes.
                if (tot > 0)
                {
                    int percentageComplete = (int)((float)current / tot * 100);
                    if (percentageComplete > 100)
                    {
                        percentageComplete = 100;
                    }
                    progressBar1.Value = percentageComplete;
                    if (percentageComplete >= 100)
                    {
                        await Task.Delay(1000);
                        progressBar1.Visible = false;
                    }
                    else
                    {
                        if (progressBar1.Visible == false)
                        {
                            progressBar1.Visible = true;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Only buttons directly on the form (the piano keys) are switched: false disables the
        /// enabled ones, true enables the disabled ones. The callers set PlayBtn and PrepareBtn
        /// explicitly.
        /// </summary>
        private async Task buttonEnable(bool enabled)
        {
            // Looks only at the form's direct child controls, and only at buttons whose state
            // differs from the target. Buttons inside panels or tabs are left as they are.
            var buttons = Controls.OfType<Button>().Where(t => t.Enabled != enabled).ToArray();
            foreach (var button in buttons)

                if (button != null)
                {
                    // Each change goes through Invoke so callers off the UI thread can use this.
                    // The method has no await, so the returned Task is already complete.
                    this.Invoke((MethodInvoker)async delegate
                    {
                        button.Enabled = enabled;
                    });
                }
        }



        private void instrumentindexsetBtn_Click(object sender, EventArgs e)
        {

            datagridtagset();
        }

        /// <summary>
        /// Dumps every cell's Tag row by row into errortxt, with one line per grid row. It includes
        /// column 0, which datagridtagset never tags, so that column always shows "0 : null".
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataNotesGrid1.Rows)
            {
                for (int cols = 0; cols < dataNotesGrid1.ColumnCount; cols++)
                {
                    if (row.Cells[cols].Tag == null)
                    {
                        errortxt.AppendText(cols.ToString() + " : null");
                    }
                    else
                    {
                        errortxt.AppendText(row.Cells[cols].Tag.ToString());
                    }

                }

                errortxt.AppendText("\r\n");

            }
        }

        /// <summary>
        /// prepareBufferFromExcelTag runs on a thread-pool thread. PlayBtn is enabled on the UI
        /// thread after the await resumes.
        /// </summary>
        private async void PrepareBtn_Click(object sender, EventArgs e)
        {
            await Task.Run(() => { prepareBufferFromExcelTag(); });
            PlayBtn.Enabled = true;

        }

        /// <summary>
        /// The button's text is the only record of the mode. SetLabelVisibility flips each label on
        /// its own, so text and labels match only if they start out in step.
        /// </summary>
        private void sequenceshowtogglebtn_Click(object sender, EventArgs e)
        {
            if (sequenceshowtogglebtn.Text == "Sequence Show")
            {
                sequenceshowtogglebtn.Text = "Sequence Hide";

            }
            else
            {
                sequenceshowtogglebtn.Text = "Sequence Show";

            }
            SetLabelVisibility(this);
        }

        /// <summary>
        /// Searches the whole control tree depth-first. A matching sequence label is toggled but
        /// not searched inside, and every other control is searched.
        /// </summary>
        private void SetLabelVisibility(Control parent)
        {
            // Iterate through each control in the parent control's Controls collection
            int count = parent.Controls.Count;
            for (int i = 0; i < count; i++)
            {
                Control control = parent.Controls[i];

                // Check if the control is a Label and its name starts with "sequence"
                if (control is Label label && label.Name.StartsWith("sequence"))
                {
                    // Toggle the Visible property
                    if (label.Visible == true)
                    {
                        label.Visible = false;
                    }
                    else
                    {
                        label.Visible = true;
                    }

                }
                else
                {
                    // Recursively call this method to handle nested controls
                    SetLabelVisibility(control);
                }
            }
        }

        /// <summary>
        /// The bounds of (100,100) and (500,500) make the rectangle (100,100,400,400). The frame is
        /// drawn around it, and a line runs from its first point to its second, both in screen
        /// coordinates.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {
            using Graphics g = tabPage1.CreateGraphics();
            tabPage1.BringToFront();
            tabPage1.BackColor = Color.Transparent; // Set a contrasting background color
            using Pen pen1 = new Pen(Color.Blue, 2);
            List<Point> polygonPoints = new List<Point>() { new Point(100, 100), new Point(500, 500), new Point(500, 500), new Point(100, 100) };
            DrawPolygonOnTop(polygonPoints);
            DrawReversibleLineOnTop(polygonPoints[0], polygonPoints[1]);
        }

        /// <summary>
        /// Collects sequence labels into sequencelabels in depth-first control order and skips any
        /// label already in the list. There is no real await, so it finishes synchronously.
        /// </summary>
        private async Task sequencelabelprepare(Control parent)
        {
            // Iterate through each control in the parent control's Controls collection
            int count = parent.Controls.Count;
            for (int i = 0; i < count; i++)
            {
                Control control = parent.Controls[i];

                // Check if the control is a Label and its name starts with "sequence"
                if (control is Label label && label.Name.StartsWith("sequence"))
                {
                    if (sequencelabels.IndexOf(label) < 0)
                    {
                        sequencelabels.Add(label);
                    }
                }
                else
                {
                    // Recursively call this method to handle nested controls
                    await sequencelabelprepare(control);

                }
            }
        }
        /// <summary>
        /// ControlPaint draws straight onto the screen, so tabPage1 client points are converted
        /// first. Drawing the same reversible line a second time puts back what was underneath.
        /// </summary>
        private void DrawReversibleLineOnTop(Point point1, Point point2)
        {
            // Convert points to screen coordinates
            Point screenPoint1 = tabPage1.PointToScreen(point1);
            Point screenPoint2 = tabPage1.PointToScreen(point2);

            // Draw the reversible line
            ControlPaint.DrawReversibleLine(screenPoint1, screenPoint2, Color.Cyan);
        }

        /// <summary>
        /// Draws only the axis-aligned bounding box of the points, not the polygon's edges.
        /// </summary>
        private void DrawPolygonOnTop(List<Point> points)
        {
            // Calculate the bounding rectangle of the polygon
            Rectangle polygonBounds = GetPolygonBounds(points);

            // Convert the bounding rectangle to screen coordinates
            polygonBounds = tabPage1.RectangleToScreen(polygonBounds);

            ControlPaint.DrawReversibleFrame(polygonBounds, Color.Yellow, FrameStyle.Thick);
        }
        /// <summary>
        /// With an empty list the min and max values stay at their start values. In the default
        /// unchecked context, width and height wrap around to 1.
        /// </summary>
        private Rectangle GetPolygonBounds(List<Point> points)
        {
            int minX = int.MaxValue;
            int minY = int.MaxValue;
            int maxX = int.MinValue;
            int maxY = int.MinValue;

            foreach (Point point in points)
            {
                if (point.X < minX)
                    minX = point.X;
                if (point.Y < minY)
                    minY = point.Y;
                if (point.X > maxX)
                    maxX = point.X;
                if (point.Y > maxY)
                    maxY = point.Y;
            }

            return new Rectangle(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Uses the same centre rule as DrawArrow: label Left/Top when Left is positive, otherwise
        /// the label's Margin. This keeps the head on the end of the shaft.
        /// </summary>
        private void AddArrowHead(Label startLabel, Label endLabel)
        {


            Point startcenter = new Point(startLabel.Margin.Left + startLabel.Width / 2, startLabel.Margin.Top + startLabel.Height / 2);
            Point endcenter = new Point(endLabel.Margin.Left + endLabel.Width / 2, endLabel.Margin.Top + endLabel.Height / 2);
            if (startLabel.Left > 0)
            {

                startcenter = new Point(startLabel.Left + startLabel.Width / 2, startLabel.Top + startLabel.Height / 2);
            }
            if (endLabel.Left > 0)
            {
                endcenter = new Point(endLabel.Left + endLabel.Width / 2, endLabel.Top + endLabel.Height / 2);
            }


            int arrowHeadLength = 10; // Length of the arrowhead
            // Atan2 gives the direction from start to end in radians. It is turned into degrees
            // here only to be turned back into radians in RotatePoint.
            double angle = Math.Atan2(endcenter.Y - startcenter.Y, endcenter.X - startcenter.X) * 180 / Math.PI; // Calculate angle between points

            // Calculate points for the arrowhead
            Point arrowHeadPoint1 = RotatePoint(new Point(endcenter.X - arrowHeadLength, endcenter.Y + arrowHeadLength / 2), endcenter, angle);
            // Before rotating, the two base points sit 10 px left of the tip and 5 px above and
            // below it. This is the arrowhead for a line pointing right, at angle 0, and rotating
            // turns it to match the line.
            Point arrowHeadPoint2 = RotatePoint(new Point(endcenter.X - arrowHeadLength, endcenter.Y - arrowHeadLength / 2), endcenter, angle);



            DrawReversibleLineOnTop(endcenter, arrowHeadPoint1);
            DrawReversibleLineOnTop(endcenter, arrowHeadPoint2);
            DrawReversibleLineOnTop(arrowHeadPoint1, arrowHeadPoint2);
        }
        /// <summary>
        /// Standard 2D rotation around origin. For example, rotating offset (-10,5) by 90° gives
        /// (-5,-10). The int cast truncates toward zero, so a result can land one pixel off.
        /// </summary>
        private Point RotatePoint(Point pointToRotate, Point origin, double angleInDegrees)
        {
            double angleInRadians = angleInDegrees * Math.PI / 180;
            double cosTheta = Math.Cos(angleInRadians);
            double sinTheta = Math.Sin(angleInRadians);

            return new Point
            {
                X = (int)(cosTheta * (pointToRotate.X - origin.X) -
                            sinTheta * (pointToRotate.Y - origin.Y) + origin.X),
                Y = (int)(sinTheta * (pointToRotate.X - origin.X) +
                            cosTheta * (pointToRotate.Y - origin.Y) + origin.Y)
            };
        }

        private void Label_MouseEnter(object sender, EventArgs e)
        {
            Label label = sender as Label;
            // Takes the number after "sequence" in the label's name. A name without a numeric
            // suffix makes int.Parse throw.
            int number = int.Parse(label.Name.Substring("sequence".Length));
            if (number != -1 && number < sequencelabels.Count)
            {
                string tempstring = (number + 1).ToString();
                int count = sequencelabels.Count;
                int idxidx = 0;
                // Contains matches any substring, so for "sequence1" the search for "2" can also
                // hit "sequence12" if that label comes earlier in sequencelabels. If nothing
                // matches, idxidx stays 0 and the first collected label is used.
                for (int i = 0; i < count; i++)
                {
                    if (sequencelabels[i].Name.Contains(tempstring))
                    {
                        idxidx = i;
                        break;
                    }
                }
                Label nextLabel = sequencelabels[idxidx];
                errortxt.AppendText($"{label.Name},{nextLabel.Name},{number} \r\n");
                errortxt.ScrollToCaret();
                DrawArrow(label, nextLabel);
                AddArrowHead(label, nextLabel);
            }

        }

        /// <summary>
        /// Repaints the tab page once the pointer leaves a sequence label.
        /// </summary>
        private void Label_MouseLeave(object sender, EventArgs e)
        {
            tabPage1.Refresh();
        }

        /// <summary>
        /// Draws only the shaft from centre to centre. AddArrowHead is called right after it to add
        /// the head.
        /// </summary>
        private void DrawArrow(Label startLabel, Label endLabel)
        {
            // Calculate arrow start point at the center of startLabel
            Point startcenter = new Point(startLabel.Margin.Left + startLabel.Width / 2, startLabel.Margin.Top + startLabel.Height / 2);
            Point endcenter = new Point(endLabel.Margin.Left + endLabel.Width / 2, endLabel.Margin.Top + endLabel.Height / 2);
            if (startLabel.Left > 0)
            {

                startcenter = new Point(startLabel.Left + startLabel.Width / 2, startLabel.Top + startLabel.Height / 2);
            }
            if (endLabel.Left > 0)
            {
                endcenter = new Point(endLabel.Left + endLabel.Width / 2, endLabel.Top + endLabel.Height / 2);
            }
            DrawReversibleLineOnTop(startcenter, endcenter);
        }

        private void slicebtn_Click(object sender, EventArgs e)
        {

            int rows = 0;
            // A value of 0 makes the modulo below throw DivideByZeroException, and non-numeric
            // text makes this parse throw.
            int slicenotes = int.Parse(slicevaluetxt.Text);
            Color rowcolor = Color.Transparent;
            Random ran = new Random();
            foreach (DataGridViewRow row in dataNotesGrid1.Rows)
            {
                // A new colour is chosen every slicenotes rows, so each group shares one band.
                if (rows % slicenotes == 0)
                {
                    // Next(108) gives 0 to 107, so each channel falls between 148 and 255 and the
                    // band colours stay light.
                    byte randomByte1 = (byte)(ran.Next(108) + 148);
                    byte randomByte2 = (byte)(ran.Next(108) + 148);
                    byte randomByte3 = (byte)(ran.Next(108) + 148);
                    rowcolor = Color.FromArgb(randomByte1, randomByte2, randomByte3);
                }
                // The rows counter follows the foreach order, so Rows[rows] is the same row as
                // row. For example, with slicenotes 4, rows 0 to 3 share one colour and rows 4 to
                // 7 get the next.
                dataNotesGrid1.Rows[rows].DefaultCellStyle.BackColor = rowcolor;
                rows++;
            }
            // Mono does not repaint rows whose style changed.
            dataNotesGrid1.Refresh();
        }

        private void bringbtn_Click(object sender, EventArgs e)
        {

            // Clearing rows and columns first means repeated clicks rebuild the copy rather than
            // add more columns to it.
            datanote1_2.Rows.Clear();
            datanote1_2.Columns.Clear();
            int cols = dataNotesGrid1.ColumnCount;
            for (int i = 0; i < cols; i++)
            {
                var originalColumn = dataNotesGrid1.Columns[i];
                // Each copied column becomes a plain centred text column, whatever the source
                // column's type, keeping its name, header, binding name and width.
                DataGridViewTextBoxColumn newColumn = new DataGridViewTextBoxColumn();
                newColumn.Name = originalColumn.Name;
                newColumn.HeaderText = originalColumn.HeaderText;
                newColumn.DataPropertyName = originalColumn.DataPropertyName;
                newColumn.Width = originalColumn.Width;
                newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                datanote1_2.Columns.Add(newColumn);
            }

            foreach (DataGridViewRow row in dataNotesGrid1.Rows)
            {
                int newRowIndex = datanote1_2.Rows.Add();
                for (int j = 0; j < row.Cells.Count; j++)
                {
                    // Only cell Values are copied. The Tags written by datagridtagset are not
                    // carried into datanote1_2.
                    datanote1_2.Rows[newRowIndex].Cells[j].Value = row.Cells[j].Value;
                }
            }


        }

        private void deletecolbtn_Click(object sender, EventArgs e)
        {
            // On the UI thread this Invoke runs inline, so the delete happens before the click
            // handler returns.
            this.Invoke((MethodInvoker)delegate
            {

                if (datanote1_2.SelectedCells.Count > 0)
                {
                    // Only the column of the first selected cell is removed, however many cells or
                    // columns are selected.
                    int colindex = datanote1_2.SelectedCells[0].ColumnIndex;

                    foreach (DataGridViewRow row in datanote1_2.Rows)
                    {
                        if (colindex <= row.Cells.Count)
                        {
                            // The condition allows colindex == Count, which would be out of range.
                            // In practice colindex comes from a selected cell, so it is always
                            // smaller than Count.
                            row.Cells[colindex].Value = "";

                        }

                    }

                    datanote1_2.Columns.RemoveAt(colindex);
                    datanote1_2.Refresh();

                    // Renumbers the remaining columns in order. For example, deleting value[1]
                    // from four columns leaves value[0], value[1] and value[2].
                    int index = 0;
                    foreach (DataGridViewColumn column in datanote1_2.Columns)
                    {
                        column.Name = "value[" + index.ToString() + "]";
                        column.DataPropertyName = "value[" + index.ToString() + "]";
                        index++;
                    }
                }
            });
        }

        private void drawnotesbtn_Click(object sender, EventArgs e)
        {
            // Non-numeric text in notestarttxt makes the parse throw before drawnotestostaff is
            // called.
            int startbased = int.Parse(notestarttxt.Text);
            drawnotestostaff(startbased);
        }
    }
}
