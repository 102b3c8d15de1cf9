/*
 * Response body for a deleted purchase, which carries only what the base response content class
 * defines.
 */
using Clients.SailPlay.Base;

namespace Clients.SailPlay.ResponceContent
{
    public class DeletedPurchaseResponceContent : BaseSailPlayResponceContent
    {
    }
}
