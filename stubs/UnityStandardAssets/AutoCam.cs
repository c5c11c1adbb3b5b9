// Stand-in for Unity Standard Assets' AutoCam camera rig: a plain component (the game only declares a field of it).
namespace UnityStandardAssets.Cameras
{
    public class AutoCam : UnityEngine.MonoBehaviour { }
}
