// Stand-in for Windows' IME context (System.Windows.Forms.ImeContext), which Mono's WinForms does
// not have: the "for piano key focus" button asks it for the IME mode. There is no Windows IME here,
// so the mode is always Off. Compiled into the program only when the build is not on Windows.
namespace WinFormsApp1
{
    internal static class ImeContext
    {
        public static System.Windows.Forms.ImeMode GetImeMode(System.IntPtr handle) => System.Windows.Forms.ImeMode.Off;
    }
}
