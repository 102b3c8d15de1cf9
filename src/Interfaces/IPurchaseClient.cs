/*
 * Purchase operations: calculation, purchase creation, and deletion by order number. The optional
 * userIdParam defaults to default(KeyValuePair), whose key is UserPhone, the enum's zero value,
 * and whose value is null.
 */
using Clients.SailPlay.ResponceContent;
using Clients.SailPlay.Params;
using RestSharp;
using System.Collections.Generic;

namespace Clients.SailPlay.Interfaces
{
    public interface IPurchaseClient
    {
        RestResponse<CalcResponceContent> Calc(Dictionary<CalcParam, object> requestParams, KeyValuePair<UserIdParam, object> userIdParam = default(KeyValuePair<UserIdParam, object>));
        RestResponse<PurchaseResponceContent> CreatePurchase(Dictionary<CreatePurchaseParam, object> requestParams, KeyValuePair<UserIdParam, object> userIdParam = default(KeyValuePair<UserIdParam, object>));
        RestResponse<DeletedPurchaseResponceContent> DeletePurchase(string orderNum);
    }
}
