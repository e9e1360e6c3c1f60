namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
        // PLACEHOLDER: the piano sheet tab's logic (issue 3) is written here.
        private async Task drawnotestostaff(int i) { }
        private void reverseplaybtn2_Click(object sender, EventArgs e) { }
        private void prevsheetbtn_Click(object sender, EventArgs e) { }
        private void nextsheetbnt_Click(object sender, EventArgs e) { }
        private void playnotesonlybtn_Click(object sender, EventArgs e) { }
        private void datanote1_2_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) { }
    }
}
