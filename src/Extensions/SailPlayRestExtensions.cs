/*
 * Provides service-specific request helpers. The first turns enum-keyed pairs into query
 * parameters named by each member's EnumMember attribute, then defers to the general
 * AddParameterIfNotNull. The second executes a request through the logging Execute and keeps only
 * answers with status Ok in the shared cache, keyed by the full URI.
 */
using Clients.General.Extensions;
using Clients.SailPlay.Base;
using Clients.SailPlay.Enums;
using LazyCache;
using RestSharp;
using Serilog;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Clients.SailPlay.Extensions
{
    public static class SailPlayRestExtensions
    {
        public static RestRequest AddParameterIfNotNull<TEnum>(this RestRequest request, KeyValuePair<TEnum, object> param)
            where TEnum : Enum
        {
            // The member's field is found by name, and its EnumMemberAttribute value becomes the
            // query name. Every member passed here must carry that attribute.
            var name = typeof(TEnum).GetField(param.Key.ToString()).GetCustomAttribute<EnumMemberAttribute>().Value;
            return request.AddParameterIfNotNull(name, param.Value);
        }

        /// <summary>
        /// Executes the request or returns the kept answer; only an answer with status Ok is kept
        /// </summary>
        public static RestResponse<T> CachedExecute<T>(this RestClient restClient, RestRequest request,
            ILogger logger, IAppCache appCache, TimeSpan? expiry) where T : BaseSailPlayResponceContent
        {
            // The key includes the query string, so requests that differ in any parameter get
            // separate entries.
            var key = restClient.BuildUri(request).ToString();
            var response = appCache.Get<RestResponse<T>>(key);
            if (response != null)
            {
                return response;
            }

            response = restClient.Execute<T>(request, logger);
            // A failed request, null Data or a non-Ok status is never cached, so the next call
            // with the same URI sends a new request.
            if (response.Data?.Status == ResponceStatus.Ok)
            {
                if (expiry.HasValue)
                {
                    // The expiry is counted from the current time when the entry is added.
                    appCache.Add(key, response, DateTimeOffset.Now.Add(expiry.Value));
                }
                else
                {
                    appCache.Add(key, response);
                }
            }
            return response;
        }
    }
}
