/*
 * Holds one SiteAccessService, created when the type initialises, which every gateway action uses
 * as its IForumsBrowserService.
 */
using ForumsBrowser.ServiceContracts;

namespace ForumsBrowser.ObjectGateway
{
    public static class ServiceFactory
    {
        private static readonly IForumsBrowserService _service = new SiteAccess.SiteAccessService();

        public static IForumsBrowserService Service
        {
            get { return _service; }
        }
    }
}
