/*
 * Opens the main window through FormHost and checks its startup state: the sound tree's root and
 * first instrument node with 84 children, the instrument text, the setting text and 84 filled grid
 * rows.
 */
using Xunit;

namespace WinFormsApp1.Tests
{
    public class StartTests
    {
        [Fact]
        public void WindowOpensWithSoundSetAndSettings()
        {
            using (var host = new FormHost())
            {
                var tree = host.Get<TreeView>("wavtree");
                Assert.Equal("soundset", host.Ui(() => tree.Nodes[0].Text));
                Assert.Equal("piano", host.Ui(() => tree.Nodes[0].Nodes[0].Text));
                Assert.Equal(84, host.Ui(() => tree.Nodes[0].Nodes[0].Nodes.Count));
                Assert.Equal("1,piano", host.Text("InstrumentTxt"));
                var grid = host.Get<DataGridView>("dataSetGrid2");
                Assert.Contains("c4=c4=1,", host.Text("settingtxt"));
                // Only rows with a value in the first cell are counted, so a blank row at the end
                // is left out.
                Assert.Equal(84, host.Ui(() => grid.Rows.Cast<DataGridViewRow>().Count(r => r.Cells[0].Value != null)));
            }
        }
    }
}
