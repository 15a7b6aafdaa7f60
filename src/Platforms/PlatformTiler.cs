using System.Collections.Generic;
using UnityEngine;

using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Platforms
{

	/// <summary>
	/// Rebuilds a platform's sprite tiles whenever PlatformGenerated reaches target. Tiles come
	/// from PlatformTilePool and are parented here at one unit per tile.
	/// </summary>
	public class PlatformTiler : MonoBehaviour, EventListener<PlatformGenerated>
	{

		public Sprite leftTile;
		public Sprite centreTile;
		public Sprite rightTile;

		public GameObject target;

		private readonly List<GameObject> tiles = new List<GameObject>();

		void Awake()
		{
			EventManager.RegisterListener(this, target);
		}

		public void HandleEvent(PlatformGenerated evt)
		{
			int i = 0;

			// Frees the tiles of the last load that no other platform has taken since.
			foreach (var old in tiles)
				if (old.transform.parent == transform)
					old.SetActive(false);
			tiles.Clear();

			// Start Tile
			LoadTile(i++, leftTile);

			// Middle Tiles
			while (i < evt.Length - 1)
			{
				LoadTile(i++, centreTile);
			}

			// End Tile
			LoadTile(i, rightTile);
		}

		private void LoadTile(int position, Sprite sprite)
		{
			var tile = PlatformTilePool.instance.Get();
			tile.GetComponent<SpriteRenderer>().sprite = sprite;

			// The release check at the start of HandleEvent relies on this reparenting.
			tile.transform.parent = transform;
			tile.transform.localPosition = new Vector2(position, 0);
			tiles.Add(tile);
		}

	}

}
