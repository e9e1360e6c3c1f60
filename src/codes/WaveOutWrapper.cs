namespace WinFormsApp1.codes
{
    // Made once for each loaded sample file while the sample tree is built.
    public class WaveOutWrapper
    {
    }
}
