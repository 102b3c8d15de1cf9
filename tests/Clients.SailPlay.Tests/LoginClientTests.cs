/*
 * Checks that the fixture's seed credentials reach the stub, and that a login with a different pin
 * code makes a user call end in an AuthenticationException.
 */
using Clients.SailPlay.Clients;
using Clients.SailPlay.Enums;
using LazyCache;
using Serilog;
using System.Security.Authentication;
using Xunit;

namespace Clients.SailPlay.Tests;

public class LoginClientTests(StubFixture stub) : StubTest(stub)
{
    [Fact]
    public void TheSeedsCredentialsPassAndAWrongPinCodeEndsTheCallWithAnAuthenticationException()
    {
        Assert.Equal(ResponceStatus.Ok, Users.GetUserTags(SeedPhone).Data.Status);

        var config = new SailPlayConfig
        {
            Server = Stub.Config.Server,
            StoreDepartmentId = Stub.Config.StoreDepartmentId,
            StoreDepartmentKey = Stub.Config.StoreDepartmentKey,
            PinCode = "0000",
        };
        // A cache of its own keeps anything cached by the fixture's clients away from this login.
        var cache = new CachingService();
        var users = new UserClient(new LoginClient(config, Log.Logger, cache), config, Log.Logger, cache);

        Assert.IsType<AuthenticationException>(users.GetUserInfo(Phone(SeedPhone)).ErrorException);
    }
}
