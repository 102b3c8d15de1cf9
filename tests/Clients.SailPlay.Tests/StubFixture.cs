/*
 * Starts one stub for the whole "stub" collection and connects the clients to it. Each test gets
 * fresh clients that share one login and one cache.
 */
using Clients.SailPlay.Clients;
using Clients.SailPlay.Params;
using LazyCache;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using System.Text.Json.Nodes;
using Xunit;

namespace Clients.SailPlay.Tests;

/// <summary>
/// xUnit gives every test class in the "stub" collection the same StubFixture, so the stub's state
/// persists from one test to the next.
/// </summary>
[CollectionDefinition("stub")]
public class StubCollection : ICollectionFixture<StubFixture>
{
}

// The stand-in on 127.0.0.1, its address and the seed's credentials
public class StubFixture : IDisposable
{
    private readonly WebApplication App;
    public SailPlayConfig Config { get; }
    /// <summary>
    /// This is the same singleton that the endpoints lock and change, for tests that check the
    /// stub's state directly.
    /// </summary>
    public SailPlayStore Store => App.Services.GetRequiredService<SailPlayStore>();

    public StubFixture()
    {
        (App, var address) = SailPlayStub.Start("http://127.0.0.1:0");
        // The credentials come from the same seed.json that the stub loads, so login succeeds.
        var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        Config = new SailPlayConfig
        {
            Server = address,
            StoreDepartmentId = (string)seed["store_department_id"],
            StoreDepartmentKey = (string)seed["store_department_key"],
            PinCode = (string)seed["pin_code"],
        };
    }

    public void Dispose() => App.StopAsync().Wait();
}

// The clients joined as a caller joins them, a cache for each test
[Collection("stub")]
public abstract class StubTest
{
    protected const string SeedPhone = "79990000001";
    protected readonly StubFixture Stub;
    protected readonly UserClient Users;
    protected readonly PurchaseClient Purchases;
    protected readonly PromocodeClient Promocodes;
    protected readonly SenderClient Sender;

    protected StubTest(StubFixture stub)
    {
        Stub = stub;
        var cache = new CachingService();
        var login = new LoginClient(stub.Config, Log.Logger, cache);
        Users = new UserClient(login, stub.Config, Log.Logger, cache);
        Purchases = new PurchaseClient(login, stub.Config, Log.Logger, cache);
        Promocodes = new PromocodeClient(login, stub.Config, Log.Logger, cache);
        Sender = new SenderClient(login, stub.Config, Log.Logger, cache);
    }

    /// <summary>
    /// The seven-digit suffix is at least 1000000, so a new phone never equals SeedPhone or
    /// 79990000002.
    /// </summary>
    protected static string NewPhone() => "7999" + Random.Shared.Next(1000000, 10000000);

    protected static KeyValuePair<UserIdParam, object> Phone(string phone) => new(UserIdParam.UserPhone, phone);

    protected static Dictionary<int, object> Cart(params decimal[] prices) =>
        prices.Select((price, i) => (price, i)).ToDictionary(line => line.i + 1, line => (object)new { sku = "A" + line.i, line.price, quantity = 1 });

    protected string CreateUser()
    {
        var phone = NewPhone();
        Users.CreateUser(new() { [UserIdParam.UserPhone] = phone });
        return phone;
    }
}
