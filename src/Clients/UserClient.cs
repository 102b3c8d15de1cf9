/*
 * Client for the SailPlay user endpoints: creating, reading, updating and merging users; reading
 * tags, action balances, attributes and marketing actions; and setting custom variables. Every
 * method builds a GET RestRequest for one fixed path, adds identifying and optional parameters,
 * and sends it through a RestClient extension: Execute, CachedExecute over the shared AppCache, or
 * SafeExecute. Token parameters are added later by the Authenticator that BaseClient installs. Any
 * exception raised while building or sending is caught, logged and returned as a response with
 * ErrorException and ErrorMessage set, so callers check the response instead of catching.
 */
using Clients.General.Extensions;
using Clients.SailPlay.Extensions;
using LazyCache;
using RestSharp;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Text.Json.Serialization;
using RestSharp.Authenticators;
using RestSharp.Serializers.NewtonsoftJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Net.Security;
using Clients.SailPlay.Base;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.ResponceContent;
using Clients.SailPlay.Models;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Params;

namespace Clients.SailPlay.Clients
{
    public class UserClient : BaseClient, IUserClient
    {
        /// <summary>
        /// Resource paths relative to the Server base address set in BaseClient.
        /// </summary>
        private const string UriPathForAdd = "api/v2/users/add";
        private const string UriPathForGetInfo = "api/v2/users/info";
        private const string UriPathForUpdate = "api/v2/users/update";
        private const string UriPathForMerge = "api/v2/users/merge";
        private const string UriPathForGetTagList = "api/v2/users/tags/list";
        private const string UriPathForGetActionsBalance = "api/v2/marketing-actions/balance";
        private const string UriPathForGetUserAttributes = "api/v2/users/attributes/get-values-by-user";
        private const string UriPathForAddCustomVars = "api/v2/users/custom-vars/add";
        private const string UriPathForMarketingActions = "api/v2/marketing-actions/list";
        /// <summary>
        /// History value that selects the cached path in GetUserInfo. IUserClient also declares 1
        /// as its default, and calls made through the interface take that default, not this
        /// constant.
        /// </summary>
        private const int HistoryDefaultValue = 1;
        public UserClient(ILoginClient loginClient, ISailPlayConfig sailPlayConfig, ILogger logger, IAppCache appCache)
            : base(loginClient, sailPlayConfig, logger, appCache)
        { }

