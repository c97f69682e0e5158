using System;
using System.IO;
using Microsoft.FSharp.Core;
using Renvato;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// The local database, each test in a data folder of its own.
/// </summary>
[Collection("cli")]
public class DatabaseTests
{
    public DatabaseTests()
    {
        // Each test object sets its own folder before any RenvatoDbContext in that test is made.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("renvato-db").FullName);
    }

    [Fact]
    public void ASavedResultIsReadBackByIdAndItsNotesSetAndItDeleted()
    {
        var id = Guid.NewGuid();
        var result = new Result(id, new DateTime(2024, 1, 2, 3, 4, 5), "sum", false, "cli",
            FSharpOption<Notes>.Some(new Notes(FSharpOption<string>.Some("my run"), null)), "Renvato", 7,
            new TestTypes.GroupResults(100, 20, 30, 40, 10), new TestTypes.SubResult[0], SystemInfo.get());
        // Every step uses a new context, so each read comes from the database and not from
        // entities a context already tracks.
        ResultData.save(result, new RenvatoDbContext());

        Assert.Equal(result, ResultData.getById(id, new RenvatoDbContext()).Value);
        // An F# None reaches C# as null, so an unknown id gives null here.
        Assert.Null(ResultData.getById(Guid.NewGuid(), new RenvatoDbContext()));
        Assert.True(ResultData.setNotes(id, "hello", new RenvatoDbContext()).IsOk);
        Assert.Equal("hello", ResultData.getById(id, new RenvatoDbContext()).Value.customName.Value.notes.Value);
        Assert.True(ResultData.delete(id, new RenvatoDbContext()).IsOk);
        Assert.Null(ResultData.getById(id, new RenvatoDbContext()));
        // Deleting an id that is no longer there gives Error, not Ok.
        Assert.True(ResultData.delete(id, new RenvatoDbContext()).IsError);
    }

    [Fact]
    public void AnAccountIsRefusedWithoutAValidTokenAndLogoutClearsAStoredOne()
    {
        var ctx = new RenvatoDbContext();
        Assert.True(AccountData.getAccount(ctx).IsError);
        // The token check can't be passed here (its key is a hidden string): nothing is stored.
        Assert.ThrowsAny<Exception>(() => AccountData.setAccount("not.a.jwt", "refresh", ctx));
        Assert.True(AccountData.getAccount(ctx).IsError);
        // Written to the table directly, because setAccount cannot pass the token check.
        ctx.accounts.Add(new Account("a@b.example", "jwt", "refresh"));
        ctx.SaveChanges();
        Assert.Equal("a@b.example", AccountData.getAccount(new RenvatoDbContext()).ResultValue.email);
        var loggedOut = AccountData.logout(new RenvatoDbContext());
        Assert.Equal("a@b.example", loggedOut.ResultValue.email);
        Assert.True(AccountData.getAccount(new RenvatoDbContext()).IsError);
    }

    [Fact]
    public void TwoFreshContextsGiveTheSameStoreId()
    {
        var first = StoreData.getOrSetIID(new RenvatoDbContext());
        Assert.False(string.IsNullOrEmpty(first));
        // The first call stores the id, and a second, fresh context reads that same id back.
        Assert.Equal(first, StoreData.getOrSetIID(new RenvatoDbContext()));
    }
}
