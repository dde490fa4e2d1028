// Stand-in for Firebase Analytics: there is no analytics service here, so LogEvent prints the event.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, double parameterValue) =>
            Console.WriteLine($"analytics: {name} {parameterName}={parameterValue}");
    }
}
