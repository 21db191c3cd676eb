using System;
using System.IO;
using System.Threading;
using Xunit;

namespace ElbeVan.Tests;

// Runs Connection against stubs/rasdial, put first on PATH, with a state file of its own.
public class ConnectionTests : IDisposable
{
    private readonly string _state = Path.GetTempFileName();

    public ConnectionTests()
    {
        File.Delete(_state);
        Environment.SetEnvironmentVariable("RASDIAL_STATE", _state);
        var stubs = Path.Combine(AppContext.BaseDirectory, "stubs");
        var path = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
        if (!path.StartsWith(stubs))
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
    }

    public void Dispose()
    {
        File.Delete(_state);
    }

    [Fact]
    public void ConnectAndDisconnectAsTheWindowDoes()
    {
        var conn = new Connection { Username = "student1", Password = "wrong" };
        Assert.False(conn.Connect());
        Assert.Equal("691", conn.connectResult());
        Assert.False(conn.isConnected());

        conn.Password = "pass1234";
        Assert.True(conn.Connect());
        Assert.Equal(Strings.SuccessfullyConnectMsg, conn.connectResult());
        Assert.True(conn.isConnected());
        var first = conn.usedTime();
        Thread.Sleep(50);
        Assert.True(conn.usedTime() > first);

        Assert.False(conn.Connect());
        Assert.Equal(Strings.YouAreConnectedError, conn.connectResult());

        Assert.True(conn.disconnect());
        Assert.Equal(Strings.SuccessfullyDisconnectMsg, conn.disconnectResult());
        Assert.False(conn.isConnected());

        Assert.False(conn.disconnect());
        Assert.Equal(Strings.DisconnectNotConnectedError, conn.disconnectResult());
    }

    [Fact]
    public void AnEmptyUserNameDialsNothing()
    {
        var conn = new Connection { Username = "", Password = "pass1234" };
        Assert.False(conn.Connect());
        Assert.Equal(Strings.connectingNoUserError, conn.connectResult());
        Assert.False(conn.isConnected());
    }
}
