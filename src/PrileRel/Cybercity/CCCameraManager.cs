using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Handles the level's virtual cameras; PlayerFollower is the transform that follows the player.
    /// </summary>
    public class CCCameraManager : Singleton<CCCameraManager>
    {
        public Transform PlayerFollower;
    }
}
