using UnityEngine;

namespace FenlaRa.SDK
{
    /// <summary>
    /// Attached to the scene's camera: Unity's messages are handed on to SDKClass, which other
    /// scripts reach through sdk.
    /// </summary>
    public class SDKCamera : MonoBehaviour
    {
        // stadia reads 0 until its setter runs, so it is set here to put the eyes apart at Start.
        public SDKClass sdk = new SDKClass { stadia = 0.032F };

        public void Start()
        {
            sdk.Start(this);
        }

        public void Update()
        {
            sdk.Update(this);
        }

        public void OnGUI()
        {
            sdk.OnGUI();
        }
    }
}
