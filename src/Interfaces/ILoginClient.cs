/*
 * Login contract that Authenticator uses to fetch a token for each request.
 */
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Interfaces
{
    public interface ILoginClient
    {
        RestResponse<LoginResponceContent> Login();
        ISailPlayConfig SailPlayConfig { get; }
    }
}
