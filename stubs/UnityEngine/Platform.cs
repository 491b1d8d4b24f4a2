// Stand-in for the Unity engine, written from the scripts' calls to let them run outside Unity;
// it is not Unity's code. Time, input and the device, which the host sets.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame's time, as the host gives it to Engine.Frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The mouse and the accelerometer of a device that is not here: the host sets them, the mouse
    /// in world units.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }

        public static Vector3 acceleration { get; set; }
    }

    public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

    public enum SystemLanguage { Belarusian, English, Russian, Ukrainian, Unknown }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Read from the current UI culture, so that LANG=ru_RU.UTF-8 gives Russian.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    /// <summary>
    /// The Java bridge of an Android device, with no Java VM here: fields hold what was kept under
    /// their names, and calls are recorded and answer what was kept for their method. Off Android
    /// there is no bridge, and making an object throws.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        readonly Dictionary<string, object> results = new Dictionary<string, object>();

        /// <summary>
        /// The host's side: the names of the methods called, in order.
        /// </summary>
        public readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android)
                throw new System.InvalidOperationException("No Java VM off Android: " + className);
        }

        /// <summary>
        /// A field of object type that holds nothing yet gets a new object, kept for later gets.
        /// </summary>
        public T Get<T>(string fieldName)
        {
            if (!fields.TryGetValue(fieldName, out var value))
            {
                if (typeof(T) != typeof(AndroidJavaObject))
                    return default(T);
                fields[fieldName] = value = new AndroidJavaObject(fieldName);
            }
            return (T)value;
        }

        public T GetStatic<T>(string fieldName) => Get<T>(fieldName);

        public void Call(string methodName, params object[] args) => calls.Add(methodName);

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName);
            return results.TryGetValue(methodName, out var value) ? (T)value : default(T);
        }

        /// <summary>
        /// The host's side: keeps what later calls of the method answer.
        /// </summary>
        public void Answer(string methodName, object value) => results[methodName] = value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
