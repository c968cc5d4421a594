/*
 * Turns one service user into a business User, copying the profile fields and using the
 * extra-large image URL as Image. A null input gives null.
 */
using ForumsBrowser.BusinessObjects;
using DO = ForumsBrowser.DataObjects;

namespace ForumsBrowser.ObjectGateway
{
    internal static class TranslateUserAction
    {
        internal static User Execute(DO.User user)
        {
            User boUser = null;
            if (user != null)
            {
                // LastActive must parse with the configured date format, or Value throws
                // InvalidOperationException and the whole translation fails.
                boUser = new User
                            {
                                DisplayName = user.DisplayName,
                                MVP = user.MVP,
                                Partner = user.Partner,
                                Points = user.Points,
                                Posts = user.Posts,
                                LastActive = user.LastActive.FromXmlToDateTime().Value,
                                IsInappropriate = user.IsInappropriate,
                                Id = user.Id,
                                Answers = user.Answers,
                                Microsoft = user.Microsoft,
                                Stars = user.Stars,
                                ThreadsUrl = user.ThreadsUrl,
                                Url = user.Url,
                                Image = user.XLargeImageUrl
                            };
            }
            return boUser;
        }
    }
}
