using UnityEngine;
using BrireLio.GameDevKit;

/// <summary>
/// Each public method takes at most one int, so it can be chosen in a Button OnClick list in the
/// Inspector.
/// </summary>
public class GDK_Demo : MonoBehaviour {

    /// <summary>
    /// This method demonstrates how we can call the TaskComplete method 
    /// from GameManager from outside. we can use this method to attact to 
    /// any UI Button or may be use this in some other manner. 
    /// 
    /// Note: his is an example only, sice we cannot add TaskComplete() 
    /// method directly to the Button OnClick event because it does not show 
    /// up there since its a static method. 
    /// 
    /// </summary>
    public void TaskComplete()
    {
        GameManager.Instance.TaskComplete();
    }

    /// <summary>
    /// This method demonstrates how we can call the GameLoose method 
    /// from GameManager from outside
    /// </summary>
    /// <param name="index"></param>
    public void GameLoose(int index = 0)
    {
        GameManager.Instance.GameLoose(index);
    }

    /// <summary>
    /// This method demonstrates how we can call the PauseTimer method 
    /// from GameManager from outside
    /// </summary>
    public void PauseTimer()
    {
        GameManager.Instance.PauseTimer();
    }

    /// <summary>
    /// This method demonstrates how we can call the ResumeTimer method 
    /// from GameManager from outside
    /// </summary>
    public void ResumeTimer()
    {
        GameManager.Instance.ResumeTimer();
    }

    /// <summary>
    /// This method demonstrates how we can call the SwitchPlayer method 
    /// from GameManager from outside
    /// </summary>
    public void SwitchPlayer(int index)
    {
        // The second argument is always true here; a button can set only the index.
        GameManager.Instance.SwitchPlayer(index, true);
    }

}
