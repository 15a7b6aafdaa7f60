using Assets.Scripts.UI.Framework;

namespace Assets.Scripts.UI.Actions
{
	/// <summary>
	/// Hears the events of the button that a <see cref="Subject"/> is on.
	/// </summary>
	public interface ButtonObserver
	{
		void Clicked(Button button);
		void MouseEnter(Button button);
		void MouseExit(Button button);
	}
}
