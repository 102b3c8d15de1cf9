/*
 * Each sent code is random, so the test reads the expected codes from the stub's store; an empty
 * phone counts as missing in the stub and is refused.
 */
using Clients.SailPlay.Enums;
using Xunit;

namespace Clients.SailPlay.Tests;

public class SenderClientTests(StubFixture stub) : StubTest(stub)
{
    [Fact]
    public void SendSmsCodeAnswersTheCodeKeptForEachPhoneAndRefusesAnEmptyPhone()
    {
        var (first, second) = (NewPhone(), NewPhone());
        var codes = (Sender.SendSmsCode(first).Data.Code, Sender.SendSmsCode(second).Data.Code);

        Assert.Equal((Stub.Store.SmsCodes[first], Stub.Store.SmsCodes[second]), codes);
        Assert.Equal(ResponceStatus.Error, Sender.SendSmsCode("").Data.Status);
    }
}
