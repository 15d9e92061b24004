using UnityEngine;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Minigame;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// viene utilizzato per ovviare lo scenario in cui il gioco non va in crash se non esiste un minigame, ma si arriva obbligatoriamente al traguardo.
    /// </summary>
    public class QuestResolver : CCAbstractMinigameController
    {
        public void OnEnable()
        {
            // Invoke looks the method up by name, so renaming MinigameSucceedsDelay breaks this
            // call. Each enable reports success again after 2 seconds.
            Invoke("MinigameSucceedsDelay", 2);
        }

        private void MinigameSucceedsDelay()
        {
            MinigameSucceeds(100);
        }
    }
}
