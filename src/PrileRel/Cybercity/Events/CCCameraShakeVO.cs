using System;

namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// A shake of the live camera; amplitudeGrain scales its strength.
  /// </summary>
  [Serializable]
  public class CCCameraShakeVO {

    public CCCameraShakeType shakeType;

    public float amplitudeGrain;

  }

}
