/*
 * Runs the battle scene's board: it builds a 3D cell grid for each team, spawns the teams handed
 * over by GameManager on their cells, and tracks the survivors. RemoveFromGrid is called for each
 * lost unit; it updates the two energy bars and runs CheckBattleStatus. That check decides win,
 * loss or draw by game mode, shows the status panel, plays a sound, logs an analytics event and,
 * after 3 seconds, invokes the matching exit method. The team lists are new lists, so losses here
 * leave GameManager's lists unchanged.
 */
using BrireLio.GameDevKit;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class MatrixGrid : MonoBehaviour
{
    [Header("3D Grid")]
    public int Rows;
    public int Columns;
    /// <summary>
    /// Spacing in local units between neighbouring cells, and also the loop step in GenerateGrid.
    /// </summary>
    public int CellOffset = 5;
    public GameObject Cell;

    [Header("Grid Transforms")]
    public Transform TeamA_T;
    public Transform TeamA_Parent;
    public Transform TeamB_T;
    public Transform TeamB_Parent;

    //Cells
    public List<GridCell> TeamACells = new List<GridCell>();
    public List<GridCell> TeamBCells = new List<GridCell>();

    public List<CellProperties> TeamA;
    public List<CellProperties> TeamB;

    [Header("UI")]
    public EnergyBar TeamAProgress;
    public EnergyBar TeamBProgress;
    public GameObject BattleStatusPanel;
    public Text BattleStatusText;
    public Text TeamAName, TeamBName;

    public Text TotalSoldiers;
    public Text TotalKills;

    /// <summary>
    /// Starting team sizes, used as the denominators of the energy bars and in analytics.
    /// </summary>
    public int TotalTeamA, TotalTeamB;

    
    private void Start()
    {
        GenerateGrid(TeamA_T, true);
        GenerateGrid(TeamB_T, false);

        // Without both teams from GameManager no units spawn and the bars are not set, but team
        // names are still written.
        if(GameManager.Instance.TeamA != null && GameManager.Instance.TeamB != null)
        {
            // New lists, so removing units during battle leaves GameManager's lists as they were.
            TeamA = new List<CellProperties>(GameManager.Instance.TeamA);
            TeamB = new List<CellProperties>(GameManager.Instance.TeamB);

            for(int i = 0; i < TeamA.Count; i++)
            {
                PopulateGrid(TeamACells, TeamA[i], TeamA_Parent);
            }

            for (int i = 0; i < TeamB.Count; i++)
            {
                PopulateGrid(TeamBCells, TeamB[i], TeamB_Parent);
            }

            // Recorded after spawning and before any loss, so each bar starts full for a team that
            // has units.
            TotalTeamA = TeamA.Count;
            TotalTeamB = TeamB.Count;

            UpdatInterface();
        }  
        InitializeGameMode();
    }

    public void InitializeGameMode()
    {
        switch (GameManager.Instance.GameMode)
        {
            case 1:
                TeamAName.text = "<size=38>YOU</size>";
                TeamBName.text = "<size=38>AI</size>";
                break;

            case 2:
                TeamAName.text = "<size=22>PLAYER</size>\n<size=34>ONE</size>";
                TeamBName.text = "<size=22>PLAYER</size>\n<size=34>TWO</size>";
                break;

            case 3:
                TeamAName.text = "<size=22>PLAYER</size>\n<size=34>ONE</size>";
                TeamBName.text = "<size=22>PLAYER</size>\n<size=34>TWO</size>";
                break;

            case 4:
                TeamAName.text = "<size=38>YOU</size>";
                TeamBName.text = "<size=38>AI</size>";
                break;
        }
    }

    void GenerateGrid(Transform ParentObj, bool isPlayer)
    {
        int RowIndex = 0;

        // The loop variables step by CellOffset and give the local position, while RowIndex and
        // ColumnIndex count 0, 1, 2; with 3 rows and an offset of 5, x is 0, 5 and 10 for rows 0,
        // 1 and 2.
        for (int i = 0; i < this.Rows* CellOffset; i += CellOffset)
        {
            int ColumnIndex = 0;

            for (int j = 0; j < this.Columns* CellOffset; j += CellOffset)
            {
                var tempCell = Object.Instantiate(this.Cell, Vector3.zero, Quaternion.identity);

                tempCell.transform.SetParent(ParentObj);

                tempCell.transform.localPosition = new Vector3(i, 0.0f, j);
                // Turned -90 degrees about Y and flattened to 0.03 height so each cell is a thin
                // tile.
                tempCell.transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
                tempCell.transform.localScale = new Vector3(1, 0.03f, 1);

                tempCell.GetComponent<GridCell>().CacheMatrix(RowIndex, ColumnIndex);

                if (isPlayer)
                {
                    TeamACells.Add(tempCell.GetComponent<GridCell>());
                }
                else
                {
                    TeamBCells.Add(tempCell.GetComponent<GridCell>());
                }

                ColumnIndex++;
            }
            RowIndex++;
        }
    }

    void PopulateGrid(List<GridCell> Cells, CellProperties Object, Transform Parent)
    {
        // Matches the stored row and column to a generated cell, so every placement position has
        // to fall inside this grid's Rows by Columns.
        var tempCell = Cells.Find(i => i.Cell_Grid.ColumnIndex == Object.ColumnIndex && i.Cell_Grid.RowIndex == Object.RowIndex);
        tempCell.SpawnObject(Object, Parent);
    }

    /// <summary>
    /// Removes the unit at the given row and column from that team, then refreshes the bars and
    /// checks whether the team is gone.
    /// </summary>
    public void RemoveFromGrid(int row, int column, Teams team)
    {
        switch (team)
        {
            case Teams.TeamA:
                TeamA.Remove(TeamA.Find(i => i.RowIndex == row && i.ColumnIndex == column));
                break;
            case Teams.TeamB:
                TeamB.Remove(TeamB.Find(i => i.RowIndex == row && i.ColumnIndex == column));
                break;
            default:
                break;
        }

        UpdatInterface();
        CheckBattleStatus(team);
    }

    void UpdatInterface()
    {
        // Remaining units over starting size: 3 of 5 left gives 0.6.
        TeamAProgress.ValueF = (float)TeamA.Count / TotalTeamA;
        TeamBProgress.ValueF = (float)TeamB.Count / TotalTeamB;
    }

    void CheckBattleStatus(Teams Team)
    {
        // Both teams empty counts as a draw, and single player treats a draw like a loss.
        if (TeamA.Count == 0 && TeamB.Count == 0)
        {
            // CancelInvoke drops any exit already scheduled, such as a result queued when one team
            // emptied earlier, so only the draw's exit runs.
            CancelInvoke();
            switch (GameManager.Instance.GameMode)
            {
                case 1:
                    // Invoke calls the method by name after 3 seconds, so renaming TaskFailed,
                    // TaskComplete or LoadNextScene means changing these strings too.
                    Invoke("TaskFailed", 3f);
                    LevelAnalytics("Level Draw");
                    break;
                case 2:
                    Invoke("LoadNextScene", 3f);
                    LevelAnalytics("Multiplayer Draw");
                    break;
                case 3:
                    Invoke("LoadNextScene", 3f);
                    LevelAnalytics("Multiplayer Draw");
                    break;
                case 4:
                    Invoke("LoadNextScene", 3f);
                    LevelAnalytics("Sandbox Draw");
                    break;
            }
            SFXController.Instance.PlayDefeatSound();
            BattleStatusText.text = "DRAW  !";
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().PauseAudio();
            BattleStatusPanel.SetActive(true);
        }
        else
        {
            // Only the team that just lost a unit is checked, because the other team's count did
            // not change.
            switch (Team)
            {
                case Teams.TeamA:
                    if (TeamA.Count == 0)
                    {
                        switch (GameManager.Instance.GameMode)
                        {
                            case 1:
                                BattleStatusText.text = "YOU  LOOSE  !";
                                Invoke("TaskFailed", 3f);
                                LevelAnalytics("Level Failed");
                                SFXController.Instance.PlayDefeatSound();
                                break;

                            case 2:
                                BattleStatusText.text = "PLAYER  TWO  WINS  !";
                                Invoke("LoadNextScene", 3f);
                                LevelAnalytics("Multiplayer");
                                SFXController.Instance.PlayVictorySound();
                                break;

                            case 3:
                                BattleStatusText.text = "PLAYER  TWO  WINS  !";
                                Invoke("LoadNextScene", 3f);
                                LevelAnalytics("Multiplayer");
                                SFXController.Instance.PlayVictorySound();
                                break;

                            case 4:
                                BattleStatusText.text = "AI  WINS  !";
                                Invoke("LoadNextScene", 3f);
                                LevelAnalytics("Sandbox");
                                SFXController.Instance.PlayDefeatSound();
                                break;
                        }
                        BattleStatusPanel.SetActive(true);
                        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().PauseAudio();
                    }    
                    break;
                case Teams.TeamB:
                    if (TeamB.Count == 0)
                    {
                        switch (GameManager.Instance.GameMode)
                        {
                            case 1:
                                BattleStatusText.text = "YOU  WIN  !";
                                Invoke("TaskComplete", 3f);
                                LevelAnalytics("Level Complete");
                                // Fills the win summary: every unit placed on both sides counts as
                                // a soldier, and every enemy as a kill.
                                UpdateLevelCompleteStats();
                                SFXController.Instance.PlayVictorySound();
                                break;

                            case 2:
                                BattleStatusText.text = "PLAYER  ONE  WINS  !";
                                Invoke("LoadNextScene", 3f);
                                LevelAnalytics("Multiplayer");
                                SFXController.Instance.PlayVictorySound();
                                break;

                            case 3:
                                BattleStatusText.text = "PLAYER  ONE  WINS  !";
                                Invoke("LoadNextScene", 3f);
                                LevelAnalytics("Multiplayer");
                                SFXController.Instance.PlayVictorySound();
                                break;

                            case 4:
                                BattleStatusText.text = "YOU  WIN  !";
                                Invoke("LoadNextScene", 3f);
                                LevelAnalytics("Sandbox");
                                SFXController.Instance.PlayVictorySound();
                                break;
                        }
                        BattleStatusPanel.SetActive(true);
                        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().PauseAudio();
                    }   
                    break;
                default:
                    break;
            }
        }
    }

    void TaskComplete()
    {
        BattleStatusPanel.SetActive(false);
        GameManager.Instance.TaskComplete();
    }

    void UpdateLevelCompleteStats()
    {
        TotalSoldiers.text = (TotalTeamA + TotalTeamB).ToString();
        TotalKills.text = TotalTeamB.ToString();
    }

    void TaskFailed()
    {
        BattleStatusPanel.SetActive(false);
        GameManager.Instance.GameLoose(0);
    }

    /// <summary>
    /// Modes other than the campaign return to the PlayerSelection scene.
    /// </summary>
    void LoadNextScene()
    {
        Fader.Instance.FadeIn(1.5f).LoadLevel("PlayerSelection").FadeOut(1.5f);
    }

    void LevelAnalytics(string Identifier)
    {
        // Each custom event carries the level number and both teams' starting and remaining sizes.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Current Level", GameManager.Instance.CurrentLevel);
        parameters.Add("Team A-Total", TotalTeamA);
        parameters.Add("Team A-Remaining", TeamA.Count);
        parameters.Add("Team B-Total", TotalTeamB);
        parameters.Add("Team B-Remaining", TeamB.Count);
        Analytics.CustomEvent(Identifier, parameters);
    }
}
