/*
 * Declares one callback, UpdateLog, through which implementers are handed a Line.
 */
namespace Assets.Scripts.Application.Logging
{
    public interface LoggerObserver
    {
        void UpdateLog(Line line);
    }
}
