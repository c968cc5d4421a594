/*
 * Event payload that carries a freshly fetched Forum to update subscribers. It is filled through
 * its settable property.
 */
using System;
using ForumsBrowser.BusinessObjects;

namespace ForumsBrowser.ObjectGateway
{
    public class ForumUpdateEventArgs : EventArgs
    {
        public Forum Forum { get; set; }
        public ForumUpdateEventArgs()
        {

        }
    }
}
