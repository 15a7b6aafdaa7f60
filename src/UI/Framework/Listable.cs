using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
	/// <summary>
	/// An item that an <see cref="ItemList"/> shows by its icon and name.
	/// </summary>
	public interface Listable
	{
		Color GetIconTint();
		Texture2D GetIcon();
		string GetName();
	}

	/// <summary>
	/// An item that a <see cref="SelfDrawingItemList"/> lets draw itself.
	/// </summary>
	public interface SelfDrawingListable
	{
		void Start();
		void Draw();
	}
}
