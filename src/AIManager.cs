/*
 * Keeps one list per team of AI units paired with their transforms, ordered by grid row then
 * column, and hands out targets so attackers spread over the least-attacked enemies. Units join
 * through AddToList and leave through RemoveFromList, and both match units by Row and Column.
 * FindNearestTarget searches the opposing list, then records the attacker on the chosen target's
 * AIAttackers and CurrentAttackers. DecreaseAttacker undoes that record when the pairing ends.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a unit's behaviour with the transform whose position is used for distance checks in the
/// target search.
/// </summary>
[System.Serializable]
public class AIBehaviours
{
    public AIBehaviour AI;
    public Transform AITransform;
    public AIBehaviours(AIBehaviour ai, Transform t)
    {
        AI = ai;
        AITransform = t;
    }
}

public class AIManager : MonoBehaviour
{
    //--------------------------------------------Inspector Info--------------------------------------------------
    [Header("Team Color")]
    public Color TeamAColor;
    public Color TeamBColor;

    //Data Structure
    public List<AIBehaviours> TeamA_AI; 
    public List<AIBehaviours> TeamB_AI;

    //--------------------------------------------Add/Remoce AI--------------------------------------------------
    public void AddToList(Teams Team, AIBehaviour AI, Transform Self)
    {
        switch (Team)
        {
            case Teams.TeamA:
                TeamA_AI.Add(new AIBehaviours(AI, Self));
                // Sorting after each add keeps the list ordered by Row then Column; SortList
                // builds a new list and stores it back into the field through ref.
                SortList(ref TeamA_AI);
                break;
            case Teams.TeamB:
                TeamB_AI.Add(new AIBehaviours(AI, Self));
                SortList(ref TeamB_AI);
                break;
        }
    }

    private void SortList(ref List<AIBehaviours> AIList)
    {
        AIList = AIList.OrderBy(x => x.AI.Row).ThenBy(x => x.AI.Column).ToList();
    }

    private void ReverseList()
    {
        TeamB_AI.Reverse();
    }

	/// <summary>
	/// Shared scratch value for GetTeamColor; a team matching neither case returns whatever color
	/// was stored last.
	/// </summary>
	private Color TempColor;
    public Color GetTeamColor(Teams Team)
    {
        switch (Team)
        {
            case Teams.TeamA:
                TempColor = TeamAColor;
                break;
            case Teams.TeamB:
                TempColor = TeamBColor;
                break;
        }
		return TempColor;
    }

    /// <summary>
    /// Removes every entry whose Row and Column match the given unit, not only the same object; i
    /// is stepped back after each removal because the following entries shift down one place.
    /// </summary>
    public void RemoveFromList(Teams Team, AIBehaviour AI)
    {
        switch (Team)
        {
            case Teams.TeamA:
                for (int i = 0; i < TeamA_AI.Count; i++)
                {
                    if (TeamA_AI[i].AI.Row == AI.Row && TeamA_AI[i].AI.Column == AI.Column)
                    {
                        TeamA_AI.Remove(TeamA_AI[i]);
                        i--;
                    }
                }
                break;
            case Teams.TeamB:
                for (int i = 0; i < TeamB_AI.Count; i++)
                {
                    if (TeamB_AI[i].AI.Row == AI.Row && TeamB_AI[i].AI.Column == AI.Column)
                    {
                        TeamB_AI.Remove(TeamB_AI[i]);
                        i--;
                    }
                }
                break;
        }
    }
    //--------------------------------------------AI Target Stuff-------------------------------------------------
    public void DecreaseAttacker(AIBehaviour Attacker, AIBehaviour Defender)
    {
        // Drops only the first attacker that matches by Row and Column and lowers CurrentAttackers
        // by one, keeping the count equal to the list length that CanAddToAttackerList raised.
        for (int i = 0; i < Defender.AIAttackers.Count; i++)
        {
            if (Defender.AIAttackers[i].Row == Attacker.Row && Defender.AIAttackers[i].Column == Attacker.Column)
            {
                Defender.AIAttackers.Remove(Defender.AIAttackers[i]);
                Defender.CurrentAttackers--;
                break;
            }
        }
    }

    public Transform FindNearestTarget(Transform AIOrigin, Teams Team, AIBehaviour Attacker)
    {
        Transform AITarget = null;
        Vector3 CurrentPosition = AIOrigin.position;
        switch (Team)
        {
            case Teams.TeamA:
                AITarget = SearchForTarget(TeamA_AI, TeamB_AI, CurrentPosition, Attacker);
                break;
            case Teams.TeamB:
                AITarget = SearchForTarget(TeamB_AI, TeamA_AI, CurrentPosition, Attacker);
                break;
        }

        // Registering the attacker happens here; if it is already on the target's list, no target
        // is returned at all rather than the same one again.
        if (AITarget != null && !CanAddToAttackerList(AITarget, Attacker))
        {
            AITarget = null;
        }

        return AITarget;
    }

    //Find Nearest Target
    private Transform SearchForTarget(List<AIBehaviours> Attackers, List<AIBehaviours> Targets, Vector3 CurrentPos, AIBehaviour Attacker)
    {
        Transform AITarget = null;
        float CurrentDistance = Mathf.Infinity;

        // Round i accepts only targets with at most i current attackers and keeps the nearest of
        // those by squared distance. Example: two enemies at squared distances 4 and 9 with 1 and
        // 0 attackers; round 0 picks the one at 9, because the nearer one already has an attacker.
        // The number of rounds equals the attacking team's size, so a target with that many
        // attackers or more is never picked.
        for (int i = 0; i < Attackers.Count; i++)
        {
            for (int k = 0; k < Targets.Count; k++)
            {
                Vector3 DirToTarget = Targets[k].AITransform.position - CurrentPos;
                // Squared length avoids a square root and orders distances the same way.
                float SqrDistance = DirToTarget.sqrMagnitude;
                AIBehaviour TargetAI = Targets[k].AI;

                if (SqrDistance < CurrentDistance && GetAttackersCount(TargetAI) <= i)
                {
                    CurrentDistance = SqrDistance;
                    AITarget = Targets[k].AITransform;
                }
            }
            // The first round that finds a target ends the search, so the least attacked win.
            if (AITarget != null)
            {
                break;
            }
        }
        return AITarget;
    }

    private int GetAttackersCount(AIBehaviour TargetAI)
    {
        return TargetAI.CurrentAttackers;
    }

    /// <summary>
    /// Expects the target transform to carry an AIBehaviour; membership is checked by reference,
    /// unlike the Row and Column matching used elsewhere.
    /// </summary>
    private bool CanAddToAttackerList(Transform Target, AIBehaviour Attacker)
    {
        var TargetAI = Target.GetComponent<AIBehaviour>();
        if (!TargetAI.AIAttackers.Contains(Attacker))
        {
            TargetAI.AIAttackers.Add(Attacker);
            TargetAI.CurrentAttackers++;
            Attacker.TargetAI = TargetAI;
            return true;
        }
        return false;
    }
}
