/*
 * Fetches the forum catalogue from the shared service and turns it into business objects. Each
 * category becomes a ForumCategory holding one Forum per available forum, with the long name,
 * short name and selection flag copied. The refresh flag goes straight to the service, and a null
 * response gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using ForumsBrowser.BusinessObjects;

namespace ForumsBrowser.ObjectGateway
{
    internal static class AvailableForumsGetAction
    {
        internal static List<ForumCategory> Execute(bool refresh)
        {
            var data = ServiceFactory.Service.GetAvailableForums(refresh);

            if (data != null)
            {
                return data.Categories.Select(item => new ForumCategory
                    {
                        CategoryName = item.CategoryName, 
                        Forums = item.AvailableForums.Select(i => new Forum
                            {
                                LongName = i.ForumLongName, ShortName = i.ForumShortName, IsSelected = i.IsSelected
                            }).ToList()
                    }).ToList();
            }

            return new List<ForumCategory>();
        }
    }
}
