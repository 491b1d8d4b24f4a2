// Stand-in for the Unity engine, written from the scripts' calls to let them run outside Unity;
// it is not Unity's code. Events wired by the scene, and the namespaces that the scripts import
// without using anything in them (UnityEngine.Advertisements is the ads service, not rebuilt):
// each holds one internal placeholder, as a namespace with no type does not reach the scripts.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;

        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.Advertisements
{
    internal static class Placeholder
    {
    }
}
