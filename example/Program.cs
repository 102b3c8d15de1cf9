// Uses the library as a caller would, against the SailPlay stand-in (stubs/SailPlayStub) and its seed.json
using Clients.SailPlay;
using Clients.SailPlay.Clients;
using Clients.SailPlay.Params;
using LazyCache;
using Serilog;

// Server comes from the first command-line argument, or a local address when none is given.
// LoginClient.Login sends the department id, key and pin code as query parameters, and skips any
// that are null.
var config = new SailPlayConfig
{
    Server = args.FirstOrDefault() ?? "http://127.0.0.1:5080/",
    StoreDepartmentId = "1001",
    StoreDepartmentKey = "stub-department-key",
    PinCode = "4321",
};
var logger = new LoggerConfiguration().CreateLogger();
var cache = new CachingService();
// The same LoginClient, config, logger and cache instance is handed to every other client built
// below.
var login = new LoginClient(config, logger, cache);
var users = new UserClient(login, config, logger, cache);
var purchases = new PurchaseClient(login, config, logger, cache);
var promocodes = new PromocodeClient(login, config, logger, cache);
var sender = new SenderClient(login, config, logger, cache);

// The number is "7999" followed by a random seven-digit value from 1000000 to 9999999, for example
// 79991234567, so each run works with a fresh user.
var phone = "7999" + Random.Shared.Next(1000000, 10000000);
var userId = new KeyValuePair<UserIdParam, object>(UserIdParam.UserPhone, phone);
users.CreateUser(new() { [UserIdParam.UserPhone] = phone },
    new() { [CreateUserParam.FirstName] = "Ivan", [CreateUserParam.LastName] = "Petrov" });
var user = users.GetUserInfo(userId, 0).Data;
Console.WriteLine($"User {user.Id}: {user.FirstName} {user.LastName}, phone {user.Phone}, {user.Points.Confirmed} points");

// The whole dictionary is neither a string, date, enum nor IFormattable, so AddParameterIfNotNull
// sends it as JSON: {"1":{"sku":"COFFEE","price":300,"quantity":2}}.
var lines = new Dictionary<int, object> { [1] = new { sku = "COFFEE", price = 300, quantity = 2 } };
var cart = purchases.Calc(new() { [CalcParam.Cart] = lines }, userId).Data.Cart;
Console.WriteLine($"Cart {cart.Id}: {cart.TotalPrice} to pay, {cart.TotalPoints} points to earn");
// The cart id returned by Calc links the new purchase to the cart just calculated, and the order
// number is built from the phone.
var purchase = purchases.CreatePurchase(
    new() { [CreatePurchaseParam.OrderNum] = "ORDER-" + phone, [CreatePurchaseParam.CartId] = cart.Id }, userId).Data.Purchase;
Console.WriteLine($"Purchase {purchase.OrderNum}: {purchase.PointsDelta} points");
// No user id is passed to SearchPromocode, so only the number parameter is sent.
Console.WriteLine($"SALE promocodes: {promocodes.SearchPromocode("SALE").Data.Promocodes.Length}; SMS code: {sender.SendSmsCode(phone).Data.Code}");
