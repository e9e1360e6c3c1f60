using System.Drawing;
using System.Reflection;
using Xunit;

namespace WinFormsApp1.Tests;

// The editing, settings, keyboard-setting and link jobs. A control's events are raised as the
// window raises them; keys go to the form, whose KeyPreview handler takes them first.
public abstract class EditBase
{
    protected readonly FormHost host;
    protected EditBase(FormHost host) { this.host = host; }

    protected void Raise(Control c, string on, EventArgs e) => host.Ui(() => typeof(Control)
        .GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e }));
    protected void Key(Control c, Keys k) => Raise(c, "OnKeyDown", new KeyEventArgs(k));
    protected void Tab(int i) => host.Ui(() => host.Get<TabControl>("tabControl1").SelectedIndex = i);
    protected void Set(string box, string text) => host.Ui(() => host.Get<TextBox>(box).Text = text);
    protected DataGridView Grid(string name) => host.Get<DataGridView>(name);
    protected DataGridView Notes(string text)
    {
        host.Click("ExcelClearBtn");
        Set("notestxt", text);
        host.Click("NotesToExcelBtn");
        return Grid("dataNotesGrid1");
    }
    protected void Cur(DataGridView g, int r, int c) => host.Ui(() => g.CurrentCell = g.Rows[r].Cells[c]);
    protected void Select(DataGridView g, params (int r, int c)[] cells) =>
        host.Ui(() => { g.ClearSelection(); foreach (var x in cells) g.Rows[x.r].Cells[x.c].Selected = true; });
    protected string Col(DataGridView g, int col, int rows) =>
        host.Ui(() => string.Join(",", g.Rows.Cast<DataGridViewRow>().Take(rows).Select(r => r.Cells[col].Value)));
    // "header|cell0|cell1" for each row that has a header or a first cell.
    protected string Rows(DataGridView g) => host.Ui(() => string.Join(" ", g.Rows.Cast<DataGridViewRow>()
        .Where(r => r.HeaderCell.Value != null || r.Cells[0].Value != null)
        .Select(r => $"{r.HeaderCell.Value}|{r.Cells[0].Value}|{r.Cells[1].Value}")));
}

public class EditGridTests : EditBase, IClassFixture<FormHost>
{
    public EditGridTests(FormHost host) : base(host) { }

    [Fact]
    public void DataDownAndUp()
    {
        // Line breaks vanish, xN adds N-1 empty cells, ",&" joins two notes in one cell.
        var g = Notes("c4x3,d4,&e4\r\n,a4\r\nb4,g4x1+f4,g4");
        Assert.Equal("c4x3,,,d4&e4,a4b4,g4x1|f4,g4", Col(g, 1, 6) + "|" + Col(g, 2, 2));
        host.Click("ExceltoNotesbtn");
        // An xN cell's empty slots are left out, since ▼data makes them again from the xN.
        Assert.StartsWith("c4x3,d4&e4,a4b4,g4x1,,+f4,g4,", host.Text("notestxt"));
        // With a cell selected the text goes in from there, each '+' part in a new column;
        // from the last row the second note gets a new row.
        Cur(g, 5, 1);
        Set("notestxt", "a4,b4+c5");
        host.Click("NotesToExcelBtn");
        Assert.Equal("c4x3,,,d4&e4,a4b4,a4,b4|c5", Col(g, 1, 7) + "|" + Col(g, 3, 1));
        // From a column well before the last, each later part still gets a new column.
        Cur(g, 0, 1);
        Set("notestxt", "e5+f5+g5");
        host.Click("NotesToExcelBtn");
        Assert.Equal("e5|c5|f5|g5", Col(g, 1, 1) + "|" + Col(g, 3, 1) + "|" + Col(g, 4, 1) + "|" + Col(g, 5, 1));
        // With no cell given, the notes go in below the grid's rows.
        Set("SelColsTxt", "");
        Set("SelRowsTxt", "");
        Set("notestxt", "d5,e5");
        host.Click("NotesToExcelBtn");
        Assert.Equal("e5,,,d4&e4,a4b4,a4,b4,d5,e5", Col(g, 1, 9));
    }

