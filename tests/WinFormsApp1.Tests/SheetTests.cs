/*
 * Checks the sheet tab through a FormHost. Bring types notes into the main grid and copies them to
 * the tab. Tests then read the drawn picture pixel by pixel, with X and Y turning a slot and a
 * staff step into coordinates, or read from the output file which piano samples sounded and in
 * what order. The last three tests call NoteParser directly, with no window, for note parsing,
 * staff steps and flat spelling.
 */
using System.Drawing;
using System.Reflection;
using System.Text;
using WinFormsApp1.notation;
using Xunit;

namespace WinFormsApp1.Tests
{
    public class SheetTests
    {
        // Rows: 0 f4x2, 1 held, 2 f#4, 3 c4, 4 쉼표, 5 c5x2, 6 held, 7 a4, 8 e5.
        const string Notes = "f4x2,f#4,c4,쉼표,c5x2,a4,e5";

        // A button clicks only on the tab that shows.
        static void Tab(FormHost host, string page) => host.Ui(() => host.Get<TabControl>("tabControl1").SelectedTab = host.Get<TabPage>(page));

        // Types the notes into the main grid (▼data) and brings them to the sheet tab.
        static void Bring(FormHost host, string notes)
        {
            host.Ui(() => host.Get<TextBox>("notestxt").Text = notes);
            host.Click("NotesToExcelBtn");
            Tab(host, "tabPage2");
            host.Click("bringbtn");
        }

        // Staff geometry from the tab's defaults: head size 12 is the line gap, x from 100 in
        // steps of 30, staff in the middle of the picture with e4 on its bottom line.
        static int X(int slot) => 100 + 30 * slot;
        /// <summary>
        /// The staff is 48 px tall (four gaps of 12) and centred vertically. Step 30 is e4 on the
        /// bottom line, and each step up moves 6 px. With a height of 300, e4 is at y 174 and f5
        /// (step 38) is at y 126.
        /// </summary>
        static int Y(Bitmap b, int step) => (b.Height - 48) / 2 + 48 - (step - 30) * 6;
        /// <summary>
        /// A pixel is dark when its R+G+B sum is under 300, so black strokes count and light edge
        /// pixels do not.
        /// </summary>
        static bool Dark(Bitmap b, int x, int y) { var c = b.GetPixel(x, y); return c.R + c.G + c.B < 300; }

        /// <summary>
        /// Copies the image on the UI thread, so later GetPixel calls read a bitmap apart from the
        /// window's own image.
        /// </summary>
        static Bitmap Picture(FormHost host) => host.Ui(() => new Bitmap(host.Get<PictureBox>("pictureBox1").Image));

        // Space positions inside the staff: f4, a4, c5, e5.
        static readonly int[] Spaces = { 31, 33, 35, 37 };

        /// <summary>
        /// Probes the slot's x at each space, and only the expected step may be dark. A step
        /// outside Spaces, such as -1, asserts that the slot is empty, as on the held second row of
        /// an x2 note. Spaces avoid the staff lines, which would read dark at any x.
        /// </summary>
        static void AssertHeadOnly(Bitmap b, int slot, int step)
        {
            foreach (int s in Spaces)
            {
                Assert.True(Dark(b, X(slot), Y(b, s)) == (s == step), $"slot {slot} step {s}");
            }
        }

        [Fact]
        public void BringThenDrawShowsStaffWithEachNoteAtItsPitch()
        {
            using (var host = new FormHost())
            {
                Bring(host, Notes);
                host.Click("drawnotesbtn");
                var b = Picture(host);

                // Probes each of the five lines (steps 30, 32, 34, 36, 38) at x 20, left of the
                // first note.
                for (int line = 0; line < 5; line++) { Assert.True(Dark(b, 20, Y(b, 30 + 2 * line))); }
                AssertHeadOnly(b, 0, 31);
                AssertHeadOnly(b, 1, -1);
                AssertHeadOnly(b, 5, 35);
                AssertHeadOnly(b, 6, -1);
                AssertHeadOnly(b, 7, 33);
                AssertHeadOnly(b, 8, 37);
                // f#4 has its sign before the head, f4 none.
                Assert.True(Dark(b, X(2), Y(b, 31)));
                // Looks for any dark pixel in a 10×11 box that runs from 20 to 11 px left of the
                // head and is centred on the f4 space.
                Func<int, bool> sign = slot => Enumerable.Range(X(slot) - 20, 10).Any(x => Enumerable.Range(Y(b, 31) - 5, 11).Any(y => Dark(b, x, y)));
                Assert.True(sign(2));
                Assert.False(sign(0));
                // c4 below the staff on its ledger line, which reaches past the head.
                Assert.True(Dark(b, X(3), Y(b, 28)));
                Assert.True(Dark(b, X(3) + 10, Y(b, 28)));
                // The rest sign crosses the staff.
                Assert.Contains(Enumerable.Range(Y(b, 38) + 1, 46), y => Dark(b, X(4), y) && (y - Y(b, 38)) % 12 != 0);
                // Bar lines after 3 counts, then after 8 more, and none between.
                Assert.True(Dark(b, X(3) - 15, Y(b, 35)));
                // X(n) - 15 lies halfway between slots n-1 and n. The first bar falls before slot
                // 3, after f4x2 and f#4, and the second falls before slot 11.
                Assert.True(Dark(b, X(11) - 15, Y(b, 35)));
                // Between slots 1 and 2 there is no bar.
                Assert.False(Dark(b, X(2) - 15, Y(b, 35)));
            }
        }

