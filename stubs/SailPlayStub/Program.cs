// A stand-in for the SailPlay API v2 service, for the tests and the example: it answers the paths of
// ../shared/sailplay-api.md from its own memory, seeded from seed.json. SailPlay's rule engine is not rebuilt.
using System.Text.Json.Nodes;

public static class SailPlayStub
{
    public static void Main(string[] args) =>
        Start(args.SkipWhile(arg => arg != "--urls").Skip(1).FirstOrDefault() ?? "http://127.0.0.1:5080").App.WaitForShutdown();

    public static (WebApplication App, string Address) Start(string url)
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls(url);
        builder.Services.AddSingleton(new SailPlayStore(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))));
        var app = builder.Build();
        app.MapGet("/api/v2/{**path}", (string path, HttpRequest request, SailPlayStore store) =>
        {
            lock (store)
            {
                return Results.Json(store.Answer(path.TrimEnd('/'), name => request.Query[name] is [{ Length: > 0 } value] ? value : null));
            }
        });
        app.Start();
        return (app, app.Urls.First());
    }
}

public class SailPlayStore
{
    private static readonly string[] Hidden = { "confirmed", "tags", "attributes", "actions_balance", "vars" };
    private readonly JsonObject seed;
    private readonly HashSet<string> tokens = new();
    private readonly Dictionary<int, JsonObject> carts = new();
    private readonly Dictionary<string, (JsonObject User, int Delta)> purchases = new();
    private int lastId;

    public List<JsonObject> Users { get; } = new();
    public Dictionary<string, string> SmsCodes { get; } = new();

    public SailPlayStore(string seedJson)
    {
        seed = JsonNode.Parse(seedJson).AsObject();
        foreach (var user in seed["users"].AsArray())
        {
            NewUser(user.AsObject());
        }
        foreach (var promo in Promos)
        {
            var owner = Find((string)promo["phone"], null);
            promo.Remove("phone");
            promo["issued_to"] = new JsonObject { ["id"] = (int)owner["id"], ["name"] = (string)owner["first_name"] };
            promo["date_of_use"] = promo["order_num"] = null;
        }
    }

    private IEnumerable<JsonObject> Promos => seed["promocodes"].AsArray().Select(promo => promo.AsObject());

    public JsonObject Answer(string path, Func<string, string> query)
    {
        var named = query("user_phone") ?? query("origin_user_id");
        var user = Find(query("user_phone"), query("origin_user_id"));
        var found = Promos.Where(promo => path == "promocodes/info" ? (string)promo["number"] == query("number")
            : ((string)promo["number"]).StartsWith(query("number") ?? "") && (named == null || (int)promo["issued_to"]["id"] == (int?)user?["id"]));
        JsonObject Promocodes() => Ok(("promocodes", new JsonArray(found.Select(promo => promo.DeepClone()).ToArray())));
        return path switch
        {
            "login" when new[] { "store_department_id", "store_department_key", "pin_code" }.Any(name => query(name) != (string)seed[name])
                => Error(-2, "Login refused"),
            "login" => Ok(("token", NewToken())),
            _ when !tokens.Contains(query("token") ?? "") || query("store_department_id") != (string)seed["store_department_id"]
                => Error(-7, "Bad token"),
            "users/add" when user != null || named == null => Error(-1, "User exists or is not named"),
            "users/add" => UserAnswer(Update(NewUser(new() { ["phone"] = query("user_phone"), ["origin_user_id"] = query("origin_user_id") }), query), true),
            "users/merge" => Merge(Find(query("from_phone"), query("from_oid")), Find(query("to_phone"), query("to_oid"))),
            "users/sms-code" when named == null => Error(-1, "Empty phone"),
            "users/sms-code" => Ok(("code", SmsCodes[named] = Random.Shared.Next(10000).ToString("D4"))),
            "marketing-actions/list" => Ok(("marketing_actions", seed["marketing_actions"])),
            "marketing-actions/calc" => Ok(("cart", Calc(query("cart"), user))),
            "purchases/new" => NewPurchase(query, user),
            "purchases/delete" => DeletePurchase(query("order_num") ?? ""),
            "promocodes/info" => found.Any() ? Promocodes() : Error(-1, "Promocode not found"),
            "promocodes/search" when named == null => Promocodes(),
            _ when user == null => Error(-4000, "User not found"),
            "promocodes/search" or "promocodes/list-for-user" => Promocodes(),
            "users/info" => UserAnswer(user, query("history") != "0"),
            "users/update" => UserAnswer(Update(user, query), true),
            "users/tags/list" => Ok(("tags", user["tags"])),
            "marketing-actions/balance" => Ok(("actions", user["actions_balance"])),
            "users/attributes/get-values-by-user" => Ok(("attributes", user["attributes"])),
            "users/custom-vars/add" => AddVars(user, query("vars")),
            _ => Error(-1, "Unknown path"),
        };
    }

    private static JsonObject Ok(params (string Key, JsonNode Value)[] fields) =>
        Copy(new JsonObject { ["status"] = "ok" }, fields.Select(field => KeyValuePair.Create(field.Key, field.Value)));

    private static JsonObject Copy(JsonObject target, IEnumerable<KeyValuePair<string, JsonNode>> fields)
    {
        foreach (var (key, value) in fields)
        {
            target[key] = value?.DeepClone();
        }
        return target;
    }

    private string NewToken()
    {
        var token = Guid.NewGuid().ToString("N");
        tokens.Add(token);
        return token;
    }

    private static JsonObject Error(int code, string message) =>
        new() { ["status"] = "error", ["status_code"] = code, ["message"] = message };

