using System.Reflection;
using WinFormsApp1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinFormsApp1.Tests
{
    // Runs the real window as Program starts it, on its own STA thread, and acts on it as a user
    // does: through its controls, on the UI thread.
    public sealed class FormHost : IDisposable
    {
        public readonly Form1 Form;
        readonly Thread thread;

        public FormHost()
        {
            Environment.SetEnvironmentVariable("WINMM_STUB_OUT", SoundFile);
            var ready = new ManualResetEventSlim();
            Form1 form = null;
            thread = new Thread(() =>
            {
                // Mono posts every await's continuation through one static control, made on the
                // first window's thread; each window's thread needs its own.
                var post = new Control();
                post.CreateControl();
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, post);
                form = new Form1();
                form.Shown += (s, e) => ready.Set();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(ready.Wait(60000), "window did not open");
            Form = form;
            // Load ends by waiting one second and asking for the ad.
            WaitFor(() => Get<RichTextBox>("setingmsgrichTextBox").Text != "");
            Thread.Sleep(1500);
        }

        public static string SoundFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sound.raw");

        public T Get<T>(string name) where T : Control => (T)Ui(() => Form.Controls.Find(name, true)[0]);

        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        public void Ui(Action a) => Form.Invoke(a);

        public void Click(string name) => Ui(() => Get<Button>(name).PerformClick());

        public string Text(string name) => Ui(() => Form.Controls.Find(name, true)[0].Text);

        public void WaitFor(Func<bool> condition, int ms = 20000)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < until, "timed out");
                Thread.Sleep(50);
            }
        }

        // A private field of the window, for what it keeps and does not show.
        public T Field<T>(string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Form);

        public void Dispose()
        {
            Ui(() => Form.Close());
            thread.Join(10000);
        }
    }
}
