/*
 * Checks the program's start-up behaviour both from outside and inside its window. One test runs
 * this same assembly as a separate program under mono. That program's Main throws an exception on
 * the UI thread and closes the resulting notice, and the test then checks the printed text and the
 * exit code. Another test opens the main window, checks its title, toolbar and first state, and
 * closes it through the exit menu item.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ParticleTrackingGUI.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Run as a program by the test below: starts the program, throws once on its UI thread, and
        /// answers the notice of the last-chance handler, writing its text out.
        /// </summary>
        public static void Main()
        {
            // Windows Forms timers tick on the UI thread once Module1.Main runs its message loop,
            // so the exception below is raised there after about 500 ms.
            Timer xFault = new Timer { Interval = 500 };
            xFault.Tick += (s, e) =>
            {
                // Stopped first so the fault is thrown only once.
                xFault.Stop();
                Timer xAnswer = new Timer { Interval = 100 };
                xAnswer.Tick += (a, b) =>
                {
                    // Forms are matched by type name. The array copy lets each one be closed while
                    // the loop runs.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        Console.WriteLine(Ui.Get<string>(f, "msgbox_text"));
                        f.Close();
                    }
                };
                xAnswer.Start();
                throw new InvalidOperationException("A fault nobody handles.");
            };
            xFault.Start();
            Module1.Main();
        }

        [Fact]
        public void UnhandledFaultShowsTheNoticeAndEndsTheProgram()
        {
            ProcessStartInfo xStart = new ProcessStartInfo("mono", "\"" + new Uri(typeof(StartTests).Assembly.CodeBase).LocalPath + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process xProgram = Process.Start(xStart))
            {
                // Output is read to its end before waiting, so a full pipe cannot stall the child.
                // The wait is then capped at 60 seconds.
                string sOutput = xProgram.StandardOutput.ReadToEnd();
                Assert.True(xProgram.WaitForExit(60000));
                Assert.StartsWith("Failed due to unknown error! Going to shutdown!", sOutput);
                Assert.Equal(255, xProgram.ExitCode);
            }
        }

        [Fact]
        public void MainWindowShowsTitleToolbarAndClosesByExit()
        {
            using (Ui ui = new Ui())
            {
                Assert.Equal("RxFlow - Particle Tracking and Velocimetry", ui.Form.Text);
                Assert.True(ui.Get<ToolStrip>("ToolBar").Visible);
                Assert.True(ui.ToolEnabled("TSOpenSequenceButton"));
                Assert.False(ui.ToolEnabled("TSInitButton"));
                Assert.True(ui.InState("eNOT_INITIALIZED"));
                ui.Click("TSMenuExit");
                Assert.False(ui.Form.Visible);
            }
        }
    }
}
