/*
 * Checks cart pricing, purchase creation and purchase deletion against the stub, where each cart
 * line earns the floor of its price times the seed's points rate.
 */
using Clients.SailPlay.Enums;
using Clients.SailPlay.Params;
using Xunit;

namespace Clients.SailPlay.Tests;

public class PurchaseClientTests(StubFixture stub) : StubTest(stub)
{
    [Fact]
    public void CalcGivesTotalsAndAPositionPerLine()
    {
        var cart = Purchases.Calc(new() { [CalcParam.Cart] = Cart(300, 150) }, Phone(SeedPhone)).Data.Cart;
        // The total is the sum of the floored per-line points, 15 + 7 = 22, over a price of 300 +
        // 150 = 450.
        Assert.Equal((450m, 22), (cart.TotalPrice, cart.TotalPoints));
        Assert.Equal(new[] { (1, 15), (2, 7) }, cart.Positions.Select(position => (position.Num, position.Points)));
    }

    [Fact]
    public void CreatePurchaseByCartOrCartIdAddsPointsAndHistoryAndRefusesAUsedOrderNum()
    {
        var phone = CreateUser();
        Purchases.CreatePurchase(new() { [CreatePurchaseParam.OrderNum] = "A" + phone, [CreatePurchaseParam.Cart] = Cart(300, 150) }, Phone(phone));
        // A cart priced without a user, kept by the stub under its id and bought by that id below;
        // its price of 200 earns 10 points.
        var cartId = Purchases.Calc(new() { [CalcParam.Cart] = Cart(200) }).Data.Cart.Id;
        var purchase = Purchases.CreatePurchase(new() { [CreatePurchaseParam.OrderNum] = "B" + phone, [CreatePurchaseParam.CartId] = cartId }, Phone(phone));

        var user = Users.GetUserInfo(Phone(phone)).Data;
        // The new user starts at 0 points, so its confirmed points are 22 from order A plus 10
        // from order B, which is 32.
        Assert.Equal((10, 32), (purchase.Data.Purchase.PointsDelta, user.Points.Confirmed));
        Assert.Equal(new[] { "A" + phone, "B" + phone }, user.History.Select(item => item.OrderNum));
        var again = Purchases.CreatePurchase(new() { [CreatePurchaseParam.OrderNum] = "A" + phone, [CreatePurchaseParam.Cart] = Cart(100) });
        Assert.Equal(ResponceStatus.Error, again.Data.Status);
    }

    [Fact]
    public void DeletePurchaseTakesThePointsBackAndRefusesAnUnknownOrder()
    {
        var phone = CreateUser();
        Purchases.CreatePurchase(new() { [CreatePurchaseParam.OrderNum] = "D" + phone, [CreatePurchaseParam.Cart] = Cart(300) }, Phone(phone));
        Assert.Equal(15, Users.GetUserInfo(Phone(phone), 0).Data.Points.Confirmed);

        // Deleting the order takes the 15 points back, and the second delete fails because the
        // order is gone.
        Assert.Equal(ResponceStatus.Ok, Purchases.DeletePurchase("D" + phone).Data.Status);
        Assert.Equal(0, Users.GetUserInfo(Phone(phone), 0).Data.Points.Confirmed);
        Assert.Equal(ResponceStatus.Error, Purchases.DeletePurchase("D" + phone).Data.Status);
    }
}
