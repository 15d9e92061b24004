/*
 * Event data that pairs a challenge coin event type with an integer coin count. Both properties
 * are set only in the constructor.
 */
using MoreMountains.Tools;

namespace PrileRel.Cybercity.Events
{
    public struct CCChallengeCoinEvents
    {
        public CCChallengeCoinEvents(CCChallengeCoinsEventType eventType, int challengeCoins)
        {
            EventType = eventType;
            ChallengeCoins = challengeCoins;
        }

        public CCChallengeCoinsEventType EventType { get; private set; }
        public int ChallengeCoins { get; private set; }
    }
}