    [Fact]
    public void ColumnButtonsAdjustSliceAndClear()
    {
        var g = Notes("c4,d4,e4,f4,g4");
        host.Click("AddColumnBtn");
        Cur(g, 0, 1);
        host.Click("delcolBtn");
        Assert.Equal("value[1],,,,", host.Ui(() => g.Columns[1].Name) + Col(g, 1, 5));
        Set("bpmintervaltxt", "500");
        host.Click("intervaladjustBtn");
        Assert.Equal("500,500,500,500,500", Col(g, 0, 5));
        Set("slicevaluetxt", "2");
        host.Click("slicebtn");
        var c = host.Ui(() => g.Rows.Cast<DataGridViewRow>().Take(5).Select(r => r.DefaultCellStyle.BackColor).ToArray());
        Assert.True(c[1] == c[0] && c[2] != c[0] && c[3] == c[2] && c[4] != c[2] && c[0].A == 255);
        host.Click("ExcelClearBtn");
        Assert.Equal(0, host.Ui(() => g.ColumnCount));
        // Notes for column 2 of an empty grid: the columns up to it are made first.
        Set("SelColsTxt", "2");
        Set("SelRowsTxt", "0");
        Set("notestxt", "c4,d4");
        host.Click("NotesToExcelBtn");
        Assert.Equal("c4,d4", Col(g, 2, 2));
    }

