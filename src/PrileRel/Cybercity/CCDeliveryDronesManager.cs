/*
 * Spawns a new DeliveryDrone instance for each call and hands it the pack. If the prefab lacks
 * CCDeliveryDrone, the spawned object stays in the scene without delivering anything.
 */
using UnityEngine;

namespace PrileRel.Cybercity
{
	public class CCDeliveryDronesManager : MonoBehaviour
	{
		[SerializeField] private GameObject DeliveryDrone;

		public void ShipNewDelivery(GameObject pack)
		{
			GameObject goNewDroneDelivery = Object.Instantiate<GameObject>(DeliveryDrone);
			CCDeliveryDrone droneDelevery = goNewDroneDelivery.GetComponent<CCDeliveryDrone>();

			if(droneDelevery == null) {
				return;
			}

			droneDelevery.Deliver(pack);
		}

	}
}
