/*
 * Holds the battle music's source so that it can be paused.
 */
using UnityEngine;

namespace BrireLio.GameDevKit
{
    public class GameController : MonoBehaviour
    {
        public AudioSource Music;

        public void PauseAudio()
        {
            Music.Pause();
        }
    }
}
