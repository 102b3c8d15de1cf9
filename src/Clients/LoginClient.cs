/*
 * Logs in to the service by sending the store department id, key and pin code from the config to
 * the login endpoint. A response is kept in the shared cache only when its status is Ok. The cache
 * key is the full request URI, so a later Login call with the same config returns the kept
 * response without a new request. Any exception is logged and returned inside a response instead
 * of being thrown.
 */
using Clients.General.Extensions;
using Clients.SailPlay.Extensions;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.ResponceContent;
using LazyCache;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using System;

namespace Clients.SailPlay.Clients
{
    public class LoginClient : ILoginClient
    {
        private const string UriPathForLogin = "api/v2/login";
        private readonly RestClient RestClient;
        private readonly ILogger Logger;
        private readonly IAppCache AppCache;

        public ISailPlayConfig SailPlayConfig { get; }

        public LoginClient(ISailPlayConfig sailPlayConfig, ILogger logger, IAppCache appCache)
        {
            SailPlayConfig = sailPlayConfig;
            Logger = logger;
            AppCache = appCache;
            // Each LoginClient builds one RestClient from Server. Newtonsoft serialization is
            // switched on so the JsonProperty names on the response classes are used.
            RestClient = new RestClient(SailPlayConfig.Server);
            RestClient.UseNewtonsoftJson();
        }

        public RestResponse<LoginResponceContent> Login()
        {
            try
            {
                var request = new RestRequest(UriPathForLogin, Method.Get);
                request.AddParameterIfNotNull("store_department_id", SailPlayConfig.StoreDepartmentId);
                request.AddParameterIfNotNull("store_department_key", SailPlayConfig.StoreDepartmentKey);
                request.AddParameterIfNotNull("pin_code", SailPlayConfig.PinCode);

                // A null expiry makes CachedExecute add the entry without an explicit expiry, so
                // the cache's own default policy decides how long it lives.
                return RestClient.CachedExecute<LoginResponceContent>(request, Logger, AppCache, null);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while logging in: {ErrorMessage}", e.Message);
                return new RestResponse<LoginResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }
    }
}
