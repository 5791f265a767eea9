using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace DriveLtrRemover
{
    public class DriveLtrRemoverTests
    {
        const string BackupKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsBackup";

        static DriveLtrRemoverTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            Environment.SetEnvironmentVariable("WMI_DATA", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        }

        [Fact]
        public void MatchingVolumesReplaceEarlierList()
        {
            Registry.LocalMachine.CreateSubKey(BackupKey).SetValue("BlockedTargetVolumes", new[] { "old" }, RegistryValueKind.MultiString);
            DriveLtrRemover.RemoveDriveLtr();
            Assert.Equal(new[] { @"\\?\Volume{0001}\", @"\\?\Volume{0003}\", @"\\?\Volume{0004}\" },
                (string[])Registry.LocalMachine.OpenSubKey(BackupKey).GetValue("BlockedTargetVolumes"));
        }

        [Fact]
        public void MissingKeyIsReported()
        {
            Registry.LocalMachine.DeleteSubKeyTree(BackupKey, false);
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            DriveLtrRemover.RemoveDriveLtr();
            Assert.Equal("Couldn't open the desired subkey." + Environment.NewLine, output.ToString());
        }
    }
}
