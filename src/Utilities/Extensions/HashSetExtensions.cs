/*
 * Returns a random HashSet element by copying the set into an array and indexing it with Unity's
 * Random.Range; an empty set throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utilities.Extensions
{
	public static class HashSetExtensions
	{
		public static T SelectRandom<T>(this HashSet<T> list)
		{
			int index = UnityEngine.Random.Range(0,list.Count);
			
			T[] array = new T[list.Count];
			list.CopyTo(array);
			return array[index];
		}
	}
}
