using System.Drawing;
using System.Windows.Forms;

namespace WinFormsApp1.codes
{
    // The metronome's first beat: a radio button drawn in its own colour.
    public class CustomRadioButton : RadioButton
    {
        public CustomRadioButton()
        {
            BackColor = Color.OrangeRed;
        }
    }
}
