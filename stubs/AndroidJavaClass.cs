// Stand-in for Unity's Java bridge, here to the ad SDK ("org.roid.sharp.ILBridge"): there is no
// ad service, so CallStatic does nothing and CallStatic<T> returns the default (no rewarded ad).
namespace UnityEngine
{
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
    }
}
