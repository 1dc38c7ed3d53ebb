// Stand-in for the rest of the Unity engine that the scripts touch: Time, Debug (prints to the
// console), the inspector attributes, UnityEvent, scene loading, PlayableDirector.time and one
// Timeline type so that its using compiles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.scene };

        /// <summary>Records the scene and removes the objects that DontDestroyOnLoad did not keep.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.scene = sceneName;
            foreach (var o in Host.objects.ToArray())
                if (!o.persistent && !o.asset && o.transform.parent is null) Object.Destroy(o);
        }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public double time;
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : ScriptableObject { }
}
