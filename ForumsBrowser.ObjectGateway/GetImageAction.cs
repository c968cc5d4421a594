/*
 * Passes an image URL to the shared service and returns the image it produces.
 */
using System.Drawing;

namespace ForumsBrowser.ObjectGateway
{
    public static class GetImageAction
    {
        public static Image Execute(string url)
        {
            return ServiceFactory.Service.GetImage(url);
        }
    }
}
