/*
 * Runs one device through a test and backs its data up under the restore code its data screen
 * shows. A second, fresh device then tries codes that have no backup before it uses the first
 * code. The first phone is disposed before the second starts, so only the stored backup can carry
 * the data across.
 */
using iOSMutliplicationTester;
using Xunit;

// Needs the blob store: Azurite's blob service on this machine (.ci/run starts it).
public class BackupTests
{
    [Fact]
    public void ABackupIsRestoredOnAnotherDeviceByItsCodeAndAnUnknownCodeIsRefused()
    {
        string code;
        using (var first = new Phone())
        {
            first.Set(DBValues.QUESTION_COUNT, "2");
            AppData.database.renameUser(1, "Anna");
            AppData.resetModel();
            first.Do("tap buttonStart");
            first.TakeTest(2, 1);
            first.Do("tap bHome");
            first.Do("tap buttonData");
            // The label holds the code followed by more text, so only the first space-separated
            // word is kept.
            code = first.Value("label txtRestoreCode").Split(' ')[0];
            first.Do("tap btnBackup");
            Assert.Equal("Backup done", first.Value("label txtStatus"));
        }

        using var second = new Phone();
        second.Do("tap buttonData");
        string own = second.Value("label txtRestoreCode").Split(' ')[0];
        second.Do("tap btnRestore");
        second.Do("alert Restore");
        Assert.Contains("  No backup is stored under .", second.Screen);
        second.Do("alert OK");
        // A refused restore leaves the status label empty.
        Assert.Null(second.Value("label txtStatus"));
        second.Do("tap btnRestore");
        second.Do("type 0000000000000000");
        second.Do("alert Restore");
        Assert.Contains("  No backup is stored under 0000000000000000.", second.Screen);
        second.Do("alert OK");
        second.Do("tap btnRestore");
        // Typed in lower case, the code is still accepted, so the lookup ignores letter case.
        second.Do("type " + code.ToLowerInvariant());
        second.Do("alert Restore");
        Assert.Equal("Replace Your Data?", second.Value("alert"));
        second.Do("alert Replace");

        Assert.Equal("Data restored for Anna", second.Value("label txtStatus"));
        // Restoring replaces the data, but the second device keeps its own restore code.
        Assert.StartsWith(own + " ", second.Value("label txtRestoreCode"));
        second.Do("tap btnBack");
        Assert.Equal("Anna", second.Value("label userName"));
        second.Do("tap buttonHistory");
        // The history row carries over: 1 of 2 right, grade F, test number 1, 50%.
        Assert.EndsWith("1/2 | F | 1 | 50%", second.Value("  row 0 0"));
    }
}
