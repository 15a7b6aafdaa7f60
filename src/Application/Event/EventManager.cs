using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Application.Logging;
using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.Application.Event
{
	/// <summary>
	/// Manages the event system. See XML docs for more details.
	/// </summary>
	[MonoDoc("Manages the event system. See XML docs for more details.")]
	public class EventManager : MonoBehaviour
	{
		/// <summary>
		/// Maps each event type to its listeners, with at most one entry per subject. The table is
		/// created in Awake, so the static methods require an EventManager to have woken first.
		/// Each Awake replaces the table.
		/// </summary>
		private static Dictionary<Type, List<Listener>> eventListenerByType;


		#region Event trigger interface


		/// <summary>
		/// Triggers the specified event to all registered listeners.
		/// </summary>
		/// <param name="evt"> The event to trigger to all listeners.</param>
		public static void Trigger<T>(T evt) where T : GameEvent
		{
			PrivateTrigger(evt, null, null);
		}


		/// <summary>
		/// Triggers the specified event to all registered listeners.
		/// </summary>
		/// <param name="evt"> The event to trigger to all listeners.</param>
		/// <param name="dontCallSelf"> An eventListener instance that should not be notified. Primarily used to avoid recursion.</param>
		public static void Trigger<T>(T evt, IEventListener dontCallSelf) where T : GameEvent
		{
			PrivateTrigger(evt, null, dontCallSelf);
		}


		/// <summary>
		/// Triggers the specified event to all registered listeners listening for the given context.
		/// </summary>
		/// <param name="evt"> The event to trigger to all listeners.</param>
		/// <param name="context"> The context that pertains to this event.</param>
		public static void Trigger<T>(T evt, object context) where T : GameEvent
		{
			if (context == null)
			{
				Logger.Info("Trigger provided a null context - too many events may be called");
			}

			PrivateTrigger(evt, context, null);
		}


		/// <summary>
		/// Triggers the specified event to all registered listeners listening for the given context.
		/// </summary>
		/// <param name="evt"> The event to trigger to all listeners.</param>
		/// <param name="context"> The context that pertains to this event.</param>
		/// <param name="dontCallSelf"> An eventListener instance that should not be notified. Primarily used to avoid recursion.</param>
		public static void Trigger<T>(T evt, object context, IEventListener dontCallSelf) where T : GameEvent
		{
			if (context == null)
			{
				Logger.Info("Trigger provided a null context - too many events may be called");
			}

			PrivateTrigger(evt, context, dontCallSelf);
		}


		/// <summary>
		/// Provides a private logic to operate the different cases of the trigger interface.
		/// </summary>
		/// <param name="evt"> The event to trigger to all listeners.</param>
		/// <param name="context"> The context that pertains to this event.</param>
		/// <param name="dontCallSelf"> An eventListener instance that should not be notified. Primarily used to avoid recursion.</param>
		private static void PrivateTrigger<T>(T evt, object context, IEventListener dontCallSelf) where T : GameEvent
		{
			// The lookup uses the runtime type, so a derived event does not reach listeners
			// registered only for its base type.
			EnsureContains(evt.GetType());
			List<Listener> listeners = eventListenerByType[evt.GetType()];

			// Make a mutable copy of the immutable list passed in so we can trigger on self.
			List<Listener> _listeners = new List<Listener>(listeners);

			// The copy lets handlers register or unregister during dispatch without invalidating
			// this loop. Such changes take effect from the next trigger.
			foreach (Listener listener in _listeners)
			{
				// If the listener requested we don't call self, make sure we don't
				if (listener.Subject == dontCallSelf)
				{
					continue;
				}

				if (!CheckContextMatch(listener.Contexts, context))
				{
					continue;
				}

				// A listener stored under this type that does not implement EventListener for the
				// static T is skipped silently.
				EventListener<T> evtListener = listener.Subject as EventListener<T>;
				if (evtListener == null)
					continue;
				evtListener.HandleEvent(evt);
			}
		}


        /// <summary>
        /// Initializes the event manager.
        /// </summary>
        private void Awake()
        {
            eventListenerByType = new Dictionary<Type, List<Listener>>();
        }


        /// <summary>
        /// Determines whether the specified context is in the list of valid contexts. This is the rules checker for this event manager.
        /// </summary>
        /// <param name="contexts">The list of valid contexts..</param>
        /// <param name="target">The context being tested.</param>
        /// <returns>Whether or not this context was found in the permitted contexts.</returns>
        private static bool CheckContextMatch(List<object> contexts, object target)
		{
			// An empty context list marks an unconditional listener, which hears every trigger,
			// with or without a context.
			if (contexts.Count < 1)
			{
				return true;
			}

			// Context-bound listeners never hear context-free triggers.
			if (target == null)
			{
				return false;
			}

			return contexts.Contains(target);
		}


		#endregion



		#region Event listen interface



		/// <summary>
		/// Registers an EventListener instance with this event manager, unconditionally.
		/// </summary>
		/// <param name="subject">The subject.</param>
		public static void RegisterListener<T>(EventListener<T> subject) where T : GameEvent
		{
			PrivateRegisterListener(subject, null);
		}
		


		/// <summary>
		/// Registers an EventListener instance with this event manager, conditional on the given context.
		/// </summary>
		/// <param name="subject">The subject.</param>
		/// <param name="context">The context.</param>
		public static void RegisterListener<T>(EventListener<T> subject, object context) where T : GameEvent
		{
			if (context == null)
			{
				Logger.Warning("EventListener provided a null context - too many events may be listened for");
			}

			PrivateRegisterListener(subject, context);
		}


		/// <summary>
		/// Register an event listener, either for a certain context or unconditionally.
		/// </summary>
		/// <param name="subject">The EventListener to register.</param>
		/// <param name="context">The context to register for. May be null for no context.</param>
		private static void PrivateRegisterListener<T>(EventListener<T> subject, object context) where T : GameEvent
		{
			EnsureContains(typeof(T));
			List<Listener> listeners = eventListenerByType[typeof(T)];
			// Registering the same subject again merges the context into its existing entry rather
			// than adding a duplicate. A null context changes nothing, so a context-bound listener
			// cannot become unconditional again.
			foreach (Listener listener in from listener in listeners where listener.Subject == subject select listener)
			{
				if (context != null && !listener.Contexts.Contains(context))
				{
					listener.Contexts.Add(context);
				}
				return;
			}

			List<object> ctxts = new List<object>();
			if (context != null)
			{
				ctxts.Add(context);
			}
			listeners.Add(new Listener(subject, ctxts));
		}


		/// <summary>
		/// Unregister an event listener.
		/// </summary>
		/// <param name="subject">The listener to unregister.</param>
		public static void UnregisterListener<T>(EventListener<T> subject) where T : GameEvent
		{
			List<Listener> listeners;
			// A type that was never registered or triggered has no entry, so there is nothing to
			// remove.
			if (!eventListenerByType.TryGetValue(typeof(T), out listeners) || listeners == null)
			{
				return;
			}

			foreach (Listener l in listeners)
			{
				if (l.Subject == subject)
				{
					// The whole entry goes, including all its contexts. Returning right away ends
					// the loop before the enumerator sees the modified list.
					listeners.Remove(l);
					return;
				}
			}
		}



		#endregion



		#region Internal utility functions



        /// <summary>
        /// Ensures that the current event has been registered to this manager before.
        /// </summary>
        private static void EnsureContains(Type type)
		{
			if (!eventListenerByType.ContainsKey(type))
			{
				// Entries are created lazily, so triggering an event nobody registered for just
				// iterates an empty list.
				eventListenerByType.Add(type, new List<Listener>());
			}
		}



		#endregion
	}



	/// <summary>
	/// Stores information about an EventListener and whatever contexts it's listening for.
	/// </summary>
	internal class Listener
	{
		public Listener(IEventListener eventListener, List<object> contexts)
		{
			Subject = eventListener;
			// The list is stored by reference, and later registrations add contexts to it in
			// place.
			Contexts = contexts;
		}

		public IEventListener Subject { get; private set; }
		public List<object> Contexts { get; private set; }
	}
}
