/*
 * Plays the assigned clip each time the object is enabled and, once Length seconds have passed,
 * stops it and hands the object to AssetMgr's Recover.
 */
using UnityEngine;

namespace ValsaTor
{
    public class AudioController : MonoBehaviour
    {
        public AudioClip clip;
        private AudioSource source;
        public bool IsLoop;
        [Header("音效播放时间，非循环可不配(启用默认时间)")]
        public float Length;

        private float t;
        void Awake()
        {
            source = GetComponent<AudioSource>();
            source.clip = clip;
            if (!IsLoop)
            {
                // Non-looping sounds always use the clip's own duration, overriding any Length set
                // in the Inspector.
                Length = clip.length;
            }
        }

        void OnEnable()
        {
            t = 0;
            source.Play();
        }

        void Update()
        {
            // A looping sound whose Length is zero or below never stops on its own.
            if (Length <= 0)
            {
                return;
            }
            t += Time.deltaTime;
            if (t >= Length)
            {
                Dispose();
            }
        }
        private void Dispose()
        {
            source.Stop();

            IManager<AssetMgr>.Instance.Recover(gameObject);
        }
    }
}
