/*
 * Polls forums for new activity in the background, with at most one registered updater per forum
 * short name. One static timer fires every 30 seconds and runs the fetch of each registered
 * updater, and a new updater also starts one fetch at once. Each fetch asks only for activity
 * after the newest thread update seen so far, so only the first fetch is a full one, and it raises
 * Update with the result. StopUpdates unhooks and unregisters an updater, and a static lock guards
 * the shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ForumsBrowser.DataObjects;

namespace ForumsBrowser.ObjectGateway
{
    internal class ForumUpdater
    {
        /// <summary>
        /// Guards _updaters and the creation of the timer.
        /// </summary>
        private static object m_lock = new object();
        private static volatile List<ForumUpdater> _updaters = new List<ForumUpdater>();
        private static Timer _timer;
        private readonly string _forumShortName;
        private DateTime? _lastUpdate;
        private EventHandler<ForumUpdateEventArgs> _update;
        private readonly EventHandler<ForumUpdateEventArgs> _subscriptionMethod;
        private object _eventLock = new object();
        private readonly object _tickLock = new object();
        public event EventHandler<ForumUpdateEventArgs> Update
        {
            add
            {
                lock (_eventLock)
                {
                    // Removing the handler before adding it keeps each handler registered at most
                    // once.
                    _update -= value;
                    _update += value;
                }
            }
            remove
            {
                lock (_eventLock)
                {
                    _update -= value;
                }
            }
        }
        static ForumUpdater()
        {
            lock (m_lock)
            {
                // The first tick comes after 30 seconds, then one every 30 seconds for the life of
                // the process.
                _timer = new Timer(onTick, null, 30000, 30000);
            }
        }

        internal ForumUpdater(string shortName, EventHandler<ForumUpdateEventArgs> subscriptionMethod)
        {
            lock (m_lock)
            {
                // A second updater for a name already being polled is left unregistered and never
                // fetches.
                if (!_updaters.Any(f => f._forumShortName == shortName))
                {
                    _forumShortName = shortName;
                    _subscriptionMethod = subscriptionMethod;

                    Update += _subscriptionMethod;
                    _updaters.Add(this);
                    // Runs the first fetch at once on a pool thread instead of waiting for the
                    // timer.
                    new Action(onTick).BeginInvoke(null, null);
                }
            }
        }
        private static void onTick(object state)
        {
            List<ForumUpdater> updaters;
            // Copies the list under the lock so the fetches run outside it, which means
            // StopUpdates and new registrations are not blocked while fetching.
            lock (m_lock)
                updaters = _updaters.ToList();
            updaters.ForEach(u=>u.onTick());
        }

        private void onTick()
        {
            // Serialises this updater's fetches, so the immediate first fetch and a timer tick
            // cannot overlap or both change _lastUpdate.
            lock (_tickLock)
            {
                var newData = Gateway.ForumGet(_forumShortName, _lastUpdate);
                if (newData != null)
                {
                    SetLastUpdated(newData);
                    OnUpdate(newData);
                }
            }
        }

        private void OnUpdate(BusinessObjects.Forum forum)
        {
            var update = new ForumUpdateEventArgs {Forum = forum};
            var handler = _update;
            // Subscribers receive a null sender.
            if (handler != null) handler(null, update);
        }

        private void SetLastUpdated(BusinessObjects.Forum input)
        {
            var dates = input.Threads.Select(m => m.LastUpdate);

            if (dates.Any())
            {
                // Sets the next since value. For example, a newest thread update of 10:00:00 gives
                // 10:00:01 UTC, so anything at that exact time is not fetched again. If there are
                // no threads, the previous value stays.
                _lastUpdate = dates.Max().ToUniversalTime().AddSeconds(1);
            }
        }

        internal static void StopUpdates(string forumName)
        {
            lock (m_lock)
            {
                var updater = _updaters.FirstOrDefault(u => u._forumShortName == forumName);
                if (updater != null)
                {
                    updater.Update -= updater._subscriptionMethod; 
                    _updaters.Remove(updater);
                }
            }
        }
    }
}
