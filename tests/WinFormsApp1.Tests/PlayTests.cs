/*
 * Drives the playing features through a FormHost and judges them by the 16-bit PCM appended to the
 * file at FormHost.SoundFile. Sound takes the file length once output has settled, runs an action,
 * waits for output to settle again and returns only the new samples. Hz turns samples into a pitch
 * by counting zero crossings, Buffers does this for each 3308-sample device buffer, and Order maps
 * those pitches onto the four test notes to recover the sequence that sounded. Each test opens its
 * own window, and test parallelization is off, so only one test writes to the sound file at a
 * time.
 */
using System.Reflection;
using Xunit;

namespace WinFormsApp1.Tests
{
    // The playing jobs through the real window; what sounded is read back from the sound device
    // stand-in's file (16-bit mono 22050 Hz sine tones, 3308 samples a device buffer).
    public class PlayTests
    {
        /// <summary>
        /// Length in bytes of the output so far. A missing file counts as 0, so the first sound of
        /// a run starts from an empty baseline.
        /// </summary>
        static long Len() => File.Exists(FormHost.SoundFile) ? new FileInfo(FormHost.SoundFile).Length : 0;

        /// <summary>
        /// Reads the length, waits 400 ms and repeats until two reads agree. A sound still being
        /// written is waited out, and the method returns only after 400 ms with no growth.
        /// </summary>
        static void Quiet() { long l; do { l = Len(); Thread.Sleep(400); } while (Len() != l); }

        // The PCM written from the act until the device is quiet again.
        static short[] Sound(Action act)
        {
            // Settling first keeps the tail of an earlier sound out of this act's baseline.
            Quiet();
            long at = Len();
            act();
            // The short pause lets output started by the act reach the file before Quiet could
            // mistake an unchanged length for silence.
            Thread.Sleep(100);
            Quiet();
            // Only the bytes past the baseline belong to the act.
            var b = File.ReadAllBytes(FormHost.SoundFile).Skip((int)at).ToArray();
            // An odd trailing byte is dropped. BlockCopy reads each byte pair as a short in the
            // machine's byte order.
            var s = new short[b.Length / 2];
            Buffer.BlockCopy(b, 0, s, 0, s.Length * 2);
            return s;
        }

        // Pitch by zero crossings of the samples that are not silence.
        static double Hz(IEnumerable<short> s)
        {
            // Zero samples are removed first, so silence between notes neither adds crossings nor
            // stretches the time base. The result is the pitch of the sounding part alone.
            var v = s.Where(x => x != 0).ToArray();
            // A crossing is a sign change between neighbouring samples. Math.Max keeps the range
            // empty for zero or one sample.
            int c = Enumerable.Range(1, Math.Max(0, v.Length - 1)).Count(i => (v[i] < 0) != (v[i - 1] < 0));
            // Two crossings make one cycle. A 440 Hz tone over one 3308-sample buffer (0.15 s)
            // crosses about 132 times, and 66 cycles / 0.15 s = 440. Empty input gives 0 instead
            // of dividing by zero.
            return v.Length == 0 ? 0 : c / 2.0 / (v.Length / 22050.0);
        }

        /// <summary>
        /// Gives one pitch per full device buffer and drops a trailing partial buffer, so 10000
        /// samples give 3 entries.
        /// </summary>
        static List<double> Buffers(short[] s) => Enumerable.Range(0, s.Length / 3308).Select(i => Hz(s.Skip(i * 3308).Take(3308))).ToList();

        static readonly double[] Notes = { 261.6, 329.6, 392.0, 523.3 }; // c4 e4 g4 c5

        /// <summary>
        /// Each buffer's pitch is snapped to the first test note within 8 Hz. FirstOrDefault yields
        /// 0 when none match, so transitions and other pitches drop out. Distinct keeps first
        /// appearances in order, so a note held over several buffers counts once, and so would a
        /// note played twice.
        /// </summary>
        static double[] Order(short[] s) => Buffers(s).Select(f => Notes.FirstOrDefault(n => Math.Abs(f - n) < 8)).Where(n => n > 0).Distinct().ToArray();

