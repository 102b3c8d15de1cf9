/*
 * Attaches a login token and the configured store department id to outgoing requests for the
 * RestClient built in BaseClient. Each call to Authenticate runs LoginClient.Login and rejects an
 * empty reply, a status other than Ok, or a blank token. It then writes both values as request
 * parameters. Failures are logged and handed back as a faulted ValueTask instead of being thrown.
 */
using RestSharp;
using RestSharp.Authenticators;
using Serilog;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Clients.SailPlay.Interfaces;
using System.Security.Authentication;

namespace Clients.SailPlay.Base
{
    /// <summary>
    /// Class-adapter for Authentication mechanism
    /// </summary>
    internal class Authenticator : IAuthenticator
    {
        /// <summary>
        /// Parameter names under which the store department id and the token are sent.
        /// </summary>
        private const string NameParamStoreDepId = "store_department_id";
        private const string NameParamToken = "token";
        private readonly ISailPlayConfig SailPlayConfig;
        public ILoginClient LoginClient { get; }
        public ILogger Logger { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loginClient">Login client</param>
        /// <param name="sailPlayConfig">Service settings</param>
        /// <param name="logger">Logger</param>
        public Authenticator(ILoginClient loginClient, ISailPlayConfig sailPlayConfig, ILogger logger)
        {
            LoginClient = loginClient;
            SailPlayConfig = sailPlayConfig;
            Logger = logger;
        }

        /// <summary>
        /// Authenticate function
        /// </summary>
        /// <param name="client">Client for which authentication provided</param>
        /// <param name="request">Request which sended afted authentication</param>
        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            try
            {
                // Login is called on every Authenticate call; no token is stored between calls.
                var loginResponce = LoginClient.Login();
                // A null response and a response without Data both leave loginContent null, so
                // both fail the first check.
                var loginContent = loginResponce?.Data;

                if (loginContent == null)
                {
                    throw new AuthenticationException("An empty response was received.");
                }

                if (loginContent.Status != Enums.ResponceStatus.Ok)
                {
                    throw new AuthenticationException(
                     $"The service reported with an error: {loginResponce.Content}.");
                }

                if (string.IsNullOrWhiteSpace(loginContent.Token))
                {
                    throw new AuthenticationException(
                     $"Empty token received: {loginResponce.Content}.");
                }

                // Only GET and POST requests get the token and store id; requests with other
                // methods go out without them. AddOrUpdateParameter replaces an existing parameter
                // of the same name instead of adding a second one.
                if (request.Method == Method.Post || request.Method == Method.Get)
                {
                    request
                        .AddOrUpdateParameter(NameParamToken, loginContent.Token)
                        .AddOrUpdateParameter(NameParamStoreDepId, SailPlayConfig.StoreDepartmentId);
                }

                return default(ValueTask);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Authentication failed: {ErrorMessage}", e.Message);
                // Returning a faulted ValueTask rather than throwing passes the original
                // exception, including the AuthenticationException raised above, to whoever awaits
                // Authenticate.
                return new ValueTask(Task.FromException(e));
            }
        }
    }
}
