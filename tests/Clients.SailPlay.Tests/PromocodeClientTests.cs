/*
 * Runs the promocode calls against the stub's seeded promocodes, whose owners the stub resolves
 * from the seed's phones when it starts.
 */
using Clients.SailPlay.Enums;
using Clients.SailPlay.Params;
using Xunit;

namespace Clients.SailPlay.Tests;

public class PromocodeClientTests(StubFixture stub) : StubTest(stub)
{
    [Fact]
    public void GetPromocodeInfoGivesGroupAndOwnerAndRefusesAnUnknownNumber()
    {
        var promocode = Assert.Single(Promocodes.GetPromocodeInfo("SALE10-A").Data.Promocodes);
        Assert.Equal(("Sale 10%", "Anna"), (promocode.Group.Name, promocode.IssuedTo.Name));
        Assert.Equal(ResponceStatus.Error, Promocodes.GetPromocodeInfo("NO-SUCH-CODE").Data.Status);
    }

    [Fact]
    public void SearchPromocodeFindsByPrefixAndOnlyTheNamedUsers()
    {
        // Without a user, the stub answers every promocode whose number starts with the prefix, in
        // seed order. With a user named, it answers only the promocodes issued to that user.
        Assert.Equal(new[] { "SALE10-A", "SALE10-B" }, Promocodes.SearchPromocode("SALE").Data.Promocodes.Select(promocode => promocode.Number));
        Assert.Equal("SALE10-B", Assert.Single(Promocodes.SearchPromocode("SALE", Phone("79990000002")).Data.Promocodes).Number);
    }

    [Fact]
    public void GetPromocodesForUserGivesTheUsersPromocodes()
    {
        var promocodes = Promocodes.GetPromocodesForUser(Phone(SeedPhone), null).Data.Promocodes;
        Assert.Equal(new[] { "SALE10-A", "GIFT-1" }, promocodes.Select(promocode => promocode.Number));
    }

    [Fact]
    public void APromocodeNamedInAPurchaseShowsItsOrderNumAndDateOfUse()
    {
        // A fresh order number each run, since the shared stub refuses an order number it has
        // already seen.
        var orderNum = "P" + NewPhone();
        // No user is named, so no points move; only the promocode is marked with this order number
        // and the date of use.
        Purchases.CreatePurchase(new()
        {
            [CreatePurchaseParam.OrderNum] = orderNum,
            [CreatePurchaseParam.Cart] = Cart(100),
            [CreatePurchaseParam.Promocodes] = new[] { "GIFT-1" },
        });

        var promocode = Promocodes.GetPromocodeInfo("GIFT-1").Data.Promocodes[0];
        Assert.Equal(orderNum, promocode.OrderNum);
        Assert.NotNull(promocode.DateOfUse);
    }
}
