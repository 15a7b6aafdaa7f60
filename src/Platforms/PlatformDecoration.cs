/*
 * Scatters a random number of decoration sprites along a platform once, in Start, using the
 * platform's Length at that moment.
 */
using UnityEngine;

namespace Assets.Scripts.Platforms
{
	public class PlatformDecoration : MonoBehaviour
	{

		public GameObject tilePrefab;
		public Sprite[] sprites;

		public float minCountPerUnit, maxCountPerUnit;

		public int orderInLayer;

		public Transform parent;

		public float height = 0.5f;

		void Start()
		{
			var platform = GetComponent<Platform>();
			var length = platform.Length;

			int min = Mathf.RoundToInt(minCountPerUnit * length),
				max = Mathf.RoundToInt(maxCountPerUnit * length);

			// The integer Random.Range excludes its upper bound, hence max + 1. Rates of 0.5 and 1
			// per unit on length 4 give 2 to 4 decorations.
			int count = Random.Range(min, max + 1);

			for (int i = 0; i < count; i++)
			{
				var obj = (GameObject)Instantiate(tilePrefab);
				var sprite = sprites[Random.Range(0, sprites.Length)];

				var renderer = obj.GetComponent<SpriteRenderer>();
				renderer.sprite = sprite;
				renderer.sortingOrder = orderInLayer;
				obj.transform.parent = parent;
				obj.transform.localPosition = new Vector2(Random.Range(0, length - sprite.bounds.size.x), height);
			}
		}

	}
}
