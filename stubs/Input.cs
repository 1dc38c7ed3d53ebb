// Stand-in for the Unity engine's input: the legacy Input Manager, the cursor and the Input System
// actions. The host feeds them: an axis or action value holds until changed, and a press counts in
// the next frame only. A disabled InputActionAsset reads zero and false.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { Escape, Mouse0 }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());

        /// <summary>Host side: holds an axis at a value.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Host side: a button, or a key by its KeyCode name, is down in the next frame.</summary>
        public static void Press(string buttonOrKey) => pressed.Add(buttonOrKey);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        internal static void Reset()
        {
            axes.Clear();
            pressed.Clear();
            down.Clear();
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputActionAsset : ScriptableObject
    {
        private readonly List<InputActionMap> maps = new List<InputActionMap>();
        internal bool enabled;

        /// <summary>Reads the maps and their actions from an actions file.</summary>
        public static InputActionAsset FromJson(string json)
        {
            var asset = CreateInstance<InputActionAsset>();
            using var document = JsonDocument.Parse(json);
            foreach (var m in document.RootElement.GetProperty("maps").EnumerateArray())
            {
                var map = new InputActionMap { name = m.GetProperty("name").GetString() };
                foreach (var a in m.GetProperty("actions").EnumerateArray())
                    map.actions.Add(new InputAction { name = a.GetProperty("name").GetString(), asset = asset });
                asset.maps.Add(map);
            }
            return asset;
        }

        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public InputActionMap FindActionMap(string nameOrId) => maps.Find(m => m.name == nameOrId);
    }

    public class InputActionMap
    {
        internal readonly List<InputAction> actions = new List<InputAction>();
        public string name { get; internal set; }
        public InputAction FindAction(string nameOrId) => actions.Find(a => a.name == nameOrId);
    }

    public class InputAction
    {
        internal InputActionAsset asset;
        private Vector2 value;
        private int pressedFrame = -1;

        public string name { get; internal set; }
        public T ReadValue<T>() where T : struct => asset.enabled ? (T)(object)value : default;
        public bool WasPressedThisFrame() => asset.enabled && pressedFrame == Host.frame;

        /// <summary>Host side: holds the action at a value.</summary>
        public void Feed(Vector2 value) => this.value = value;

        /// <summary>Host side: the action is pressed in the next frame.</summary>
        public void Press() => pressedFrame = Host.frame + 1;
    }
}
