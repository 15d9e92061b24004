using System;
using Cinemachine;
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// What EnableCamera switches to: the Custom camera given here (following the player when
  /// followPlayer) or the main one; targets are the transforms the camera frames.
  /// </summary>
  [Serializable]
  public class CCCameraEventVO {

    public CCCameraType type;

    public CinemachineVirtualCamera customCamera;

    public bool followPlayer;

    public Transform[] targets;

  }

}
