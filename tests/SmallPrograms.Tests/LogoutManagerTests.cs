/*
 * Tests two private methods of the logout manager, called through reflection. NeedLogout picks
 * processes by their module name. The test starts copies of /bin/sleep under product names and
 * checks which ones are picked. TryClose is given shells that exit shortly after SIGTERM, and it
 * must report success once both have exited. Leftover processes are killed in Dispose, and the
 * temp folder is then deleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using LogoutManager;
using Xunit;

namespace SmallPrograms.Tests
{
    /// <summary>020: the listed programs are picked to be closed first, and a close pass asks each process to exit.</summary>
    public class LogoutManagerTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "logout-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> m_started = new List<Process>();

        private class NoBringHelper : IManagerHelper
        {
            /// <summary>
            /// Returning false stops the manager from bringing processes forward, which a headless
            /// test run cannot do.
            /// </summary>
            public bool isBringProcesses => false;
        }

        public LogoutManagerTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // Kills what a test left running before deleting the folder that holds their
            // executables.
            foreach (var p in m_started)
                if (!p.HasExited) p.Kill();
            Directory.Delete(m_dir, true);
        }

        /// <summary>A process whose module is a copy of 'sleep' under the given name.</summary>
        private Process StartAs(string name)
        {
            var path = Path.Combine(m_dir, name);
            // Running a copy under a new file name makes the process show up with that name.
            File.Copy("/bin/sleep", path);
            // The argument 30 keeps the process alive for the whole test.
            var p = Process.Start(new ProcessStartInfo(path, "30") { UseShellExecute = false });
            m_started.Add(p);
            // Gives the process time to start so its name and module can be read.
            System.Threading.Thread.Sleep(300);
            return p;
        }

        /// <summary>A shell that takes a moment to exit once asked to, as a program closing its window does.</summary>
        private Process StartClosable()
        {
            // SIGTERM starts a 0.5 s sleep and then a clean exit, so a closer that does not wait
            // would see it still running.
            var p = Process.Start(new ProcessStartInfo("/bin/bash", "-c \"trap 'sleep 0.5; exit 0' TERM; while true; do sleep 0.1; done\"")
            {
                UseShellExecute = false,
            });
            m_started.Add(p);
            System.Threading.Thread.Sleep(300);
            return p;
        }

        /// <summary>
        /// Invokes a non-public instance method by name and casts its result.
        /// </summary>
        private static T Call<T>(object target, string method, params object[] args)
        {
            return (T)target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void TheQuoteAndDataProgramsArePickedToCloseFirst()
        {
            var manager = new LogoutManagerImpl(null, new NoBringHelper());
            Assert.True(Call<bool>(manager, "NeedLogout", StartAs("qmLoadHistory")));
            Assert.True(Call<bool>(manager, "NeedLogout", StartAs("MCPortfolio")));
            Assert.False(Call<bool>(manager, "NeedLogout", StartAs("ChartViewer")));
        }

        [Fact]
        public void AClosePassAsksEachProcessToExitAndWaitsForIt()
        {
            var manager = new LogoutManagerImpl(null, new NoBringHelper());
            var first = StartClosable();
            var second = StartClosable();
            // Both processes must have exited by the time TryClose returns true, which shows it
            // waits.
            Assert.True(Call<bool>(manager, "TryClose", new List<Process> { first, second }));
            Assert.True(first.HasExited && second.HasExited);
        }
    }
}
