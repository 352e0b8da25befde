using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives forms as a user would: answers the next modal window of a type while the code
    /// under test waits in ShowDialog, and pumps the message loop.
    /// </summary>
    public static class Ui
    {
        /// <summary>The stand-ins of the Windows programs the code starts (cmd.exe, net.exe, ping.exe...), built into stubs/bin.</summary>
        public static readonly string StubsBin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bin"));

        static Ui()
        {
            Environment.SetEnvironmentVariable("PATH", StubsBin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>Runs answer on the first open form of type T, from inside the message loop.</summary>
        public static void WhenShown<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>Pumps messages until done() holds, or fails after the time-out.</summary>
        public static void PumpUntil(Func<bool> done, int seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>The text of the next MessageBoxForm shown, which is then answered with the button of that caption.</summary>
        public static string NextMessage(Action trigger, string button = "OK")
        {
            string text = null;
            WhenShown<UserControls.MessageBoxForm>(box =>
            {
                text = box.Controls.Find("lblMessageText", true)[0].Text;
                box.Controls.Find("pnl_Buttons", true)[0].Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            });
            trigger();
            PumpUntil(() => text != null);
            return text;
        }

        public static void Invoke(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }
}
