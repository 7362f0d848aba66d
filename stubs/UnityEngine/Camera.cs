// Stand-in for UnityEngine's Camera (nothing is drawn; the render messages are sent): not the engine.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        // The image the camera would render, screen-sized, handed to OnRenderImage as its source.
        RenderTexture image;

        /// <summary>
        /// The first enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }

        /// <summary>
        /// Stand-in only, called once a frame by the frame: each enabled camera on an active
        /// GameObject sends OnPreCull, OnPostRender and OnRenderImage(source, destination) to the
        /// enabled scripts beside it. The destination is its targetTexture (null = the screen).
        /// </summary>
        internal static void RenderAll()
        {
            foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            {
                if (!cam.enabled || !cam.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (cam.image == null)
                {
                    cam.image = new RenderTexture(Screen.width, Screen.height, 24);
                }
                Send(cam, "OnPreCull");
                Send(cam, "OnPostRender");
                Send(cam, "OnRenderImage", cam.image, cam.targetTexture);
            }
        }

        static void Send(Camera cam, string message, params object[] args)
        {
            foreach (Component c in cam.gameObject.components.ToArray())
            {
                if (c.destroyed || !cam.gameObject.activeInHierarchy || (c is Behaviour b && !b.enabled))
                {
                    continue;
                }
                Messages.Call(c, message, args);
            }
        }
    }
}