        /// <summary>
        /// The tolerance defaults to 2 Hz. The metronome checks widen it to 60.
        /// </summary>
        static void Near(double want, double got, double tol = 2) => Assert.True(Math.Abs(want - got) < tol, $"{want} Hz, not {got}");

        /// <summary>
        /// Picks a child of the first branch's first node by index; the recording test shows that
        /// this sounds the sample and that index 3 reads back as "1,3".
        /// </summary>
        static void Select(FormHost host, int file) => host.Ui(() => { var t = host.Get<TreeView>("wavtree"); t.SelectedNode = t.Nodes[0].Nodes[0].Nodes[file]; });

        /// <summary>
        /// The On* handlers are protected on Control, so they are raised through reflection, and on
        /// the UI thread like real input.
        /// </summary>
        static void Call(FormHost host, Control c, string on, EventArgs e) =>
            host.Ui(() => typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e }));

        /// <summary>
        /// The key goes to the form's own OnKeyDown, which the keyboard test shows playing piano
        /// keys.
        /// </summary>
        static void Press(FormHost host, Keys k) => Call(host, host.Form, "OnKeyDown", new KeyEventArgs(k));

        [Fact]
        public void SampleSoundsAndIsRecordedAtTheSelectedCellAddRowWritesARest()
        {
            using var host = new FormHost();
            var grid = host.Get<DataGridView>("dataNotesGrid1");
            Func<int, object> cell = r => host.Ui(() => grid.Rows[r].Cells[1].Value);
            host.Click("AddColumnBtn");
            host.Ui(() => grid.CurrentCell = grid.Rows[0].Cells[1]);
            // With recording on, selecting a sample both sounds it and writes its note into the
            // current cell, tagging the cell with the sample's key. The next selection lands one
            // row down, as cell(1) shows.
            host.Click("recBtn");
            Near(440, Hz(Sound(() => Select(host, 3))));
            Assert.Equal("1,3", host.Text("wavindextxt"));
            Select(host, 31);
            // The note is polled for instead of read at once, because it may not be written yet
            // when Select returns.
            host.WaitFor(() => cell(1) != null);
            host.Click("AddRowBtn");
            // Row 2 holds the rest that AddRowBtn wrote, and SelRowsTxt now counts three rows.
            Assert.Equal(new object[] { "a4", "c4", "쉼표" }, new[] { cell(0), cell(1), cell(2) });
            Assert.Equal("1,3", host.Ui(() => grid.Rows[0].Cells[1].Tag));
            Assert.Equal("3", host.Text("SelRowsTxt"));

            // With an empty settings grid there is no name for the sample: its key is written.
            host.Ui(() => host.Get<TextBox>("settingtxt").Text = "");
            host.Click("SettoExcelBtn");
            Select(host, 4);
            // Recording carries on past the added rest, so this sample lands in row 3.
            host.WaitFor(() => cell(3) != null);
            Assert.Equal("1,4", cell(3));
        }

        static void Prepare(FormHost host)
        {
            // Writes the grid state to /tmp/grid.txt before preparing: one line per row of
            // header:value pairs joined by '|', then the bpm interval and the selected columns and
            // rows.
            File.WriteAllText("/tmp/grid.txt", host.Ui(() => { var g = host.Get<DataGridView>("dataNotesGrid1"); return string.Join("\n", g.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.OwningColumn.HeaderText + ":" + c.Value)))) + "\nbpm=" + host.Text("bpmintervaltxt") + " sel=" + host.Text("SelColsTxt") + "," + host.Text("SelRowsTxt"); }));
            // errortxt is cleared so the wait below cannot match a "loaded count" left by an
            // earlier Prepare.
            host.Ui(() => host.Get<RichTextBox>("errortxt").Text = "");
            host.Click("PrepareBtn");
            host.WaitFor(() => host.Text("errortxt").Contains("loaded count"));
        }

        /// <summary>
        /// Each step waits on the log text that the step before it ends with, so Prepare starts
        /// only after tagging has finished.
        /// </summary>
        static void Tag(FormHost host, string notes)
        {
            host.Ui(() => host.Get<TextBox>("notestxt").Text = notes);
            host.Click("NotesToExcelBtn");
            host.Click("button1"); // before prepare: tags the cells, then reloads the folder
            host.WaitFor(() => host.Text("errortxt").Contains("setbuffer ======"));
            Prepare(host);
        }

        /// <summary>
        /// Records until PlayBtn reads "Play" again, which marks the end of the walk for each of
        /// the three play buttons used here.
        /// </summary>
        static short[] Walk(FormHost host, string button) => Sound(() => { host.Click(button); host.WaitFor(() => host.Text("PlayBtn") == "Play"); });

        [Fact]
        public void NotesPlayInOrderPastRestsReverseAndReplay()
        {
            using var host = new FormHost();
            var grid = host.Get<DataGridView>("dataNotesGrid1");
            // A beat count that is no number is logged, and tagging goes on after it.
            host.Ui(() => host.Get<TextBox>("notestxt").Text = "c4x");
            host.Click("NotesToExcelBtn");
            host.Click("button1");
            host.WaitFor(() => host.Text("errortxt").Contains("Input string was not in a correct format"));
            // The failed entry is cleared before the real notes are tagged.
            host.Click("ExcelClearBtn");
            // Five entries fill six rows because g4x2 takes two, which the "5 / 6" below reads
            // back.
            Tag(host, "c4,e4,쉼표,g4x2,c5");
            bool lit = false;
            var played = Sound(() =>
            {
                host.Click("PlayBtn");
                // The assignment inside the lambda keeps the last result, so lit is true once any
                // row has turned yellow during the play.
                host.WaitFor(() => lit = grid.Rows.Cast<DataGridViewRow>().Any(r => r.DefaultCellStyle.BackColor == Color.Yellow));
                host.WaitFor(() => host.Text("PlayBtn") == "Play");
            });
            Assert.True(lit);
            // The rest adds no pitch, so the order is exactly c4 e4 g4 c5.
            Assert.Equal(Notes, Order(played));
            // g4x2 is held for two play times, so more of its sample sounds than of c4's.
            Func<double, int> held = n => Buffers(played).Count(f => Math.Abs(f - n) < 8);
            Assert.True(held(392.0) >= held(261.6) + 2, $"g4x2 {held(392.0)} buffers, c4 {held(261.6)}");
            Assert.Equal("5 / 6", host.Text("CurrentLineTxt")); // g4x2 fills two rows
            // A rest's player is uninitialised: its error is logged and the walk goes on.
            Assert.Contains("Must call Init first", host.Text("errortxt"));

            // Prepare runs again before each further walk, as it does in Tag.
            Prepare(host);
            // Reverse walks the rows from the end, so the first-appearance order flips.
            Assert.Equal(Notes.Reverse(), Order(Walk(host, "reverseplaybtn")));
            Prepare(host);
            Assert.Equal(Notes, Order(Walk(host, "replayBtn")));
        }

        [Fact]
        public void StopEndsThePlayEarly()
        {
            using var host = new FormHost();
            // Twenty notes, the four repeated five times, make the play long enough to stop
            // partway.
            Tag(host, string.Join(",", Enumerable.Repeat("c4,e4,g4,c5", 5)));
            var played = Sound(() =>
            {
                host.Click("PlayBtn");
                host.WaitFor(() => host.Text("CurrentLineTxt").StartsWith("2 /"));
                host.Click("PlayBtn");
                // The label is already "Play" within the same UI call as the second click.
                Assert.Equal("Play", host.Text("PlayBtn"));
            });
            // The line reached stays under 6, far short of the 20 rows.
            Assert.True(int.Parse(host.Text("CurrentLineTxt").Split('/')[0]) < 6);
            // Bounds the sound at 24 device buffers, which is 79392 samples.
            Assert.True(played.Length < 24 * 3308, "played on after Stop");
            // Played again on a grid of one row, the queue runs past the rows; that fails, and
            // tagging and preparing go on.
            host.Click("ExcelClearBtn");
            host.Ui(() => host.Get<TextBox>("notestxt").Text = "c4");
            host.Click("NotesToExcelBtn");
            host.Click("PlayBtn");
            host.WaitFor(() => host.Text("PlayBtn") == "Play");
            // The counter is left past the single row, at "2 / 1".
            Assert.Equal("2 / 1", host.Text("CurrentLineTxt"));
            // Tagging still completes after that failure.
            host.Click("button1");
            host.WaitFor(() => host.Text("errortxt").Contains("setbuffer ======"));
            Prepare(host);
        }

        [Fact]
        public void TrackBarsSetIntervalPlayTimeVolumeAndThePlayedLength()
        {
            using var host = new FormHost();
            Action<string, int> bar = (name, v) => host.Ui(() => host.Get<TrackBar>(name).Value = v);
            bar("BpmtrackBar1", 60);
            // At 60 BPM the beat interval is 1000 ms.
            Assert.Equal("1000", host.Text("bpmintervaltxt"));
            Assert.Equal("2000", host.Text("playtimetxt"));
            bar("NotetrackBar1", 8);
            // Play time follows interval × 4 ÷ note bar: 1000 × 4 ÷ 8 = 500, and below that 1000 ×
            // 4 ÷ 32 = 125.
            Assert.Equal("500", host.Text("playtimetxt"));
            bar("VolumetrackBar1", 75);
            Assert.Equal("0.75", host.Text("volumetxt"));
            // The private field holds the same value the text shows.
            Assert.Equal(0.75f, host.Field<float>("volume"));
            int longer = Sound(() => Select(host, 3)).Length;
            bar("NotetrackBar1", 32);
            Assert.Equal("125", host.Text("playtimetxt"));
            int shorter = Sound(() => Select(host, 4)).Length;
            // The shorter play time cuts the sample earlier, so fewer samples reach the file.
            Assert.True(longer > shorter, $"{longer} samples at 500 ms, {shorter} at 125 ms");
        }

        [Fact]
        public void MetronomeTicksFirstBeatAndBeatsMutesAndCountsBeats()
        {
            using var host = new FormHost();
            var panel = host.Get<Panel>("Metpanel1");
            host.Click("MetPrepareBtn");
            // Preparing fills the panel with ten controls. Setting the beat bar to 4 leaves four,
            // one per beat.
            Assert.Equal(10, host.Ui(() => panel.Controls.Count));
            host.Ui(() => host.Get<TrackBar>("metronomebittrackbar1").Value = 4);
            Assert.Equal(4, host.Ui(() => panel.Controls.Count));
            var ticks = Buffers(Sound(() =>
            {
                host.Click("MetStartBtn");
                Assert.Equal("Stop", host.Text("MetStartBtn"));
                Thread.Sleep(1500);
                host.Click("MetStartBtn");
            }));
            // Beat 0 sounds "2,0" (1000 Hz), the other three "2,3" (2500 Hz).
            Near(1000, ticks[0], 60);
            Near(2500, ticks[1], 60);
            // At least two first-beat ticks within 1.5 s show that the bar started over after four
            // beats.
            Assert.True(ticks.Count(f => Math.Abs(f - 1000) < 60) >= 2);
            // The counter shows the current beat out of 4.
            Assert.EndsWith(" / 4", host.Text("metronometxt3"));
            Assert.InRange(int.Parse(host.Text("elapsedtxt")), 160, 340);
            host.Ui(() => host.Get<CheckBox>("Metmute").Checked = true);
            // Muted, start and stop still run, but nothing reaches the file.
            Assert.Empty(Sound(() => { host.Click("MetStartBtn"); Thread.Sleep(800); host.Click("MetStartBtn"); }));
        }

        /// <summary>
        /// Searches only the form's own controls, where the piano keys sit, not nested ones.
        /// </summary>
        static Button Key(FormHost host, string name) => host.Ui(() => (Button)host.Form.Controls.Find(name, false)[0]);

        static void MakePiano(FormHost host)
        {
            host.Ui(() => host.Get<TrackBar>("NotetrackBar1").Value = 4); // keys sound 240 ms
            host.Click("button2");
            // The wait ends once the shortcut label pianoshorts7 shows "Q".
            host.WaitFor(() => host.Form.Controls.Find("pianoshorts7", false).FirstOrDefault()?.Text == "Q");
        }

        [Fact]
        public void PianoKeysSoundAndFlashOnClickHoverAndFlyingBoxUnlessMutedOrHoverOff()
        {
            using var host = new FormHost();
            MakePiano(host);
            // Keys are counted by their name prefix among the form's own buttons.
            Assert.Equal(84, host.Ui(() => host.Form.Controls.OfType<Button>().Count(b => b.Name.StartsWith("piano"))));
            var key = Key(host, "pianoc4");
            // A sounding key flashes in textBox1's back colour. The wait ends once the click has
            // turned it that colour, and it is checked to be white again afterwards.
            var flash = host.Get<TextBox>("textBox1").BackColor;
            Near(261.6, Hz(Sound(() => { host.Ui(() => key.PerformClick()); host.WaitFor(() => key.BackColor == flash); })));
            Assert.Equal(Color.White, host.Ui(() => key.BackColor));
            // While pianoovercheckbox is on, hovering over a key sounds it.
            Near(329.6, Hz(Sound(() => Call(host, Key(host, "pianoe4"), "OnMouseEnter", EventArgs.Empty))));

            host.Ui(() => host.Get<CheckBox>("PianoMuteCheckBox").Checked = true);
            Assert.Empty(Sound(() => host.Ui(() => key.PerformClick())));
            host.Ui(() => host.Get<CheckBox>("PianoMuteCheckBox").Checked = false);
            host.Ui(() => host.Get<CheckBox>("pianoovercheckbox").Checked = false);
            // With hover off, mouse-enter is silent, but a click still sounds.
            Assert.Empty(Sound(() => Call(host, key, "OnMouseEnter", EventArgs.Empty)));
            Assert.NotEmpty(Sound(() => host.Ui(() => key.PerformClick())));

            // Flying Box, from the sheet tab's "play notes only": the box falls onto the key, and
            // only then the key sounds.
            host.Ui(() => host.Get<CheckBox>("FlyingcheckBox").Checked = true);
            host.Ui(() => host.Get<TextBox>("notestxt").Text = "c4");
            host.Click("NotesToExcelBtn");
            // Tab index 1 is the sheet tab, where bringbtn and playnotesonlybtn are.
            host.Ui(() => host.Get<TabControl>("tabControl1").SelectedIndex = 1);
            host.Click("bringbtn");
            long before = Len();
            Near(261.6, Hz(Sound(() =>
            {
                host.Click("playnotesonlybtn");
                host.WaitFor(() => host.Form.Controls.Find("_blinkBox1", false).Length == 1);
                // While the box is on screen the file has not grown. The key sounds only after the
                // box is gone.
                Assert.Equal(before, Len());
                host.WaitFor(() => host.Form.Controls.Find("_blinkBox1", false).Length == 0);
            })));

            // Tagging turns the keys off while it runs, and on again after it.
            host.Ui(() => host.Get<TabControl>("tabControl1").SelectedIndex = 0);
            host.Click("button1");
            host.WaitFor(() => host.Text("errortxt").Contains("setbuffer ======"));
            // Every piano key is enabled again once tagging ends.
            host.WaitFor(() => host.Form.Controls.OfType<Button>().Where(b => b.Name.StartsWith("piano")).All(b => b.Enabled));
        }

        [Fact]
        public void KeyboardKeysPlayTheTwoOctavesAndOctaveKeysMoveThem()
        {
            using var host = new FormHost();
            MakePiano(host);
            // Each key press is measured on its own sound.
            Func<Keys, double> play = k => Hz(Sound(() => Press(host, k)));
            Near(65.4, play(Keys.Q)); // C2, Db2, C3, Db3
            Near(69.3, play(Keys.D2));
            Near(130.8, play(Keys.V));
            Near(138.6, play(Keys.G));
            // Tilde and the closing bracket move the Q row down one octave to pianoshorts0 and the
            // V row up to pianoshorts21, and pianoshorts7 goes blank.
            Press(host, Keys.Oemtilde);
            Press(host, Keys.OemCloseBrackets);
            host.WaitFor(() => host.Text("pianoshorts0") == "Q" && host.Text("pianoshorts21") == "V" && host.Text("pianoshorts7") == "");
            Near(32.7, play(Keys.Q)); // C1, C4
            Near(261.6, play(Keys.V));
            // 1 and the opening bracket move them back, Q to pianoshorts7 and V to pianoshorts14.
            Press(host, Keys.D1);
            Press(host, Keys.OemOpenBrackets);
            host.WaitFor(() => host.Text("pianoshorts7") == "Q" && host.Text("pianoshorts14") == "V");
        }
    }
}
