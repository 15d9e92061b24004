/*
 * Pairs a timer event type with the TimerChallengeController it concerns; both values are fixed
 * once the constructor sets them.
 */
using UnityEngine;

namespace PrileRel.Cybercity.Events
{
    public struct CCChallengeTimerEvent
    {
        public CCChallengeTimerEvent(CCChallengeTimerEventType eventType, TimerChallengeController timerVO)
        {
            EventType = eventType;
            TimerVO = timerVO;
        }

        public CCChallengeTimerEventType EventType { get; private set; }

        public TimerChallengeController TimerVO { get; private set; }

    }
}
