using System;
using System.IO;
using System.Linq;
using Renvato;
using RenvatoApiStandIn;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// account, --uninstall and the Api client, against the API stand-in on loopback. The account
/// command works on one context for the whole process (AccountCommand.ctx), so each test empties
/// that one first.
/// </summary>
[Collection("cli")]
public class AccountTests : IDisposable
{
    private readonly ApiStandIn api = ApiStandIn.Start();

    public AccountTests()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("renvato-account").FullName);
        Environment.SetEnvironmentVariable("RENVATO_API_URL", api.BaseAddress);
        var ctx = AccountCommand.ctx;
        ctx.accounts.RemoveRange(ctx.accounts.ToList());
        ctx.SaveChanges();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("RENVATO_API_URL", null);
        api.Stop();
    }

    private static void Store(string email)
    {
        AccountCommand.ctx.accounts.Add(new Account(email, "not-a-token", "refresh"));
        AccountCommand.ctx.SaveChanges();
    }

    [Fact]
    public void AccountWithNothingStoredSaysSo()
    {
        var (code, output) = Cli.Run("account");
        Assert.Equal(0, code);
        Assert.Equal("account not logged in", output.Trim());
    }

    [Fact]
    public void SigninAsksTheApiForAResetThenAnswersWithTheCodesMessage()
    {
        // The pool's client key is a hidden string, so the sign-in client can't be built and the
        // command answers with its own catch-all message; the reset request has gone out first.
        var (_, output) = Cli.Run("account", "--signin", "a@b.example");
        Assert.Equal("Unexpected error, please contact customer service", output.Trim());
        Assert.Contains("a@b.example", Assert.Single(api.ResetRequests));
        Assert.Empty(AccountCommand.ctx.accounts.ToList());
    }

    [Fact]
    public void SigninIsRefusedWhileAnAccountIsStored()
    {
        Store("x@y.example");
        var (_, output) = Cli.Run("account", "--signin", "a@b.example");
        Assert.Equal("Account already logged in: x@y.example", output.Trim());
        Assert.Empty(api.ResetRequests);
    }

    [Fact]
    public void SignoutClearsTheStoredAccount()
    {
        Store("x@y.example");
        Assert.Equal("Logged out: x@y.example", Cli.Run("account", "--signout").output.Trim());
        Assert.Equal("account not logged in", Cli.Run("account").output.Trim());
        Assert.Equal("account not logged in", Cli.Run("account", "--signout").output.Trim());
    }

    [Fact]
    public void UninstallDeliversItsEventToTheApi()
    {
        var (_, output) = Cli.Run("--uninstall");
        Assert.Equal("ok", output.Trim());
        var events = Assert.Single(api.Events);
        Assert.Contains("\"code\":\"uninstall\"", events);
        Assert.Contains("\"payload\":\"" + Program.versionString + "\"", events);
    }

    [Fact]
    public void UninstallWithoutTheApiSettingAnswersError()
    {
        Environment.SetEnvironmentVariable("RENVATO_API_URL", null);
        Assert.Equal("error", Cli.Run("--uninstall").output.Trim());
    }

    [Fact]
    public void TheTokenCheckCannotBeMetWithoutTheHiddenKey()
    {
        Assert.ThrowsAny<TypeInitializationException>(() => CognitoHelper.validateToken("a.b.c"));
    }
}
