/*
 * Plays one-shot victory, defeat and coin clips through a single AudioSource that is kept across
 * scene loads; callers reach it through the static Instance, which the first Awake sets.
 */
using UnityEngine;

namespace BrireLio.GameDevKit
{
    public class SFXController : MonoBehaviour
    {
        public static SFXController Instance { get; private set; }

        public AudioSource Audio;
        public AudioClip VictorySound;
        public AudioClip DefeatSound;
        public AudioClip CoinsSound;

        private void Awake()
        {
            // A later copy, such as one in a scene loaded afterwards, removes its whole object at
            // once, so Instance keeps pointing at the first one.
            if (Instance != null)
            {
                DestroyImmediate(gameObject);
                return;
            }
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void PlayVictorySound()
        {
            Audio.PlayOneShot(VictorySound);
        }

        public void PlayDefeatSound()
        {
            Audio.PlayOneShot(DefeatSound);
        }

        public void CoinsPurchased()
        {
            Audio.PlayOneShot(CoinsSound);
        }
    }
}
