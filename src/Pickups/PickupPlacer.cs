/*
 * Rolls for at most one pickup each time the component is enabled, places it at a random offset
 * from this object and makes it follow, and destroys it again on disable.
 */
using UnityEngine;
using Assets.Scripts.Utilities;

namespace Assets.Scripts.Pickups
{

	[System.Serializable]
	public class PickupProperties
	{
		public float spawnChance;
		public GameObject prefab;
	}

	public class PickupPlacer : MonoBehaviour
	{

		public PickupProperties[] pickups;

		public MinMaxSlider height = new MinMaxSlider(1f, 5f, 0f, 10f);

		private Pickup pickup;

		public void OnEnable()
		{
			TryRandom();
		}

		public void OnDisable()
		{
			if (pickup != null)
			{
				Destroy(pickup.gameObject);
			}
		}

		private void TryRandom()
		{
			foreach (var item in pickups)
			{
				// Entries roll in array order and the first success wins. With chances 0.5 and
				// 0.5, the first spawns half the time, the second a quarter of the time, and none
				// a quarter.
				if (Random.Range(0, 1f) <= item.spawnChance)
				{
					var obj = Instantiate(item.prefab) as GameObject;
					if (obj == null)
						throw new System.NullReferenceException("Unable to instantiate pickup prefab");

					pickup = obj.GetComponent<Pickup>();
					if (pickup == null)
						throw new MissingComponentException("No Pickup found");

					SetupPickup();

					return;
				}
			}
		}

		private void SetupPickup()
		{
			float x = Random.Range(0, transform.localScale.x);
			float y = Random.Range(height.minValue, height.maxValue);

			pickup.transform.position = transform.position + new Vector3(x, y);
			pickup.AssignFollow(transform);
		}

	}
}
