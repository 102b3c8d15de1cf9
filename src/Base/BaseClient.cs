/*
 * Shared base for the SailPlay clients. Its constructor builds one RestClient per instance from
 * the config's Server address, sets timeouts and redirect rules, plugs in the token Authenticator
 * and switches serialization to Newtonsoft.Json. Derived clients such as UserClient only build
 * requests and run them through RestClient and AppCache.
 */
using LazyCache;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using System;
using System.Net;
using Clients.SailPlay.Interfaces;

namespace Clients.SailPlay.Base
{
    public abstract class BaseClient
    {
        /// <summary>
        /// Object to work with RESTful servise
        /// </summary>
        public RestClient RestClient { get; private set; }

        public ISailPlayConfig SailPlayConfig { get; private set; }

        public ILogger Logger { get; private set; }

        /// <summary>
        /// Object to cache responses
        /// </summary>
        public IAppCache AppCache { get; private set; }

        /// <summary>
        /// Base constructor
        /// </summary>
        /// <param name="loginClient">Login client used for authentication</param>
        /// <param name="sailPlayConfig">RESTful service settings</param>
        /// <param name="logger">Logger</param>
        /// <param name="appCache">Response cache</param>
        protected BaseClient(ILoginClient loginClient, ISailPlayConfig sailPlayConfig, ILogger logger, IAppCache appCache)
        {
            SailPlayConfig = sailPlayConfig;
            Logger = logger;
            AppCache = appCache;
            // This is a static setting shared by the whole process, not a setting of this client
            // alone.
            ServicePointManager.UseNagleAlgorithm = false;
            // The client uses a 5000 ms default timeout, a 30000 ms upper limit and at most two
            // redirects, and does not throw on deserialization errors. new Uri throws if Server is
            // null or not an absolute URI.
            var restOptions = new RestClientOptions
            {
                BaseUrl = new Uri(SailPlayConfig.Server),
                Timeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds,
                MaxTimeout = (int)TimeSpan.FromSeconds(30).TotalMilliseconds,
                FollowRedirects = true,
                MaxRedirects = 2,
                ThrowOnDeserializationError = false,
                Expect100Continue = true
            };
            RestClient = new RestClient(restOptions)
            {
                Authenticator = new Authenticator(loginClient, sailPlayConfig, Logger),
            };

            // Newtonsoft.Json lets the JsonProperty names and the StringEnumConverter on
            // ResponceStatus take effect when responses are read.
            RestClient.UseNewtonsoftJson();
        }
    }
}
