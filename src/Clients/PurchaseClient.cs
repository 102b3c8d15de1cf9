/*
 * Calculates a cart, records a purchase and deletes a purchase by order number, all with GET
 * requests. Calc and CreatePurchase take a dictionary keyed by an enum, and each key's EnumMember
 * value becomes the query name. Both also accept an optional user id pair. The typical order is
 * Calc first, then CreatePurchase with the returned cart id as CartId. Exceptions are logged and
 * returned as responses with ErrorException and ErrorMessage set.
 */
using Clients.General.Extensions;
using Clients.SailPlay.Base;
using Clients.SailPlay.Extensions;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using LazyCache;
using RestSharp;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Clients.SailPlay.Clients
{
    public class PurchaseClient : BaseClient, IPurchaseClient
    {
        private const string UriPathForCalc = "api/v2/marketing-actions/calc";
        private const string UriPathForCreate = "api/v2/purchases/new";
        private const string UriPathForDelete = "api/v2/purchases/delete";
        public PurchaseClient(ILoginClient loginClient, ISailPlayConfig sailPlayConfig, ILogger logger, IAppCache appCache)
            : base(loginClient, sailPlayConfig, logger, appCache)
        { }

        /// <summary>
        /// The user id pair is optional, and its Value goes through the same null check as every
        /// other parameter.
        /// </summary>
        public RestResponse<CalcResponceContent> Calc(Dictionary<CalcParam, object> requestParams,
            KeyValuePair<UserIdParam, object> userIdParam = default(KeyValuePair<UserIdParam, object>))
        {
            try
            {
                var request = new RestRequest(UriPathForCalc, Method.Get);
                request.AddParameterIfNotNull(userIdParam);
                // Each entry's value is turned into text by its type: strings unchanged, enums as
                // numbers, numbers in invariant culture, anything else as JSON. For example, a
                // CartId of 5 is sent as "5".
                requestParams.ToList().ForEach(param => request.AddParameterIfNotNull(param));

                return RestClient.Execute<CalcResponceContent>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while calculating the cart: {ErrorMessage}", e.Message);
                return new RestResponse<CalcResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        public RestResponse<PurchaseResponceContent> CreatePurchase(Dictionary<CreatePurchaseParam, object> requestParams,
            KeyValuePair<UserIdParam, object> userIdParam = default(KeyValuePair<UserIdParam, object>))
        {
            try
            {
                var request = new RestRequest(UriPathForCreate, Method.Get);
                request.AddParameterIfNotNull(userIdParam);
                // Same conversion as Calc. An order number string goes out unchanged, and a cart
                // id int is formatted with the invariant culture.
                requestParams.ToList().ForEach(param => request.AddParameterIfNotNull(param));

                return RestClient.Execute<PurchaseResponceContent>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while creating the purchase: {ErrorMessage}", e.Message);
                return new RestResponse<PurchaseResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Deleting needs only the order number, sent as order_num.
        /// </summary>
        public RestResponse<DeletedPurchaseResponceContent> DeletePurchase(string orderNum)
        {
            try
            {
                var request = new RestRequest(UriPathForDelete, Method.Get);
                request.AddParameterIfNotNull("order_num", orderNum);

                return RestClient.Execute<DeletedPurchaseResponceContent>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while deleting the purchase: {ErrorMessage}", e.Message);
                return new RestResponse<DeletedPurchaseResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }
    }
}