    private static JsonObject AddVars(JsonObject user, string vars)
    {
        Copy(user["vars"].AsObject(), JsonNode.Parse(vars ?? "{}").AsObject());
        return Ok();
    }

    private JsonObject Find(string phone, string originUserId) => Users.FirstOrDefault(user =>
        phone != null && (string)user["phone"] == phone || originUserId != null && (string)user["origin_user_id"] == originUserId);

    private JsonObject NewUser(JsonObject fields)
    {
        var user = Copy(new JsonObject
        {
            ["id"] = ++lastId, ["sex"] = 0, ["history"] = new JsonArray(), ["tags"] = new JsonArray(),
            ["attributes"] = new JsonArray(), ["actions_balance"] = new JsonArray(), ["vars"] = new JsonObject(),
        }, fields);
        var confirmed = (int?)user["confirmed"] ?? 0;
        user["points"] = new JsonObject { ["confirmed"] = confirmed, ["unconfirmed"] = 0, ["spent"] = 0, ["total"] = confirmed };
        Users.Add(user);
        return user;
    }

    private static JsonObject Update(JsonObject user, Func<string, string> query)
    {
        foreach (var name in new[] { "first_name", "last_name", "middle_name", "birth_date" })
        {
            user[name] = query(name) ?? user[name]?.DeepClone();
        }
        user["sex"] = int.Parse(query("sex") ?? user["sex"].ToString());
        user["phone"] = query("new_phone") ?? user["phone"]?.DeepClone() ?? query("add_phone");
        return user;
    }

    private static JsonObject UserAnswer(JsonObject user, bool withHistory) =>
        Copy(Ok(), user.Where(field => !Hidden.Contains(field.Key) && (withHistory || field.Key != "history")));

    private static void AddPoints(JsonObject user, int delta)
    {
        if (user?["points"] is JsonObject points)
        {
            points["confirmed"] = (int)points["confirmed"] + delta;
            points["total"] = (int)points["total"] + delta;
        }
    }

    private JsonObject Merge(JsonObject from, JsonObject to)
    {
        if (from == null || to == null || from == to)
        {
            return Error(-4000, "User not found");
        }
        AddPoints(to, (int)from["points"]["confirmed"]);
        foreach (var list in new[] { "history", "tags" })
        {
            from[list].AsArray().ToList().ForEach(item => to[list].AsArray().Add(item.DeepClone()));
        }
        Users.Remove(from);
        return UserAnswer(to, true);
    }

    private JsonObject Calc(string cartJson, JsonObject user)
    {
        var positions = new JsonArray();
        foreach (var (num, line) in JsonNode.Parse(cartJson ?? "{}").AsObject())
        {
            var price = (decimal)line["price"];
            positions.Add(new JsonObject
            {
                ["num"] = int.Parse(num), ["sku"] = line["sku"]?.DeepClone(), ["price"] = price, ["new_price"] = price,
                ["quantity"] = line["quantity"]?.DeepClone(), ["points"] = (int)Math.Floor(price * (decimal)seed["points_rate"]),
            });
        }
        var totalPrice = positions.Sum(position => (decimal)position["price"]);
        return carts[++lastId] = new JsonObject
        {
            ["id"] = lastId, ["total_price"] = totalPrice, ["total_points"] = positions.Sum(position => (int)position["points"]),
            ["total_discount_points_max"] = Math.Min((int?)user?["points"]["confirmed"] ?? 0, totalPrice), ["positions"] = positions,
        };
    }

    private JsonObject NewPurchase(Func<string, string> query, JsonObject user)
    {
        var orderNum = query("order_num") ?? $"{++lastId}";
        var cart = query("cart_id") is { } cartId ? carts.GetValueOrDefault(int.Parse(cartId)) : Calc(query("cart"), user);
        var writeoff = int.Parse(query("discount_points_writeoff") ?? "0");
        if (cart == null || purchases.ContainsKey(orderNum) || writeoff > ((int?)user?["points"]["confirmed"] ?? 0))
        {
            return Error(-1, "Unknown cart, used order_num or too many points");
        }
        var delta = (int)cart["total_points"] - writeoff;
        var date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        purchases[orderNum] = (user, delta);
        AddPoints(user, delta);
        user?["history"].AsArray().Add(new JsonObject
        {
            ["action"] = "purchase", ["action_date"] = date, ["order_num"] = orderNum,
            ["price"] = cart["total_price"].DeepClone(), ["points_delta"] = delta,
        });
        var numbers = JsonNode.Parse(query("promocodes") ?? "[]").AsArray().Select(number => (string)number).ToList();
        UsePromocodes(promo => numbers.Contains((string)promo["number"]), date, orderNum);
        return Ok(("purchase", new JsonObject
        {
            ["id"] = ++lastId, ["order_num"] = orderNum, ["price"] = cart["total_price"].DeepClone(), ["points_delta"] = delta,
            ["is_completed"] = query("force_complete") == "true", ["purchase_date"] = date,
        }));
    }

    private JsonObject DeletePurchase(string orderNum)
    {
        if (!purchases.Remove(orderNum, out var purchase))
        {
            return Error(-1, "Unknown order number");
        }
        AddPoints(purchase.User, -purchase.Delta);
        purchase.User?["history"].AsArray().RemoveAll(item => (string)item["order_num"] == orderNum);
        UsePromocodes(promo => (string)promo["order_num"] == orderNum, null, null);
        return Ok();
    }

    private void UsePromocodes(Func<JsonObject, bool> which, string date, string orderNum)
    {
        foreach (var promo in Promos.Where(which))
        {
            promo["date_of_use"] = date;
            promo["order_num"] = orderNum;
        }
    }
}
