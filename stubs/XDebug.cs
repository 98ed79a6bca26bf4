// Stand-in for the ExtendedUnityEngine logging helper (not the library), written from its callers.
namespace ExtendedUnityEngine
{
    public static class XDebug
    {
        /// <summary>Logs the message between the decorations, marked red.</summary>
        public static void LogRed(string message, string decoration)
        {
            UnityEngine.Debug.Log("<color=red>" + decoration + " " + message + " " + decoration + "</color>");
        }
    }
}
