/*
 * Asks the service to send an SMS code to a phone number through a GET request with a user_phone
 * parameter. The code comes back in SmsCodeResponceContent.Code. Exceptions are logged and
 * returned inside a response rather than thrown.
 */
using Clients.General.Extensions;
using Clients.SailPlay.Base;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.ResponceContent;
using LazyCache;
using RestSharp;
using Serilog;
using System;

namespace Clients.SailPlay.Clients
{
    public class SenderClient : BaseClient, ISenderClient
    {
        private const string UriPathForSmsCode = "api/v2/users/sms-code";
        public SenderClient(ILoginClient loginClient, ISailPlayConfig sailPlayConfig, ILogger logger, IAppCache appCache)
            : base(loginClient, sailPlayConfig, logger, appCache)
        { }

        public RestResponse<SmsCodeResponceContent> SendSmsCode(string phone)
        {
            try
            {
                var request = new RestRequest(UriPathForSmsCode, Method.Get);
                request.AddParameterIfNotNull("user_phone", phone);

                return RestClient.Execute<SmsCodeResponceContent>(request, Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while sending an SMS code: {ErrorMessage}", e.Message);
                return new RestResponse<SmsCodeResponceContent> { ErrorException = e, ErrorMessage = e.Message };
            }
        }
    }
}
