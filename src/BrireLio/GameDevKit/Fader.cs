/*
 * Fades a full-screen image and loads scenes in queued order, on one instance that survives scene
 * loads. Each chain call adds a coroutine to the queue. A call made while idle starts RunSteps,
 * which drains the queue one step at a time, so steps added during a run join that run. A second
 * Fader that wakes while one already exists destroys its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace BrireLio.GameDevKit
{
    /// <summary>
    /// FadeIn, LoadLevel and FadeOut queue steps and return the Fader, so a chain of them runs one
    /// step after another on game time.
    /// </summary>
    public class Fader : MonoBehaviour
    {
        public static Fader Instance { get; private set; }

        public Image FadeImage;

        private Queue<IEnumerator> Steps = new Queue<IEnumerator>();
        private bool Running;

        private void Awake()
        {
            if (Instance != null)
            {
                DestroyImmediate(gameObject);
                return;
            }
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        //-----Chain-----
        public Fader FadeIn(float seconds)
        {
            return AddStep(Fade(0f, 1f, seconds));
        }

        public Fader LoadLevel(string name)
        {
            return AddStep(Load(name));
        }

        public Fader FadeOut(float seconds)
        {
            return AddStep(Fade(1f, 0f, seconds));
        }

        private Fader AddStep(IEnumerator step)
        {
            Steps.Enqueue(step);
            if (!Running)
            {
                Running = true;
                StartCoroutine(RunSteps());
            }
            return this;
        }

        //-----Steps-----
        private IEnumerator RunSteps()
        {
            while (Steps.Count > 0)
            {
                IEnumerator step = Steps.Dequeue();
                while (step.MoveNext())
                {
                    yield return step.Current;
                }
            }
            // Running is cleared only once the queue is empty, so AddStep never starts a second
            // runner while steps remain.
            Running = false;
        }

        private IEnumerator Fade(float from, float to, float seconds)
        {
            Color color = FadeImage.color;
            for (float t = 0f; t < seconds; t += Time.deltaTime)
            {
                // The alpha moves linearly: a fade from 0 to 1 over 1.5 s is at 0.5 when t is
                // 0.75. The set after the loop lands exactly on the target, and with 0 seconds it
                // jumps there at once.
                color.a = from + (to - from) * t / seconds;
                FadeImage.color = color;
                yield return null;
            }
            color.a = to;
            FadeImage.color = color;
        }

        private IEnumerator Load(string name)
        {
            SceneManager.LoadScene(name);
            yield return null;
        }
    }
}
