/*
 * Tests the behaviour that depends on which host suite the registry reports: where action settings
 * are kept, which data folder and activities are chosen, and writing to the event log. BpaHost
 * creates the machine-wide key that marks the BPA suite and deletes it on dispose, so each BPA
 * case runs inside a using block. The tests use the current-user registry directly and delete the
 * keys they create in finally blocks or after the using block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace AutoMate.Plugins.Tests
{
    // What depends on the host installed on the machine.
    public class HostTests
    {
        // Makes the machine look like a BPA host (Mono emulates the registry) while it lives.
        private sealed class BpaHost : IDisposable
        {
            /// <summary>
            /// Has to be the HKLM path that InfoManager.IsBPA probes: its fixed prefix plus
            /// AmPluginComponent.BPARegistryPath.
            /// </summary>
            private const string Key = @"Software\AutoMate\Automate BPA Agent 10";

            /// <summary>
            /// Disposing the returned key only closes the handle; the key itself stays.
            /// </summary>
            public BpaHost() => Registry.LocalMachine.CreateSubKey(Key).Dispose();

            /// <summary>
            /// Passing false means no exception is thrown if the key is already gone.
            /// </summary>
            public void Dispose() => Registry.LocalMachine.DeleteSubKeyTree(Key, false);
        }

        [Fact]
        public void KeepsActionSettingsUnderTheKeyOfTheHostSuite()
        {
            const string path = @"Software\AutoMate\AutoMate 10\Actions\File";
            ActionInfo file = new TestComponent().Info.GetAction("AmFile");
            // Starts from a clean state, so the first assertion finds no key.
            Registry.CurrentUser.DeleteSubKeyTree(path, false);
            try
            {
                // With false the key is only opened, giving null when it is missing; with true it
                // is created.
                Assert.Null(file.GetRegistryKey(false));
                using (RegistryKey key = file.GetRegistryKey(true))
                    key.SetValue(null, "kept");
                Assert.Equal("kept", Registry.CurrentUser.GetDefaultValue(path));
                // a plugin info that no component holds: the AutoMate key
                var loose = new TestPluginInfo();
                // Initialize(null) leaves the info without a component, yet its action still
                // resolves to the same key.
                loose.Initialize(null);
                using (RegistryKey key = loose.GetAction("AmFile").GetRegistryKey(false))
                    Assert.Equal("kept", key.GetValue(null));
                Assert.Null(Registry.CurrentUser.GetDefaultValue(path + @"\Missing"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }

            // Inside BpaHost, a component created there resolves its key under the BPA agent's
            // path in HKCU.
            using (new BpaHost())
            using (RegistryKey key = new TestComponent().Info.GetAction("AmFile").GetRegistryKey(true))
                Assert.Equal(@"HKEY_CURRENT_USER\Software\AutoMate\Automate BPA Agent 10\Actions\File", key.Name, ignoreCase: true);
            // Removes the HKCU key that GetRegistryKey(true) created, after BpaHost has already
            // deleted the HKLM key.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\AutoMate\Automate BPA Agent 10", false);
        }

        [Fact]
        public void TheHostSuiteChoosesTheDataPathAndTheActivities()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var automate = new TestComponent();
            Assert.Equal(Path.Combine(appData, @"AutoMate\AutoMate 10"), automate.GetApplicationDataPath());
            // archive is a BPA-only activity, so it is absent when the marker key does not exist.
            Assert.Null(automate.Info.GetAction("AmFile").GetActivity("archive"));

            using (new BpaHost())
            {
                // Created inside the using block, so this component is made while the marker key
                // exists.
                var bpa = new TestComponent();
                Assert.Equal(Path.Combine(appData, @"AutoMate\AutoMate BPA Server 10"), bpa.GetApplicationDataPath());
                Assert.IsType<ArchiveActivity>(bpa.Info.GetAction("AmFile").GetActivity("archive"));
            }
        }

        [Fact]
        public void WritesAnErrorToTheWindowsLog()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Sends the emulated event log to a fresh temporary folder, so Single finds exactly
            // the one entry written here.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
            try
            {
                // 7 becomes the entry's InstanceId, and the arguments fill the format: "step {0}
                // failed" with 3 gives "step 3 failed".
                AmPluginComponent.WriteToWindowsLog(7, "step {0} failed", 3);
                EventLogEntry entry = new EventLog("Application").Entries.Cast<EventLogEntry>().Single();
                Assert.Equal("AutoMate Plugins", entry.Source);
                Assert.Equal("step 3 failed", entry.Message);
                Assert.Equal(EventLogEntryType.Error, entry.EntryType);
                Assert.Equal(7, entry.InstanceId);
            }
            finally
            {
                // Clears the variable and deletes the folder in finally, so a failed assertion
                // does not leave the log redirected.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                Directory.Delete(dir, true);
            }
        }
    }
}