    [Fact]
    public void EditBoxEnterWritesSelectedCell()
    {
        var g = Notes("c4,d4,e4");
        Cur(g, 2, 1);
        Set("datasheetEditText", "b4x2");
        Raise(host.Get<TextBox>("datasheetEditText"), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Return));
        host.WaitFor(() => "b4x2".Equals(g.Rows[2].Cells[1].Value));
    }

    [Fact]
    public void CopyPasteDeleteUndoKeys()
    {
        var g = Notes("c4,d4,e4,f4,g4,a4+g4,a4");
        host.Ui(() => g.Focus());
        Select(g, (0, 1), (0, 2), (1, 1), (1, 2));
        Key(host.Form, Keys.Control | Keys.C);
        Assert.Equal("c4\tg4\r\nd4\ta4\r\n", host.Ui(() => Clipboard.GetText()));
        Cur(g, 3, 1);
        Key(host.Form, Keys.Control | Keys.V);
        // The copy's closing line end is no extra row: row 5 keeps its a4.
        host.WaitFor(() => Col(g, 1, 6) + "|" + Col(g, 2, 6) == "c4,d4,e4,c4,d4,a4|g4,a4,,g4,a4,");
        // A copy from a column that is not the last ends its lines there.
        Select(g, (0, 1), (1, 1));
        Key(host.Form, Keys.Control | Keys.C);
        Assert.Equal("c4\r\nd4\r\n", host.Ui(() => Clipboard.GetText()));
        // Many to many: the clipboard's first column, repeated down the selection.
        Select(g, (0, 2), (1, 2), (2, 2), (3, 2));
        Key(host.Form, Keys.Control | Keys.V);
        host.WaitFor(() => Col(g, 2, 6) == "c4,d4,c4,d4,a4,");
        // Pasted as a column down to the last row, the last value gets a row of its own.
        Cur(g, 5, 2);
        Key(host.Form, Keys.Control | Keys.V);
        host.WaitFor(() => Col(g, 2, 7) == "c4,d4,c4,d4,a4,c4,d4");
        Assert.Equal(3, host.Ui(() => g.ColumnCount));
        Select(g, (0, 1));
        Key(host.Form, Keys.Control | Keys.C);
        Select(g, (4, 1), (4, 2));
        Key(host.Form, Keys.Control | Keys.V);
        host.WaitFor(() => Col(g, 1, 5) + Col(g, 2, 5) == "c4,d4,e4,c4,c4c4,d4,c4,d4,c4");
        Key(host.Form, Keys.Delete);
        host.WaitFor(() => Col(g, 1, 5) + Col(g, 2, 5) == "c4,d4,e4,c4,c4,d4,c4,d4,");
        Key(host.Form, Keys.Control | Keys.Z);
        Assert.Equal("c4,d4,e4,c4,c4", Col(g, 1, 5));
    }

    [Fact]
    public void BringNotesAndDeleteColumnOnSheetTab()
    {
        Notes("c4,d4+e4,f4");
        Tab(1);
        host.Click("bringbtn");
        var g = Grid("datanote1_2");
        Assert.Equal("c4,d4", Col(g, 1, 2));
        Cur(g, 0, 1);
        host.Click("deletecolbtn");
        Assert.Equal("value[1]e4,f4", host.Ui(() => g.Columns[1].Name) + Col(g, 1, 2));
        Tab(0);
    }

    [Fact]
    public void SequenceLabelsAndLog()
    {
        var labels = host.Ui(() => Enumerable.Range(1, 8).Select(i => host.Get<Label>("sequence" + i)).ToArray());
        host.Click("sequenceshowtogglebtn");
        Assert.True(host.Ui(() => labels.All(l => !l.Visible)));
        host.Click("sequenceshowtogglebtn");
        Assert.True(host.Ui(() => labels.All(l => l.Visible)));
        Raise(labels[0], "OnMouseEnter", EventArgs.Empty);
        Assert.Contains("sequence1,sequence2,1", host.Text("errortxt"));
        Raise(labels[0], "OnMouseLeave", EventArgs.Empty);
        host.Click("button3");
        Raise(host.Get<RichTextBox>("errortxt"), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
        Assert.Equal("", host.Text("errortxt"));
    }

    [Fact]
    public void ColourBoxesTakeThePick()
    {
        foreach (var (tab, box) in new[] { (0, "textBox1"), (1, "highlightBox") })
        {
            Tab(tab);
            var b = host.Get<TextBox>(box);
            host.Form.BeginInvoke((Action)(() => Raise(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0))));
            Form dialog = null;
            host.WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != host.Form)) != null);
            var picked = host.Ui(() =>
            {
                IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));
                var swatch = All(dialog).Where(c => c.GetType().Name == "SmallColorControl").ElementAt(10 + tab);
                Raise(swatch, "OnClick", EventArgs.Empty);
                All(dialog).OfType<Button>().First(x => x.Text == "OK").PerformClick();
                return (Color)swatch.GetType().GetProperty("InternalColor", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(swatch);
            });
            host.WaitFor(() => b.BackColor == picked);
        }
        Tab(0);
    }

    [Fact]
    public void FocusButtonReadsImeMode()
    {
        host.Click("focusbtn");
        Assert.Contains("getimemode : NoControl", host.Text("errortxt"));
    }

    [Fact]
    public void LinkLabelsOpenTheirAddresses()
    {
        // As the README's start does, stubs/bin with the browser stand-in goes on PATH.
        var path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/bin")) + ":" + path);
        Environment.SetEnvironmentVariable("BROWSER_STUB_OUT", Path.GetFullPath("links.txt"));
        try
        {
            // The shop's searches are for 삼익피아노 and 야마하피아노.
            foreach (var (label, url) in new[] { ("COREALABEL", "example/index.php?ct=bankinfo"),
                ("SamickPianoLabel", "query=%EC%82%BC%EC%9D%B5%ED%94%BC"), ("YamahaPianoLabel", "query=%EC%95%BC%EB%A7%88%ED%95%98") })
            {
                var l = host.Get<Label>(label);
                host.Form.BeginInvoke((Action)(() => Raise(l, "OnClick", EventArgs.Empty)));
                host.WaitFor(() => File.Exists("links.txt") && File.ReadAllLines("links.txt").Last().Contains(url), 5000);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            File.Delete("links.txt");
        }
    }
}

