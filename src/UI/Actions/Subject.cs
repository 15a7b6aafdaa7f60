/*
 * Button action that forwards each activation to every registered observer. It calls the observer
 * method that matches the action's bEvent and passes along the Button on the same object.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Attributes;
using Assets.Scripts.UI.Framework;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// Alerts all <see cref="ButtonObserver">observers</see> when the button is activated.
    /// </summary>
    [MonoDoc("Alerts all observers when the button is activated.")]
	public class Subject : ButtonAction {
		private List<ButtonObserver> observers;
		private Button button;

		void Start() {
		    // AddObserver or RemoveObserver may run before Start, so the list is created here only
		    // if it is still null.
		    if (observers == null) {
		        observers = new List<ButtonObserver>();
		    }

		    this.button = GetComponent<Button>();
		}

		public override void Preform() {
			foreach (ButtonObserver obs in observers) {
			    switch (bEvent) {
			        case ButtonEvent.MOUSE_CLICK:
			            obs.Clicked(this.button);
			            break;
			        case ButtonEvent.MOUSE_ENTER:
			            obs.MouseEnter(this.button);
			            break;
			        case ButtonEvent.MOUSE_EXIT:
			            obs.MouseExit(this.button);
			            break;
			        default:
			            // An unrecognised bEvent throws only when at least one observer is
			            // registered.
			            throw new ArgumentOutOfRangeException();
			    }
			}
		}

		public void AddObserver(ButtonObserver observer) {
            if (observers == null) {
                observers = new List<ButtonObserver>();
            }
			observers.Add (observer);
		}

		public void RemoveObserver(ButtonObserver observer) {
            if (observers == null) {
                observers = new List<ButtonObserver>();
            }
			observers.Remove (observer);
		}
	}

}
