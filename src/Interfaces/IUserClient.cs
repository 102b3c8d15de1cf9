/*
 * Contract implemented by UserClient for user creation, lookup, update, merge, tags, balance,
 * attributes, custom variables and marketing actions. In UserClient, each call returns a
 * RestResponse rather than throwing.
 */
using Clients.SailPlay.ResponceContent;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using RestSharp;
using System.Collections.Generic;

namespace Clients.SailPlay.Interfaces
{
    public interface IUserClient
    {
        RestResponse<UserData> CreateUser(Dictionary<UserIdParam, object> userIdParams,
                                    Dictionary<CreateUserParam, object> requestParams = null);

        /// <summary>
        /// A caller using this interface gets history 1 when it omits the argument, because C#
        /// takes defaults from the declared type. In UserClient that value selects the cached path.
        /// </summary>
        RestResponse<UserData> GetUserInfo(KeyValuePair<UserIdParam, object> userIdParam, int history = 1);
        RestResponse<UserData> UpdateUser(KeyValuePair<UserIdParam, object> userIdParam, Dictionary<UpdateUserParam, object> requestParams);
        RestResponse<UserData> MergeUsers(KeyValuePair<FromUserParam, object> fromUserIdParam, KeyValuePair<ToUserParam, object> toUserIdParam);
        RestResponse<UserTagsResponceContent> GetUserTags(string userPhone);
        RestResponse<UserTagsResponceContent> GetUserTags(KeyValuePair<UserIdParam, object> userIdParam);
        RestResponse<ActionsBalanceResponceContent> GetUserActionsBalance(KeyValuePair<UserIdParam, object> userIdParam);
        RestResponse<UserAttributesResponceContent> GetUserAttributes(string user_phone);
        RestResponse AddCustomVar(string user_phone, string key, string value);

        RestResponse<MarketingActionsResponceContent> GetMarketingActions(string user_phone);
    }
}
