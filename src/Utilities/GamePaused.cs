/*
 * An empty GameEvent subclass; its type alone identifies the event.
 */
using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Utilities {
    public class GamePaused : GameEvent {
    }
}
