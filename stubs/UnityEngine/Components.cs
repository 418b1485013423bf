// Stand-in for the Unity engine's AudioSource (PlayOneShot only records), Animator (Play only
// records), ParticleSystem and CanvasGroup. No sound or picture is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip lastClipPlayed;

        public void PlayOneShot(AudioClip clip) { lastClipPlayed = clip; }
    }

    public class Animator : Behaviour
    {
        public string playedState;

        public void Play(string sStateName) { playedState = sStateName; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