        /// <summary>
        /// Sends every non-null identifier in userIdParams and every non-null entry of
        /// requestParams. A null userIdParams throws inside the try and comes back as an error
        /// response; a null requestParams is allowed and skipped.
        /// </summary>
        public RestResponse<UserData> CreateUser(
            Dictionary<UserIdParam, object> userIdParams,
            Dictionary<CreateUserParam, object> requestParams = null)
        {
            try
            {
                // Creation gets a 10-second timeout, longer than the 5-second default set in
                // BaseClient.
                var request = new RestRequest()
                {
                    Resource = UriPathForAdd,
                    Method = Method.Get,
                    Timeout = (int)TimeSpan.FromSeconds(10).TotalMilliseconds
                };
                // Entries with null values are dropped before AddParameterIfNotNull, so {
                // UserPhone: value, OriginUserId: null } yields a single identifier parameter.
                userIdParams
                   .Where(param => param.Value != null)
                   .ToList()
                   .ForEach(param => request.AddParameterIfNotNull(param));

                if (requestParams != null)
                {
                    requestParams
                        .Where(param => param.Value != null)
                        .ToList()
                        .ForEach(param => request.AddParameterIfNotNull(param));
                }

                return RestClient.Execute<UserData>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while creating the user: {ErrorMessage}", e.Message);
                return new RestResponse<UserData> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Sends one identifier and the history value, with the same 10-second timeout as
        /// CreateUser.
        /// </summary>
        public RestResponse<UserData> GetUserInfo(KeyValuePair<UserIdParam, object> userIdParam, int history = HistoryDefaultValue)
        {
            try
            {
                var request = new RestRequest()
                {
                    Resource = UriPathForGetInfo,
                    Method = Method.Get,
                    Timeout = (int)TimeSpan.FromSeconds(10).TotalMilliseconds
                };
                request.AddParameterIfNotNull(userIdParam);
                request.AddParameterIfNotNull("history", history);

                // Only history equal to HistoryDefaultValue goes through CachedExecute. Any other
                // value, for example 0 or 2, goes straight to Execute, so only default-history
                // replies are kept in AppCache.
                if (history == HistoryDefaultValue)
                {
                    // The null arguments differ from GetUserAttributes, which passes Logger and a
                    // 20-second TimeSpan in these positions.
                    return RestClient.CachedExecute<UserData>(request,
                                                        null,
                                                        AppCache,
                                                        null);
                }
                else
                {
                    return RestClient.Execute<UserData>(request, Logger);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while requesting user information: {ErrorMessage}", e.Message);
                return new RestResponse<UserData> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// No per-request timeout is set, so the client's 5-second default applies. A null
        /// requestParams throws inside the try and is returned as an error response; entries with
        /// null values are left out.
        /// </summary>
        public RestResponse<UserData> UpdateUser(KeyValuePair<UserIdParam, object> userIdParam, Dictionary<UpdateUserParam, object> requestParams)
        {
            try
            {
                var request = new RestRequest()
                {
                    Resource = UriPathForUpdate,
                    Method = Method.Get,
                };
                request.AddParameterIfNotNull(userIdParam);
                requestParams
                    .Where(param => param.Value != null)
                    .ToList()
                    .ForEach(param => request.AddParameterIfNotNull(param));

                return RestClient.Execute<UserData>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while updating user data: {ErrorMessage}", e.Message);
                return new RestResponse<UserData> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Source and target are single pairs keyed by FromUserParam and ToUserParam, so each side
        /// chooses its own key independently of the other.
        /// </summary>
        public RestResponse<UserData> MergeUsers(KeyValuePair<FromUserParam, object> fromUserIdParam, KeyValuePair<ToUserParam, object> toUserIdParam)
        {
            try
            {
                var request = new RestRequest()
                {
                    Resource = UriPathForMerge,
                    Method = Method.Get,
                };
                request.AddParameterIfNotNull(fromUserIdParam);
                request.AddParameterIfNotNull(toUserIdParam);

                return RestClient.Execute<UserData>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while merging users: {ErrorMessage}", e.Message);
                return new RestResponse<UserData> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Wraps the phone as a UserIdParam.UserPhone identifier and delegates to the overload
        /// below, sharing its caching and error handling.
        /// </summary>
        public RestResponse<UserTagsResponceContent> GetUserTags(string userPhone)
        {
            return GetUserTags(new KeyValuePair<UserIdParam, object>(UserIdParam.UserPhone, userPhone));
        }
        public RestResponse<UserTagsResponceContent> GetUserTags(KeyValuePair<UserIdParam, object> userIdParam)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = UriPathForGetTagList,
                    Method = Method.Get,
                };
                request.AddParameterIfNotNull(userIdParam);

                // Tag lists go through CachedExecute with AppCache, as do the actions balance and
                // marketing actions lookups below.
                return RestClient.CachedExecute<UserTagsResponceContent>(request,
                                                            null,
                                                            AppCache,
                                                            null);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while getting user tags: {ErrorMessage}", e.Message);
                return new RestResponse<UserTagsResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Получение активных акций и баланса загруженных карт пользователя
        /// </summary>
        public RestResponse<ActionsBalanceResponceContent> GetUserActionsBalance(KeyValuePair<UserIdParam, object> userIdParam)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = UriPathForGetActionsBalance,
                    Method = Method.Get,
                };
                request.AddParameterIfNotNull(userIdParam);

                return RestClient.CachedExecute<ActionsBalanceResponceContent>(request,
                                                            null,
                                                            AppCache,
                                                            null);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while getting the user's share balance: {ErrorMessage}", e.Message);
                return new RestResponse<ActionsBalanceResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Получение пользовательских атрибутов.
        /// </summary>
        public RestResponse<UserAttributesResponceContent> GetUserAttributes(string user_phone)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = UriPathForGetUserAttributes,
                    Method = Method.Get,
                };
                // Unlike the identifier-based methods, this one adds the phone under a literal
                // "user_phone" name with plain AddParameter, so no null filtering happens here.
                request.AddParameter("user_phone", user_phone);


                // This is the only call in the class that passes Logger and an explicit 20-second
                // TimeSpan to CachedExecute.
                return RestClient.CachedExecute<UserAttributesResponceContent>(request,
                                                            Logger,
                                                            AppCache,
                                                            TimeSpan.FromSeconds(20));
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while getting user attributes: {ErrorMessage}", e.Message);
                return new RestResponse<UserAttributesResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Добавление произвольных дополнительных полей для пользователя по заранее созданным полям.
        /// </summary>
        public RestResponse AddCustomVar(
            string user_phone,
            string key,
            string value)
        {
            try
            {
                // The pair is serialized as a one-entry JSON object and sent as the vars
                // parameter; for example, key "color" and value "red" give {"color":"red"}. A null
                // key makes the Dictionary initializer throw, and the catch below handles it.
                var vars = JsonConvert.SerializeObject(new Dictionary<string, string> { { key, value } });
                var request = new RestRequest
                {
                    Resource = UriPathForAddCustomVars,
                    Method = Method.Get,
                };
                request.AddParameter("user_phone", user_phone);
                request.AddParameter("vars", vars);

                // SafeExecute returns a non-generic RestResponse, so the caller gets no typed
                // body.
                return RestClient.SafeExecute(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while set user's custom var: {ErrorMessage}", e.Message);
                return new RestResponse { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        public RestResponse<MarketingActionsResponceContent> GetMarketingActions(string user_phone)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = UriPathForMarketingActions,
                    Method = Method.Get,
                };

                // The phone is sent under the literal "user_phone" name, as in GetUserAttributes
                // and AddCustomVar.
                request.AddParameter("user_phone", user_phone);

                return RestClient.CachedExecute<MarketingActionsResponceContent>(request,
                                                            null,
                                                            AppCache,
                                                            null);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while getting user shares: {ErrorMessage}", e.Message);
                return new RestResponse<MarketingActionsResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }
    }
}
