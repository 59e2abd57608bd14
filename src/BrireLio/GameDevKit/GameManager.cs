using System.Collections.Generic;
using UnityEngine;

namespace BrireLio.GameDevKit
{
    /// <summary>
    /// Persistent singleton holding the mode, the level and the two teams that the battle scene
    /// spawns. The first instance loads the saved progress, before GameMeta.InitializeMeta reads it.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance { get; private set; }

        public int GameMode;
        public int CurrentLevel = 1;
        public int CurrentPlayer;
        public List<CellProperties> TeamA;
        public List<CellProperties> TeamB;

        private void Awake()
        {
            if (Instance != null)
            {
                DestroyImmediate(gameObject);
                return;
            }
            Instance = this;
            DontDestroyOnLoad(gameObject);
            SaveLoad.LoadProgress();
        }

        /// <summary>
        /// Only a win at the highest level reached raises the saved level and unlocks its characters.
        /// </summary>
        public void TaskComplete()
        {
            if (CurrentLevel == SaveData.Instance.Level)
            {
                SaveData.Instance.Level++;
                // Saves the progress too.
                GameMeta.Instance.UnlockCharactersOnLevelUpdate();
            }
            Fader.Instance.FadeIn(1.5f).LoadLevel("PlayerSelection").FadeOut(1.5f);
        }

        public void GameLoose(int index)
        {
            Debug.Log("Player " + index + " lost the level.");
            Fader.Instance.FadeIn(1.5f).LoadLevel("PlayerSelection").FadeOut(1.5f);
        }

        public void PauseTimer()
        {
            Time.timeScale = 0;
        }

        public void ResumeTimer()
        {
            Time.timeScale = 1;
        }

        public void SwitchPlayer(int index, bool resume)
        {
            CurrentPlayer = index;
            if (resume)
            {
                ResumeTimer();
            }
        }
    }
}
