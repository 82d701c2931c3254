// Engine stand-in: Java calls on Android. The stand-in runs as a desktop player, where no Java is there:
// objects are made without effect and every call answers with the default value of its type, except that a
// call answering a Java object gives an empty one (so chained calls go on), and android.util.DisplayMetrics
// reads the desktop's screen: the window's size in pixels at 96 dpi.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private const float DesktopDpi = 96f;
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => Answer<ReturnType>();
        public FieldType Get<FieldType>(string fieldName) => className == "android.util.DisplayMetrics" ? Metric<FieldType>(fieldName) : default(FieldType);
        public FieldType GetStatic<FieldType>(string fieldName) => Answer<FieldType>();
        public void Dispose() { }

        private static T Answer<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T);

        private static T Metric<T>(string fieldName)
        {
            float value = fieldName == "widthPixels" ? Screen.width : fieldName == "heightPixels" ? Screen.height : fieldName.EndsWith("dpi", StringComparison.OrdinalIgnoreCase) ? DesktopDpi : 0f;
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