        [Fact]
        public void NextAndPrevPageMoveTheStartByAPageAndRedraw()
        {
            using (var host = new FormHost())
            {
                Bring(host, Notes);
                host.Ui(() => host.Get<TextBox>("notecntofpagetxt").Text = "4");
                // With 4 notes a page, next moves the start from 0 to 4.
                host.Click("nextsheetbnt");
                Assert.Equal("4", host.Text("notestarttxt"));
                // Row 4 (the rest) opens the page and row 5 (c5) follows it.
                AssertHeadOnly(Picture(host), 1, 35);
                host.Click("nextsheetbnt");
                Assert.Equal("8", host.Text("notestarttxt"));
                // Start 8 leaves only e5, at slot 0.
                AssertHeadOnly(Picture(host), 0, 37);
                host.Click("prevsheetbtn");
                host.Click("prevsheetbtn");
                Assert.Equal("0", host.Text("notestarttxt"));
                AssertHeadOnly(Picture(host), 0, 31);
                // Prev at start 0 keeps the start at 0.
                host.Click("prevsheetbtn");
                Assert.Equal("0", host.Text("notestarttxt"));
                // Blank: as many rows as fit across from x 100.
                host.Ui(() => host.Get<TextBox>("notecntofpagetxt").Text = "");
                host.Click("nextsheetbnt");
                // The page size is then (picture width - 100) / 30, which is 20 for a 700-px-wide
                // picture.
                Assert.Equal(((Picture(host).Width - 100) / 30).ToString(), host.Text("notestarttxt"));
            }
        }

