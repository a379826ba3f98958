/*
 * Adds, renames and switches users on the switch-user screen. It checks that the switch survives a
 * restart and that the new user's tests are saved under their own id, numbered from 1. Add fills
 * in the name prompt and confirms it.
 */
using System.Linq;
using iOSMutliplicationTester;
using Xunit;

public class SwitchUserTests
{
    static void Add(Phone phone, string name)
    {
        phone.Do("tap btnAddUser");
        phone.Do("type " + name);
        phone.Do("alert Add");
    }

    [Fact]
    public void UsersAreAddedRenamedAndSwitchedToForGood()
    {
        string home;
        using (var phone = new Phone())
        {
            phone.Set(DBValues.QUESTION_COUNT, "2");
            phone.Do("tap buttonSwitchUser");
            Assert.Equal("User 1 (current)", phone.Value("  row 0 0"));
            Add(phone, "Anna");
            Add(phone, "Ben");
            // The edit button with 3 renames the user added last.
            phone.Do("tap btnEdit 3");
            phone.Do("type Benny");
            phone.Do("alert Rename");
            Assert.Equal(new[] { "User 1 (current)", "Anna", "Benny" }, Enumerable.Range(0, 3).Select(s => phone.Value("  row " + s + " 0")));
            // Choosing a row and tapping switch makes that user current.
            phone.Do("row 1 0");
            phone.Do("tap btnSwitch");
            Assert.Equal("Anna", phone.Value("label userName"));
            home = phone.Home;
        }
        using (var phone = new Phone(home))
        {
            Assert.Equal("Anna", phone.Value("label userName"));
            phone.Do("tap buttonStart");
            phone.TakeTest(2);
            Assert.Equal(("2", "Anna"), (phone.Value("label txtQuestions"), phone.Value("label userName")));
            using var db = phone.Database();
            // The new current user's first test is saved under userID 2 with userTestID 1.
            Assert.Equal((2, 1), db.Table<TestRecord>().Select(t => new { t.userID, t.userTestID }).ToList().Select(t => (t.userID, t.userTestID)).Single());
        }
    }

    [Fact]
    public void NamesTheCodeRejectsAreRefused()
    {
        using var phone = new Phone();
        phone.Do("tap buttonSwitchUser");
        // Each refused name shows its message and is not added: a taken name, an empty one, and
        // one holding a forbidden character.
        foreach (var (name, refusal) in new[] { ("User 1", "The name User 1 is taken."), ("", "A name is needed."), ("Bo/b", "A name can't hold any of ") })
        {
            Add(phone, name);
            Assert.Contains("  " + refusal, phone.Screen);
            phone.Do("alert OK");
        }
        phone.Do("tap btnEdit");
        // A blank rename is refused with the same message as an empty name.
        phone.Do("type  ");
        phone.Do("alert Rename");
        Assert.Contains("  A name is needed.", phone.Screen);
        // After all the refusals, the first user is still the only one.
        Assert.Single(AppData.database.getUsers());
    }
}
