// Stand-in for the engine's bridge to the Android device (AndroidJavaClass, AndroidJavaObject): there
// is no device. Each object records what it is handed, calls that return an object return it (as an
// Intent's setters do), and startActivity prints what it was handed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private string m_className;
        private List<string> m_calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : string.Empty);
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
                Debug.Log("[device] startActivity " + args[0]);
            else
                Call<AndroidJavaObject>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args) where T : class
        {
            m_calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            return this as T;
        }

        public T CallStatic<T>(string methodName, params object[] args) where T : class
        {
            return new AndroidJavaObject(m_className + "." + methodName, args) as T;
        }

        public T GetStatic<T>(string fieldName) where T : class
        {
            string name = m_className + "." + fieldName;
            return typeof(T) == typeof(string) ? name as T : new AndroidJavaObject(name) as T;
        }

        public override string ToString()
        {
            return m_className + (m_calls.Count > 0 ? " { " + string.Join("; ", m_calls) + " }" : string.Empty);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
