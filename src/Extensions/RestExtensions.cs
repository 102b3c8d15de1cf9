/*
 * Shared RestSharp helpers that run requests and log failures, and add a query parameter only when
 * its value is non-null. Execute<T> lets exceptions propagate to the caller, while SafeExecute
 * catches them and returns them in a response. Both pass through LogFailure, which leaves the
 * response unchanged.
 */
using Newtonsoft.Json;
using RestSharp;
using Serilog;
using System;
using System.Globalization;

namespace Clients.General.Extensions
{
    public static class RestExtensions
    {
        public static RestResponse<T> Execute<T>(this RestClient restClient, RestRequest request, ILogger logger)
        {
            return LogFailure(restClient.Execute<T>(request), request, logger);
        }

        public static RestResponse SafeExecute(this RestClient restClient, RestRequest request, ILogger logger)
        {
            try
            {
                return LogFailure(restClient.Execute(request), request, logger);
            }
            catch (Exception e)
            {
                // The logger may be null, so the logger?. call skips logging in that case.
                logger?.Error(e, "Request {Resource} failed: {ErrorMessage}", request.Resource, e.Message);
                return new RestResponse { ErrorException = e, ErrorMessage = e.Message };
            }
        }

        public static RestRequest AddParameterIfNotNull(this RestRequest request, string name, object value)
        {
            // The order of the switch arms matters. DateTime and Enum are both IFormattable, so
            // they must be matched before the number arm. A DateTime becomes year-month-day with
            // the time dropped, an enum member with value 2 becomes "2", and a decimal 12.5
            // becomes "12.5" whatever the current culture.
            return value == null ? request : request.AddParameter(name, value switch
            {
                string text => text,
                DateTime date => date.ToString("yyyy-MM-dd"),
                Enum member => member.ToString("D"),
                IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
                _ => JsonConvert.SerializeObject(value),
            });
        }

        private static T LogFailure<T>(T response, RestRequest request, ILogger logger) where T : RestResponse
        {
            // A response counts as failed on a transport exception or a non-success status.
            // StatusDescription supplies the text when there is no ErrorMessage, such as on an
            // HTTP error status.
            if (response.ErrorException != null || !response.IsSuccessful)
            {
                logger?.Error(response.ErrorException, "Request {Resource} failed: {ErrorMessage}",
                    request.Resource, response.ErrorMessage ?? response.StatusDescription);
            }
            return response;
        }
    }
}
