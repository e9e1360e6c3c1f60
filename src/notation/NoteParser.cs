namespace WinFormsApp1.notation
{
    public static class NoteParser
    {
    }
}
