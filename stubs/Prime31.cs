// Stand-in for Prime31 SpriteLightKit: the image effect is only switched on and off (Behaviour.enabled).
namespace Prime31
{
    public class SpriteLightKitImageEffect : UnityEngine.MonoBehaviour { }
}
