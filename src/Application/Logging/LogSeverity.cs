/*
 * Lists log severity levels from INFO to ERROR, plus NOT_SHOWN.
 */
namespace Assets.Scripts.Application.Logging
{
    public enum LogSeverity
    {
        INFO,
        WARNING,
        ERROR,
        NOT_SHOWN
    }
}
