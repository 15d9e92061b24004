/*
 * Camera event data: an event type plus two optional payloads, a general event object and a shake
 * object. Each payload is null unless passed, and all values are fixed by the constructor.
 */
using MoreMountains.Tools;

namespace PrileRel.Cybercity.Events
{
    public struct CCCameraEvent
    {
        public CCCameraEvent(CCCameraEventType eventType, CCCameraEventVO eventVO = null, CCCameraShakeVO shakeVO = null)
        {
            EventType = eventType;
            EventVO = eventVO;
            ShakeVO = shakeVO;
        }

        public CCCameraEventType EventType { get; private set; }
        public CCCameraEventVO EventVO { get; private set; }
        public CCCameraShakeVO ShakeVO { get; private set; }

    }
}
