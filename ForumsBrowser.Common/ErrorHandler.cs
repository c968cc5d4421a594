/*
 * Reports exceptions by writing them to the diagnostic trace listeners.
 */
using ForumsBrowser.Common;
using System;

namespace ForumsBrowser.Common
{
    public static class ErrorHandler
    {
        public static void HandleError(Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(ex);
        }
    }
}
