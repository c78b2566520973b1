// Stand-in for the Flurry analytics plug-in: there is no analytics service here, so an event is
// printed.
namespace Analytics
{
    public class Flurry
    {
        public static Flurry Instance { get; } = new Flurry();

        public void LogEvent(string eventName) => UnityEngine.Debug.Log("Analytics event: " + eventName);
    }
}
