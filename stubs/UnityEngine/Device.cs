// Stand-in for the device: Input.location (GAME_LOCATION), Handheld's activity indicator and the Android
// activity (AndroidJavaClass/AndroidJavaObject) whose purchase calls answer the NativeManager object next frame.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Input
    {
        public static LocationService location { get; internal set; } = new LocationService();
    }

    public struct LocationInfo
    {
        public float latitude, longitude;
    }

    public class LocationService
    {
        LocationServiceStatus mStatus = LocationServiceStatus.Stopped;
        LocationInfo mData;

        // The one place that reads GAME_LOCATION ("latitude,longitude"; empty: switched off).
        static string Setting() { return Environment.GetEnvironmentVariable("GAME_LOCATION"); }

        public bool isEnabledByUser { get { return !string.IsNullOrEmpty(Setting()); } }
        public LocationServiceStatus status { get { return mStatus; } }
        public LocationInfo lastData { get { return mData; } }

        public void Start() { Start(10f, 10f); }

        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            string s = Setting();
            string[] parts = (s ?? "").Split(',');
            float lat, lon;
            if (parts.Length == 2
                && float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                && float.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
            {
                mData = new LocationInfo { latitude = lat, longitude = lon };
                mStatus = LocationServiceStatus.Running;
            }
            else mStatus = LocationServiceStatus.Failed;
        }

        public void Stop() { mStatus = LocationServiceStatus.Stopped; }
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Debug.Log("Handheld.SetActivityIndicatorStyle: " + style); }
        public static void StartActivityIndicator() { Debug.Log("Handheld.StartActivityIndicator"); }
        public static void StopActivityIndicator() { Debug.Log("Handheld.StopActivityIndicator"); }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal static bool paid;

        // Tests only: the next purchase calls answer as paid.
        public static void SetPaidForTest(bool value) { paid = value; }

        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject.Call: " + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
            if (methodName == "SnowFish_U2N_1" && args != null && args.Length > 0 && args[0] is int && (int)args[0] == 3)
            {
                bool ok = paid;
                string answer = ok ? "SnowFish_PurchaseSuccess" : "SnowFish_PurchaseFailed";
                Engine.deviceAnswers.Add(() =>
                {
                    GameObject native = GameObject.Find("NativeManager");
                    if (native == null) Debug.LogWarning("AndroidJavaObject: no NativeManager for " + answer);
                    else native.SendMessage(answer, ok ? "paid" : "cancelled");
                });
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
