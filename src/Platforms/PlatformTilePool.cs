/*
 * Growable pool of tile objects. Awake stores the instance and creates startPoolSize inactive
 * tiles. Get hands out any tile not active in the hierarchy, or makes a new one. Callers free a
 * tile by deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Application;

namespace Assets.Scripts.Platforms
{

    public class PlatformTilePool : MonoBehaviour
    {

        public static PlatformTilePool instance;

        public GameObject prefab;
        public int startPoolSize;

        private List<GameObject> pool;

        void Awake()
        {
            instance = this;

            pool = new List<GameObject>();
            for (int i = 0; i < startPoolSize; i++)
                AddNewTile().SetActive(false);
        }

        public GameObject Get()
        {
            GameObject tile;
            // activeInHierarchy also counts a tile under an inactive platform as free, so such
            // tiles can be taken. An empty pool always makes a new tile.
            if (pool.All(g => g.activeInHierarchy))
            {
                tile = AddNewTile();
            }
            else
            {
                tile = pool.Find(g => !g.activeInHierarchy);
            }

            tile.SetActive(true);

            return tile;
        }

        private GameObject AddNewTile()
        {
			var obj = (GameObject)Instantiate(prefab);
			obj.transform.parent = GlobalParent.GetSubParent("Tile Pool");

            pool.Add(obj);
            return obj;
        }

    }

}
