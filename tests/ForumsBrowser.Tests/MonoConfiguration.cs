using System.Configuration;
using System.Reflection;
using System.Web;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ForumsBrowser.Tests
{
    // Under Mono, the first use of HttpUtility switches ConfigurationManager over to web.config settings,
    // which hide this assembly's App.config; the client configuration is put back once System.Web has started.
    public static class MonoConfiguration
    {
        static MonoConfiguration()
        {
            var field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            var clientConfiguration = field == null ? null : field.GetValue(null);
            // The client configuration has to be read before this call; reading it afterwards
            // would capture the web settings.
            HttpUtility.HtmlDecode(string.Empty);
            if (field != null)
            {
                field.SetValue(null, clientConfiguration);
            }
        }

        /// <summary>
        /// Empty on purpose: calling it runs the static constructor before any test reads
        /// configuration.
        /// </summary>
        public static void Keep()
        {
        }
    }
}
