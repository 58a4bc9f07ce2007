// A stand-in for the Unity engine, not Unity's code: renderers, camera, sound, animation and
// navigation components, plain: what they show or play is set by the scene.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        bool visible = true;

        // Set by the scene; a change is told to the scripts on the renderer's own object, as Unity does.
        public bool isVisible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                gameObject.SendMessage(value ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Plays for its clip's length after Play, until Stop.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double playedAt = double.NegativeInfinity;

        public void Play() => playedAt = Engine.time;
        public void Stop() => playedAt = double.NegativeInfinity;
        public bool isPlaying => clip != null && Engine.time < playedAt + clip.length;
    }

    public class Animator : Behaviour { }

    public class NavMeshAgent : Behaviour { }

    public class NavMeshObstacle : Behaviour { }
}
