// A stand-in for the Unity engine, not Unity's code: renderers, camera, sound, animation and
// navigation components, plain: what they show or play is set by the scene.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool isVisible = true;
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