public class EditSettingTests : EditBase, IClassFixture<FormHost>
{
    public EditSettingTests(FormHost host) : base(host) { }

    void Pick(int folder, int file) => host.Ui(() => { var t = host.Get<TreeView>("wavtree"); t.SelectedNode = t.Nodes[0].Nodes[folder - 1].Nodes[file]; });

    [Fact]
    public void ScaleSetButtons()
    {
        var set = Grid("dataSetGrid2");
        Pick(2, 2);
        host.Click("LoadSetFromSelectBtn");
        host.WaitFor(() => Rows(set) == "|click0|click0 |click1|click1 |click2|click2 |click3|click3");
        host.Ui(() => set.Rows[1].Cells[0].Value = "kk");
        host.Ui(() => set.Rows[2].Cells[1].Value = null);
        host.Click("ExceltoSetBtn");
        Assert.StartsWith("click0=click0=2,0_kk=click1=2,1_click2==2,2_", host.Text("settingtxt"));
        Set("settingtxt", "a=b=1,2_c=d=3,4_bad=x_");
        host.Click("SettoExcelBtn");
        host.WaitFor(() => Rows(set) == "|a|b |c|d");
        // Convert: the file named by the code, lowercased, else the first whose name holds it,
        // gives the place; no match keeps it, entries of fewer than three fields drop.
        Set("settingtxt", "a=CLICK2=9,9_b=nomatch=8,8_c==7,7_d=e_k=click=6,6_");
        host.Click("CovertInsttrumentBtn");
        Assert.Equal("a=CLICK2=2,2_b=nomatch=8,8_c==7,7_k=click=2,0_", host.Text("settingtxt"));
        Pick(1, 0);
        Set("settingtxt", "b4=b4=9,9_");
        host.Click("CovertInsttrumentBtn");
        Assert.Equal("b4=b4=1,17_", host.Text("settingtxt"));
    }

