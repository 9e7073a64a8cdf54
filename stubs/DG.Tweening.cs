// Stand-in for DOTween (DG.Tweening), which no registry serves: only the AudioSource fade that the music calls,
// stepped by the Unity stand-in's frames.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Returns nothing, unlike DOTween's DOFade, which returns a Tweener.
        /// </summary>
        public static void DOFade(this AudioSource target, float endValue, float duration)
        {
            AudioFade fade = target.gameObject.AddComponent<AudioFade>();
            fade.target = target;
            fade.startValue = target.volume;
            fade.endValue = endValue;
            fade.duration = duration;
        }
    }

    public class AudioFade : MonoBehaviour
    {
        public AudioSource target;
        public float startValue;
        public float endValue;
        public float duration;
        public float elapsed;

        void Update()
        {
            if (elapsed >= duration) return;
            elapsed += Time.deltaTime;
            target.volume = elapsed >= duration ? endValue : startValue + (endValue - startValue) * elapsed / duration;
        }
    }
}