        [Fact]
        public void DoubleClickMakesTheRowTheStartAndDrawsFromIt()
        {
            using (var host = new FormHost())
            {
                Bring(host, Notes);
                host.Ui(() =>
                {
                    var grid = host.Get<DataGridView>("datanote1_2");
                    // The event args name column 1 and row 7, at point 5,5, with a left double
                    // click. The handler is protected, so it is called through reflection.
                    typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(1, 7, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)) });
                });
                // Row 7 (a4) becomes the start, so slot 0 shows a4 and slot 1 shows e5.
                Assert.Equal("7", host.Text("notestarttxt"));
                var b = Picture(host);
                AssertHeadOnly(b, 0, 33);
                AssertHeadOnly(b, 1, 37);
            }
        }

        // The samples that sounded, in order, found by their first bytes in the device's output.
        static List<string> Sounded()
        {
            // Code page 28591 maps each byte to one char and back, so byte offsets in the file
            // equal string offsets.
            var latin = Encoding.GetEncoding(28591);
            string raw = File.Exists(FormHost.SoundFile) ? latin.GetString(File.ReadAllBytes(FormHost.SoundFile)) : "";
            var found = new List<KeyValuePair<int, string>>();
            foreach (var wav in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "soundset", "piano")))
            {
                // Skips the first 44 bytes, the size of a canonical WAV header, and takes the next
                // 1000 as the sample's signature.
                string head = latin.GetString(File.ReadAllBytes(wav), 44, 1000);
                // Every occurrence is recorded, so a sample that sounded twice is listed twice.
                for (int at = raw.IndexOf(head, StringComparison.Ordinal); at >= 0; at = raw.IndexOf(head, at + 1, StringComparison.Ordinal))
                {
                    found.Add(new KeyValuePair<int, string>(at, Path.GetFileNameWithoutExtension(wav)));
                }
            }
            // Sorting by offset restores the order in which the samples were written.
            return found.OrderBy(f => f.Key).Select(f => f.Value).ToList();
        }

        static List<string> Play(FormHost host, string button)
        {
            // Deleting the file first leaves only this walk's output in it.
            File.Delete(FormHost.SoundFile);
            host.Click(button);
            // interrupt is false right after the click, while the walk runs, and becomes true when
            // the walk ends.
            Assert.False(host.Ui(() => host.Field<bool>("interrupt")));
            host.WaitFor(() => host.Field<bool>("interrupt"));
            // The pause lets the last note's output reach the file.
            Thread.Sleep(600);
            return Sounded();
        }

        [Fact]
        public void PlayNotesOnlyNeedsThePianoThenPlaysInOrderAndReverseBackwards()
        {
            using (var host = new FormHost())
            {
                // f#4 is expected below as gb4, and the rest adds no sample.
                Bring(host, "e4,f#4x2,쉼표,c5x3,bb4");
                host.Ui(() => host.Get<TextBox>("playtimetxt").Text = "100");
                // Without piano keys the play is refused: "Piano Make" is logged and interrupt
                // stays true.
                host.Click("playnotesonlybtn");
                Assert.Contains("Piano Make", host.Text("errortxt"));
                Assert.True(host.Ui(() => host.Field<bool>("interrupt")));

                Tab(host, "tabPage1");
                host.Click("button2");
                Tab(host, "tabPage2");
                host.WaitFor(() => host.Form.Controls.OfType<Button>().Count(c => c.Name.Contains("piano")) >= 84);
                Assert.Equal(new[] { "e4", "gb4", "c5", "bb4" }, Play(host, "playnotesonlybtn"));
                Assert.Equal(new[] { "bb4", "c5", "gb4", "e4" }, Play(host, "reverseplaybtn2"));

                // A second click stops the walk before the next note.
                host.Ui(() => host.Get<TextBox>("playtimetxt").Text = "300");
                File.Delete(FormHost.SoundFile);
                host.Click("playnotesonlybtn");
                host.Click("playnotesonlybtn");
                Assert.True(host.Ui(() => host.Field<bool>("interrupt")));
                // The pause is long enough for later notes to have sounded had the walk gone on.
                Thread.Sleep(1500);
                Assert.Equal(new[] { "e4" }, Sounded());
            }
        }

        [Theory]
        [InlineData("c5", "c", "", 5, 1, "C5")]
        [InlineData("Db4", "d", "b", 4, 1, "Db4")]
        [InlineData("f#4x3", "f", "#", 4, 3, "F#4")]
        [InlineData("bb3", "b", "b", 3, 1, "Bb3")]
        [InlineData("B3x2", "b", "", 3, 2, "B3")]
        [InlineData(" a4X12&c5 ", "a", "", 4, 12, "A4")]
        public void ParseNoteReadsNameAccidentalOctaveAndCount(string cell, string letter, string accidental, int octave, int count, string name)
        {
            // The last row shows that the input is trimmed, that X is accepted in either case and
            // that anything from & on is ignored. Name capitalises the letter.
            var note = NoteParser.ParseNote(cell);
            Assert.Equal(new object[] { letter, accidental, octave, count, name, false }, new object[] { note.Letter, note.Accidental, note.Octave, note.Count, note.Name, note.Rest });
        }

        [Fact]
        public void ParseNoteRestsEmptySlotsAndNonNotes()
        {
            Assert.True(NoteParser.ParseNote("쉼표").Rest);
            Assert.Equal(5, NoteParser.ParseNote("쉼표x5").Count);
            // Empty or blank input, a leading &, a letter outside a to g, a missing octave, an
            // empty count and a count marker other than x all give null.
            foreach (var cell in new[] { null, "", "  ", "&e4", "h4", "c", "c4x", "c4y2" })
            {
                Assert.Null(NoteParser.ParseNote(cell));
            }
        }

        [Fact]
        public void StaffStepsAndFlatSpellingForTheKeys()
        {
            // Steps count from c4 at 28: e4's 30 is the bottom line and f5's 38 the top. The flat
            // in eb4 leaves the step at e.
            Assert.Equal(new[] { 28, 30, 38, 30 }, new[] { "c4", "e4", "f5", "eb4" }.Select(n => NoteParser.StaffStep(NoteParser.ParseNote(n))));
            // Sharps become the flat of the next letter, b#3 and cb4 cross into the next or
            // previous octave, and flats and naturals stay as they are.
            foreach (var pair in new[] { "f#4=gb4", "c#5=db5", "b#3=c4", "e#4=f4", "cb4=b3", "db4=db4", "a4=a4" })
            {
                // x2 is appended so the check can show that the count survives the respelling.
                var flat = NoteParser.ToFlats(NoteParser.ParseNote(pair.Split('=')[0] + "x2"));
                Assert.Equal(pair.Split('=')[1], flat.Letter + flat.Accidental + flat.Octave);
                Assert.Equal(2, flat.Count);
            }
        }
    }
}
