// Stand-in for Standard Assets' Blur image effect: a component that is only switched on and off.
namespace UnityStandardAssets.ImageEffects {
    public class Blur : UnityEngine.MonoBehaviour { }
}
