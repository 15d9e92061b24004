/*
 * Event data that pairs a bytecoins event type with an integer amount. Both properties can only be
 * set through the constructor.
 */
using MoreMountains.Tools;

namespace PrileRel.Cybercity.Events
{
    public struct CCBytecoinsEvent
    {
        public CCBytecoinsEvent(CCBytecoinsEventType eventType, int bytecoins)
        {
            EventType = eventType;
            Bytecoins = bytecoins;
        }

        public CCBytecoinsEventType EventType { get; private set; }
        public int Bytecoins { get; private set; }
    }
}
