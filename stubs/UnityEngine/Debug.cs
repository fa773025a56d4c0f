// Stand-in for UnityEngine.Debug and its logger, written from the game's use: messages go to standard output
// (Stubs.Engine.Out) while Debug.unityLogger.logEnabled is on.

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }

        void Log(LogType logType, object message);
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;

        public void Log(LogType logType, object message)
        {
            if (!logEnabled)
            {
                return;
            }
            string prefix = logType == LogType.Log ? "" : logType + ": ";
            Stubs.Engine.Out.WriteLine(prefix + (message ?? "Null"));
        }
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            unityLogger.Log(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            unityLogger.Log(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            unityLogger.Log(LogType.Error, message);
        }
    }
}
