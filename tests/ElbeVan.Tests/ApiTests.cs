using System;
using System.IO;
using System.Net;
using Xunit;

namespace ElbeVan.Tests;

// Runs Api against stubs/Portal.cs, reached as the proxy of every request.
public class ApiTests : IDisposable
{
    private readonly Portal _portal = new Portal(Path.Combine(AppContext.BaseDirectory, "stubs", "accounts.txt"));

    public ApiTests()
    {
        WebRequest.DefaultWebProxy = new WebProxy(_portal.Address);
    }

    public void Dispose()
    {
        _portal.Dispose();
    }

    [Fact]
    public void AllowanceOfALimitedAndAnUnlimitedAccount()
    {
        var api = new Api { Username = "student1", Password = "pass1234" };
        Assert.Equal("500", api.AllowedTraffic());
        Assert.Equal("7200", api.AllowedTime);

        api = new Api { Username = "guest", Password = "guest" };
        Assert.Equal("U", api.AllowedTraffic());
        Assert.Equal("U", api.AllowedTime);

        // The portal refuses, so the allowance is unknown, and no earlier account's time is left.
        api.Password = "wrong";
        Assert.Null(api.AllowedTraffic());
        Assert.Null(api.AllowedTime);
    }

    [Fact]
    public void WhyALoginWasRefused()
    {
        Assert.Equal(Strings.UsernameOrPasswordError, new Api { Username = "student1", Password = "wrong" }.LastError());
        Assert.Equal(string.Format(Strings.AuthenticationSpecialError, "حجم مجاز شما تمام شده است"),
            new Api { Username = "student2", Password = "secret" }.LastError());
    }

    [Fact]
    public void AnEmptyUserNameAsksNothing()
    {
        _portal.Dispose();
        Assert.Equal("0", new Api { Username = "", Password = "pass1234" }.UserExist());
    }

    [Fact]
    public void APortalOutOfReachIsAnUnknownError()
    {
        _portal.Dispose();
        Assert.Equal(Strings.AuthenticationUnknownError, new Api { Username = "student1", Password = "pass1234" }.LastError());
    }
}
