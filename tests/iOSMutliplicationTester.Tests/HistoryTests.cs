/*
 * Takes three four-question tests scoring 3, 4 and 1 right. It then checks the history list in its
 * oldest, newest and best orders, with each test in its own section. Last, it opens a test's error
 * list both by row and by the accessory button.
 */
using System.Linq;
using iOSMutliplicationTester;
using Xunit;

public class HistoryTests
{
    [Fact]
    public void HistoryListsTheTestsInThreeOrdersAndOpensATestsErrors()
    {
        using var phone = new Phone();
        phone.Set(DBValues.QUESTION_COUNT, "4");
        foreach (var wrong in new[] { new[] { 0 }, new int[0], new[] { 0, 1, 2 } })
        {
            phone.Do("tap buttonStart");
            phone.TakeTest(4, wrong);
            phone.Do("tap bHome");
        }
        string Row(int section) => phone.Value("  row " + section + " 0");

        phone.Do("tap buttonHistory");
        Assert.Contains("button btnOld (selected)", phone.Screen);
        // Active tables are listed in string order, so x10 to x12 follow x1.
        Assert.Matches(@"^x1 \| x10 \| x11 \| x12 \| x2 \| x3 \| x4 \| x5 \| x6 \| x7 \| x8 \| x9 \| \d{4}-\d\d-\d\d \d\d:\d\d \| 0:\d\d \| 3/4 \| C \| 1 \| 75%$", Row(0));
        Assert.EndsWith("4/4 | A | 2 | 100%", Row(1));
        Assert.EndsWith("1/4 | F | 3 | 25%", Row(2));
        phone.Do("tap btnNew");
        // The second-to-last field is the test number. By best score, the 100% test 2 leads, then
        // test 1 at 75%, then test 3 at 25%.
        Assert.Equal(new[] { "3", "2", "1" }, new[] { Row(0), Row(1), Row(2) }.Select(r => r.Split(" | ")[^2]));
        phone.Do("tap btnBest");
        Assert.Equal(new[] { "2", "1", "3" }, new[] { Row(0), Row(1), Row(2) }.Select(r => r.Split(" | ")[^2]));

        phone.Do("row 2 0");
        Assert.Contains("--- ErrorListController ---", phone.Screen);
        Assert.StartsWith("Test 3, ", phone.Value("label txtErrorListTitle"));
        Assert.NotNull(phone.Value("  row 0 2"));
        phone.Do("tap btnBack");
        // In best order section 1 is test 1, whose single error leaves no second row.
        phone.Do("accessory 1 0");
        Assert.StartsWith("Test 1, ", phone.Value("label txtErrorListTitle"));
        Assert.Null(phone.Value("  row 0 1"));
    }
}
