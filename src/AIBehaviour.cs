/*
 * A battle unit. On start it joins AIManager's list for its team, takes the team colour, and
 * passes its speed and damage to AIMovement and AIWeapon, with the other team's tag as the target.
 * Each frame without a target it asks the manager for the nearest one; with a target, it closes in
 * until within AttackRange and then fires no more often than the weapon's AttackDelay. ApplyDamage
 * removes the unit from the manager, the grid and the scene the first time HP reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moving and firing happen in Update only, after AIMovement.Start and AIWeapon.Start have run.
/// </summary>
public class AIBehaviour : MonoBehaviour
{
    //-----Internal Components-----
    private AIManager Manager;
    private AIMovement Movement;
    private AIWeapon Weapon;
    private float LastAttackTime;
    /// <summary>
    /// Guards ApplyDamage, so hits that land after HP has already reached zero or below don't
    /// remove the unit a second time.
    /// </summary>
    private bool Dead;
    //-----Unit Info-----
    public Teams Team;
    public int Row;
    public int Column;
    public float MoveSpeed;
    public int HP;
    public int Damage;
    public float AttackRange;
    //-----Targeting-----
    public AIBehaviour TargetAI;
    public Transform TargetAI_T;
    public float DistanceToTarget;
    public List<AIBehaviour> AIAttackers = new List<AIBehaviour>();
    public int CurrentAttackers;

    private void Start()
    {
        // Layer and tag carry the team's name: melee masks, bullets and the launcher look for them.
        gameObject.layer = LayerMask.NameToLayer(Team.ToString());
        gameObject.tag = Team.ToString();

        Manager = FindObjectOfType<AIManager>();
        Manager.AddToList(Team, this, transform);
        GetComponentInChildren<Renderer>().material.color = Manager.GetTeamColor(Team);

        Movement = GetComponent<AIMovement>();
        Movement.MoveSpeed = MoveSpeed;

        Weapon = GetComponent<AIWeapon>();
        Weapon.WeaponDamage = Damage;
        switch (Team)
        {
            case Teams.TeamA:
                Weapon.TargetTag = "TeamB";
                break;
            case Teams.TeamB:
                Weapon.TargetTag = "TeamA";
                break;
        }
        Weapon.IgnoreTag = Team.ToString();
        Weapon.InitializeWeapon();
    }

    private void Update()
    {
        // A destroyed target compares equal to null, so a unit whose target died looks again.
        if (TargetAI == null)
        {
            TargetAI_T = Manager.FindNearestTarget(transform, Team, this);
        }
        else
        {
            TargetAI_T = TargetAI.transform;
            DistanceToTarget = Vector3.Distance(transform.position, TargetAI_T.position);
            if (DistanceToTarget > AttackRange)
            {
                Movement.Move(TargetAI_T.position - transform.position, true);
            }
            else if (Time.time >= LastAttackTime + Weapon.AttackDelay)
            {
                // The time is taken before firing: with an AttackDelay of 2, a unit that fires at
                // 10.0 s fires next at 12.0 s, or on the first frame after that.
                LastAttackTime = Time.time;
                Weapon.FireWeapon();
            }
        }
    }

    public void ApplyDamage(int damage)
    {
        // HP 30 hit for 50 falls to -20 and the unit is removed; a second hit in the same frame,
        // before Destroy takes effect, finds Dead set.
        HP -= damage;
        if (HP <= 0 && !Dead)
        {
            Dead = true;
            Manager.RemoveFromList(Team, this);
            if (TargetAI != null)
            {
                Manager.DecreaseAttacker(this, TargetAI);
            }
            FindObjectOfType<MatrixGrid>().RemoveFromGrid(Row, Column, Team);
            Weapon.DestroyWeapon();
            Destroy(gameObject);
        }
    }
}
