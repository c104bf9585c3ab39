using System;
using System.Collections.Generic;

namespace NorvaBex.GameClient
{
    // Per-frame handlers ticked from App.Update; a handler goes when its owner is destroyed.
    public class UpdateManager : Singleton<UpdateManager>
    {
        private class Entry
        {
            public Action handler;
            public UnityEngine.Object owner;
        }

        private readonly List<Entry> _entries = new List<Entry>();

        public void AddHandler(Action handler, UnityEngine.Object owner)
        {
            if (handler == null || _entries.Exists(e => e.handler == handler)) return;
            _entries.Add(new Entry { handler = handler, owner = owner });
        }

        public void RemoveHandler(Action handler)
        {
            _entries.RemoveAll(e => e.handler == handler);
        }

        // Ticks each handler once; handlers added during the tick run from the next one,
        // handlers removed during the tick do not run any more.
        public void Update()
        {
            foreach (Entry e in _entries.ToArray())
            {
                if (!_entries.Contains(e)) continue;
                if (e.owner == null)
                {
                    _entries.Remove(e);
                    continue;
                }
                e.handler();
            }
        }
    }
}
