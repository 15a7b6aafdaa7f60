using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Application;
using UnityEngine;

namespace Assets.Scripts.Utilities.Pool
{
	/// <summary>
	/// Keeps Poolable objects for reuse. Objects that report they are not active are deactivated
	/// at most every updateTime seconds.
	/// </summary>
	public class Pool<T> where T : Poolable
	{
		private readonly List<T> objects = new List<T>();
		private readonly float updateTime;
		private readonly bool parent;
		private readonly string name;
		private float lastUpdate = float.NegativeInfinity;

		public Pool(float updateTime, bool parent, string name)
		{
			this.updateTime = updateTime;
			this.parent = parent;
			this.name = name;
		}

		public int ActiveObjects
		{
			get
			{
				Refresh();
				return objects.Count(o => o.IsActive());
			}
		}

		public void AddObject(T obj)
		{
			obj.Deactivate();
			if (parent)
			{
				obj.GetTransform().parent = GlobalParent.GetSubParent(name);
			}
			objects.Add(obj);
		}

		/// <summary>
		/// Sets up an object that is not in use again as a new one and returns it.
		/// </summary>
		public T LoadActiveObject()
		{
			Refresh();
			T obj = objects.First(o => !o.IsActive());
			obj.Deactivate();
			obj.Activate();
			return obj;
		}

		private void Refresh()
		{
			if (Time.time - lastUpdate < updateTime)
			{
				return;
			}
			lastUpdate = Time.time;

			foreach (T obj in objects.Where(o => !o.IsActive()))
			{
				obj.Deactivate();
			}
		}
	}
}
