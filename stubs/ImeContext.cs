// Stand-in for Windows Forms' ImeContext, which Mono's System.Windows.Forms lacks; built only off
// Windows. The input method belongs to the host, so the mode reported is the one the control named
// by the handle asks for.
namespace System.Windows.Forms
{
    public static class ImeContext
    {
        public static ImeMode GetImeMode(IntPtr handle) => Control.FromHandle(handle).ImeMode;
    }
}
