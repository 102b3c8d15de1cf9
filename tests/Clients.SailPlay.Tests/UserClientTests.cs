/*
 * Runs the user calls against the stub, mostly on fresh users made by phone, so that the seeded
 * user keeps its tags, balance and attributes for the read-only checks.
 */
using Clients.SailPlay.Enums;
using Clients.SailPlay.Params;
using Xunit;

namespace Clients.SailPlay.Tests;

public class UserClientTests(StubFixture stub) : StubTest(stub)
{
    [Fact]
    public void CreateUserShowsEachFieldInItsInfoAndRefusesTheSameUserTwice()
    {
        var phone = NewPhone();
        var userIdParams = new Dictionary<UserIdParam, object> { [UserIdParam.UserPhone] = phone };
        var requestParams = new Dictionary<CreateUserParam, object>
        {
            [CreateUserParam.FirstName] = "Ivan", [CreateUserParam.LastName] = "Petrov", [CreateUserParam.MiddleName] = "Sergeevich",
            [CreateUserParam.Sex] = Gender.Male, [CreateUserParam.BirthDate] = new DateTime(1990, 5, 17),
        };
        Users.CreateUser(userIdParams, requestParams);

        var user = Users.GetUserInfo(Phone(phone)).Data;
        // The stub keeps the strings the client sends, so these values show how Gender.Male and
        // the DateTime are sent.
        Assert.Equal(("Ivan", "Petrov", "Sergeevich", 1, "1990-05-17"), (user.FirstName, user.LastName, user.MiddleName, user.Sex, user.BirthDate));
        // The stub refuses users/add for a phone it already knows.
        Assert.Equal(ResponceStatus.Error, Users.CreateUser(userIdParams, requestParams).Data.Status);
    }

    [Fact]
    public void GetUserInfoKeepsNoErrorAndGivesHistoryOnlyWhenAsked()
    {
        var phone = NewPhone();
        // The call gives an error first. After the user exists, the same call must succeed, so the
        // error answer is not served again.
        Assert.Equal(ResponceStatus.Error, Users.GetUserInfo(Phone(phone)).Data.Status);
        Users.CreateUser(new() { [UserIdParam.UserPhone] = phone });

        Assert.NotNull(Users.GetUserInfo(Phone(phone)).Data.History);
        // Passing 0 asks for no history, and the stub then leaves the field out.
        Assert.Null(Users.GetUserInfo(Phone(phone), 0).Data.History);
    }

    [Fact]
    public void UpdateUserChangesNamesAndPhone()
    {
        var phone = CreateUser();
        var newPhone = NewPhone();
        // The stub finds the user by the old phone and then replaces that phone with NewPhone.
        Users.UpdateUser(Phone(phone), new() { [UpdateUserParam.FirstName] = "Olga", [UpdateUserParam.NewPhone] = newPhone });

        Assert.Equal("Olga", Users.GetUserInfo(Phone(newPhone)).Data.FirstName);
    }

    [Fact]
    public void MergeUsersMovesPointsAndHistoryAndRemovesTheFromUser()
    {
        var (from, to) = (CreateUser(), CreateUser());
        // A price of 400 earns the from user 20 points, which the merge adds to the to user's 0.
        Purchases.CreatePurchase(new() { [CreatePurchaseParam.OrderNum] = "M" + from, [CreatePurchaseParam.Cart] = Cart(400) }, Phone(from));

        var user = Users.MergeUsers(new(FromUserParam.FromPhone, from), new(ToUserParam.ToPhone, to)).Data;
        Assert.Equal((to, 20, "M" + from), (user.Phone, user.Points.Confirmed, Assert.Single(user.History).OrderNum));
        // The stub removes the from user, so looking it up fails.
        Assert.Equal(ResponceStatus.Error, Users.GetUserInfo(Phone(from)).Data.Status);
    }

    [Fact]
    public void GetUserTagsGivesTheSeededTagsByEitherOverload()
    {
        // These are the seeded values of SeedPhone; both overloads of GetUserTags must name the
        // same user.
        var tags = new[] { "vip", "coffee lover" };
        Assert.Equal(tags, Users.GetUserTags(SeedPhone).Data.Tags.Select(tag => tag.Name));
        Assert.Equal(tags, Users.GetUserTags(Phone(SeedPhone)).Data.Tags.Select(tag => tag.Name));
    }

    [Fact]
    public void GetUserActionsBalanceGivesTheSeededBalance()
    {
        var action = Assert.Single(Users.GetUserActionsBalance(Phone(SeedPhone)).Data.Actions);
        Assert.Equal(("Tenth coffee free", 3m), (action.Name, action.Balance));
    }

    [Fact]
    public void GetUserAttributesGivesTheSeededValues()
    {
        var attribute = Assert.Single(Users.GetUserAttributes(SeedPhone).Data.Attributes);
        Assert.Equal(("city", "Moscow"), (attribute.Name, attribute.Value));
    }

    [Fact]
    public void GetMarketingActionsGivesTheStoresActions()
    {
        // The stub answers the seed's list whatever user is named.
        var actions = Users.GetMarketingActions(SeedPhone).Data.MarketingActions;
        Assert.Equal(new[] { "Double points on Fridays", "Tenth coffee free" }, actions.Select(action => action.Name));
    }

    [Fact]
    public void AddCustomVarKeepsTheVarOnTheUserAndRefusesAnUnknownUser()
    {
        var phone = CreateUser();
        // This is checked on the raw content, since the answer carries only its status.
        Assert.Contains("\"ok\"", Users.AddCustomVar(phone, "shoe_size", "42").Content);
        // The value is read from the store itself, because the user info answer hides vars.
        Assert.Equal("42", (string)Stub.Store.Users.Single(user => (string)user["phone"] == phone)["vars"]["shoe_size"]);
        // A new random phone names no user, so the stub refuses it.
        Assert.Contains("\"error\"", Users.AddCustomVar(NewPhone(), "shoe_size", "42").Content);
    }
}