    [Fact]
    public void FolderReloadAndNamesParsedFromFiles()
    {
        var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "soundset", "zztest");
        var two = Path.Combine(dir, "../zzz");
        Directory.CreateDirectory(dir);
        Directory.CreateDirectory(two);
        try
        {
            foreach (var n in new[] { "bell-high", "bell-low", "Cello_A2_long", "drum 01 kick", "drum 01 snare" })
                File.Copy(Path.Combine(dir, "../rhythm/click0.wav"), Path.Combine(dir, n + ".wav"));
            foreach (var n in new[] { "a1", "a2" })
                File.Copy(Path.Combine(dir, "../rhythm/click0.wav"), Path.Combine(two, n + ".wav"));
            host.Click("folderbtn");
            Pick(3, 0);
            host.Click("LoadSetFromSelectBtn");
            // A letters+digits run is the name; else the chunks files 3 and 4 share go, then the
            // first other sign. Longest names first.
            Assert.Equal("bellhigh=bellhigh=3,0_belllow=belllow=3,1_snare=snare=3,4_kick=kick=3,3_A2=A2=3,2_", host.Text("settingtxt"));
            // Folder 4 has no file 4 and 5 to read the names from; the load after it still runs.
            Pick(4, 0);
            host.Click("LoadSetFromSelectBtn");
            Set("settingtxt", "");
            Pick(3, 0);
            host.Click("LoadSetFromSelectBtn");
            host.WaitFor(() => host.Text("settingtxt").StartsWith("bellhigh=bellhigh=3,0_"));
            // A sample that is no longer a sound file is reported when picked.
            File.WriteAllText(Path.Combine(dir, "bell-low.wav"), "not a sound");
            Pick(3, 1);
            host.WaitFor(() => host.Text("errortxt").Contains("RIFF"));
        }
        finally
        {
            Directory.Delete(dir, true);
            Directory.Delete(two, true);
            host.Click("folderbtn");
        }
    }

    [Fact]
    public void CommonChunks()
    {
        Assert.Equal(new[] { "Piano", "loud" }, Form1.FindCommonChunks("Piano_C4_loud", "Piano_D4_loud"));
        Assert.Equal(new[] { "12", "ab", "12" }, Form1.FindCommonChunks("ab 12", "12 ab 12"));
        Assert.Equal(new[] { "ab" }, Form1.FindCommonChunks("abc1", "ab"));
    }

    string Map() => host.Ui(() => string.Join(" ", host.Field<Dictionary<Keys, string>>("keyToButtonNameKeyboard").Select(p => $"{p.Key}={p.Value}")));

    // A pressed key flashes in the highlight colour while its sample plays.
    void Flashes(Control parent, string key, Action a)
    {
        var b = host.Ui(() => parent.Controls[key]);
        a();
        host.WaitFor(() => b.BackColor == host.Get<TextBox>("textBox1").BackColor, 3000);
    }

    [Fact]
    public void KeyboardSettings()
    {
        var g = Grid("dataGridshrotcutView");
        var box = host.Get<TextBox>("setshrotcutkeytxt");
        try
        {
            Tab(2);
            host.Click("shortcutclearbtn");
            Set("octavelimittxt", "1");
            host.Click("Key_matching_prepare_btn");
            Assert.Equal("c1 d1 e1 f1 g1 a1 b1 db1 eb1 gb1 ab1 bb1", Rows(g).Replace("|", ""));
            host.Click("Key_matching_prepare_btn");
            Assert.Contains("octave limit", host.Text("setingmsgrichTextBox"));

            Cur(g, 0, 0);
            Key(box, Keys.A);
            Key(box, Keys.OemOpenBrackets);
            Assert.StartsWith("단축키는", host.Text("shortcutgridindextxt"));
            Key(box, Keys.F5);
            Assert.StartsWith("c1| A|A d1| F5|F5 e1||", Rows(g));
            host.Ui(() => host.Get<CheckBox>("PianoMuteCheckBox").Checked = false);
            Flashes(host.Get<TabPage>("tabPage3"), "settingf1", () => host.Ui(() => g.CurrentCell = g.Rows[3].Cells[0]));

            host.Click("shortcutadjustbtn");
            Assert.Equal("A=c1, A F5=d1, F5", Map());
            Tab(0);
            host.Click("button2");
            host.WaitFor(() => host.Form.Controls.ContainsKey("pianoc1"));
            Flashes(host.Form, "pianoc1", () => Key(host.Form, Keys.A));

            Tab(2);
            host.Click("setsavebtn");
            Assert.Equal(new[] { "A,c1, A", "F5,d1, F5" }, File.ReadAllLines("shortcut.keys"));
            host.Click("shortcutclearbtn");
            Assert.Equal("", Rows(g));
            // "key,button,shown" a line; short, keyless and repeated keys are reported and skipped.
            File.AppendAllLines("shortcut.keys", new[] { "bad line", ",d4,x", "", "A,e4, A", "F6,f4,Control + F6" });
            host.Click("setloadbtn");
            Assert.Equal("c1|A|A d1|F5|F5 f4|Control + F6|F6", Rows(g));
            Assert.Equal("A=c1,A F5=d1,F5 F6=f4,Control + F6", Map());
            Assert.Matches("잘못된 형식의 줄: bad line(.|\n)*키가 없는 줄: ,d4,x(.|\n)*중복된 키 'A'", host.Text("setingmsgrichTextBox"));

            // The next octave's keys take the place of the last one's.
            host.Click("shortcutclearbtn");
            Set("octavelimittxt", "2");
            host.Click("Key_matching_prepare_btn");
            host.Click("Key_matching_prepare_btn");
            Assert.Equal("12 of 12", host.Ui(() => { var keys = host.Get<TabPage>("tabPage3").Controls.Cast<Control>().Where(c => c.Name.StartsWith("setting")).ToList(); return keys.Count(k => k.Name.EndsWith("2")) + " of " + keys.Count; }));
        }
        finally
        {
            File.Delete("shortcut.keys");
            Tab(0);
        }
    }
}
