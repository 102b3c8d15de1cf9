/*
 * Covers three promocode lookups: info by number, a search by number that can be narrowed to a
 * user, and a list for a user. Each method builds a GET request that carries only its non-null
 * parameters. It runs the request through the logging Execute with the RestClient and Logger
 * inherited from BaseClient. Any exception is turned into a response with ErrorException and
 * ErrorMessage set, so callers inspect the response rather than catch. None of these answers is
 * cached.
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

namespace Clients.SailPlay.Clients
{
    public class PromocodeClient : BaseClient, IPromocodeClient
    {
        private const string UriPathForInfo = "api/v2/promocodes/info";
        private const string UriPathForSearch = "api/v2/promocodes/search";
        private const string UriPathForListForUser = "api/v2/promocodes/list-for-user";
        public PromocodeClient(ILoginClient loginClient, ISailPlayConfig sailPlayConfig, ILogger logger, IAppCache appCache)
            : base(loginClient, sailPlayConfig, logger, appCache)
        { }

        /// <summary>
        /// Only "number" is sent, and a null number yields a request with no parameters at all.
        /// </summary>
        public RestResponse<PromocodesResponceContent> GetPromocodeInfo(string number)
        {
            try
            {
                var request = new RestRequest(UriPathForInfo, Method.Get);
                request.AddParameterIfNotNull("number", number);

                return RestClient.Execute<PromocodesResponceContent>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while getting promocode info: {ErrorMessage}", e.Message);
                return new RestResponse<PromocodesResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// When userIdParam has no value, no user parameter is added. When it has one, the query
        /// name is the EnumMember value of the UserIdParam member.
        /// </summary>
        public RestResponse<PromocodesResponceContent> SearchPromocode(string number, KeyValuePair<UserIdParam, object>? userIdParam = null)
        {
            try
            {
                var request = new RestRequest(UriPathForSearch, Method.Get);
                request.AddParameterIfNotNull("number", number);
                if (userIdParam.HasValue)
                {
                    request.AddParameterIfNotNull(userIdParam.Value);
                }

                return RestClient.Execute<PromocodesResponceContent>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while searching promocodes: {ErrorMessage}", e.Message);
                return new RestResponse<PromocodesResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// The user parameter is added before "number", and a null number is left out.
        /// </summary>
        public RestResponse<PromocodesResponceContent> GetPromocodesForUser(KeyValuePair<UserIdParam, object> userIdParam, string number)
        {
            try
            {
                var request = new RestRequest(UriPathForListForUser, Method.Get);
                request.AddParameterIfNotNull(userIdParam);
                request.AddParameterIfNotNull("number", number);

                return RestClient.Execute<PromocodesResponceContent>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while getting the user's promocodes: {ErrorMessage}", e.Message);
                return new RestResponse<PromocodesResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }
    }
}
