// Stand-in for Unity Standard Assets' CrossPlatformInputManager: a device with no virtual sticks, every axis reads 0.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return 0f; }
    }
}
