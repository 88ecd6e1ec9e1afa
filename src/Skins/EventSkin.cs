/*
 * Unlocks a skin in response to one event type: while locked it listens for that event, stores it
 * during a TryUnlock call and lets the subclass judge it. When no event is stored,
 * UnlockConditionsAreMet returns false.
 */
using GameEvent = Events.Event;
using GameEvents = Events.GameEvents;

namespace Skins
{
    public abstract class EventSkin : BaseSkin
    {
        private readonly string _unlockingEventType;
        private GameEvent _lastUnlockingEvent;

        protected EventSkin(SkinType skinType, SkinId skinId, string unlockingEventType) : base(skinType, skinId)
        {
            _unlockingEventType = unlockingEventType;
            if(!IsUnlocked())
            {
            	GameEvents.AddListener(_unlockingEventType, OnUnlockingEventTriggered);
            }
        }
        
        protected abstract bool UnlockConditionsAreMetWithEvent(GameEvent e);
        
        /// <summary>
        /// Overrides BaseSkin.Unlock, so an unlock through TryUnlock stops the listening too.
        /// </summary>
        public override void Unlock()
        {
            base.Unlock();
            GameEvents.RemoveListener(_unlockingEventType, OnUnlockingEventTriggered);
        }
        
        private void OnUnlockingEventTriggered(GameEvent e)
        {
            // Cleared right after, so a later TryUnlock from elsewhere never judges a stale event.
            _lastUnlockingEvent = e;
            TryUnlock();
            _lastUnlockingEvent = null;
        }
        
        protected override bool UnlockConditionsAreMet()
        {
            if (_lastUnlockingEvent == null)
            {
                return false;
            }

            return UnlockConditionsAreMetWithEvent(_lastUnlockingEvent);
        }

        public override string GetProgress()
        {
            return null;
        }
    }
}
