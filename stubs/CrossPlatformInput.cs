// Stand-in for the Standard Assets' CrossPlatformInputManager (joystick axes); the host sets the axes. Written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;

        // Host side.
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void Reset() { axes.Clear(); }
    }
}
