/*
 * Reports a minigame by its id together with a point count that defaults to zero when not given.
 */
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity.Events {

  public struct CCMinigameEvent {

    public CCMinigameEvent(string minigameId, int minigamePoints = 0) {
      MinigameId = minigameId;
      MinigamePoints = minigamePoints;
    }

    public string MinigameId { get; private set; }

    public int MinigamePoints { get; private set; }

  }

}
