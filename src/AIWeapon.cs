/*
 * Sets up and fires one of three weapon kinds on a unit, chosen by WeaponType. InitializeWeapon
 * finds the matching child weapon component and copies the inspector settings onto it. It must run
 * before FireWeapon or DestroyWeapon, which use the cached component. For the custom projectile
 * kind, FireWeapon first aims WeaponOrigin at the AIBehaviour's current target.
 */
using UnityEngine;
using HWRWeaponSystem;

public class AIWeapon : MonoBehaviour
{
    //--------------------------------------------Internal Components--------------------------------------------------
    private MeleeWeapon meleeWeapon;
    private WeaponLauncher PredefinedWeapon;
    private ProjectileWeapon projectileWeapon;
    private AIBehaviour AI;
    private AudioSource Audio;

    public enum Weapons
    {
        MELEE,
        PROJECTILE_PREDEFINED,
        PROJECTILE_CUSTOM
    }
    //--------------------------------------------Inspector Info--------------------------------------------------
    public Weapons WeaponType;
    public Transform WeaponOrigin;
    public Transform[] MeleePoints;                      //Melee Weapons
    public string TargetTag;
    public string IgnoreTag;
    public AudioClip AttackSound;
    //---------------
    [Header("Weapon Properties")]
    public int WeaponDamage = 5;
    public float AttackDelay = 1f;
    //---------------
    [Header("Melee Properties")]
    public float SphereRadius = 1f;
    //---------------
    [Header("Projectile Properties")]
    public GameObject BulletPrefab;
    public float Force = 10f;
    public float OriginOffset;
    //--------------------------------------------------------------------------------------------------------

    //--------------------------------------------------------------------------------------------------------
    // Core Sequence
    //--------------------------------------------------------------------------------------------------------
    private void Start()
    {
        //Set components
        AI = GetComponent<AIBehaviour>();
    }

    //--------------------------------------------------------------------------------------------------------
    // Weapon Functions
    //--------------------------------------------------------------------------------------------------------

    public void InitializeWeapon()
    {
        switch (WeaponType)
        {
            case Weapons.MELEE:
                meleeWeapon = GetComponentInChildren<MeleeWeapon>();
                meleeWeapon.WeaponDamage = WeaponDamage;
                meleeWeapon.SphereRadius = SphereRadius;
                meleeWeapon.CollisionMask = TargetTag;
                // LayerIndex is a one-bit mask built from the layer named like TargetTag, for use
                // as a layer mask in Physics.OverlapSphere.
                meleeWeapon.LayerIndex = 1 << LayerMask.NameToLayer(TargetTag);
                for (int i = 0; i < MeleePoints.Length; i++)
                {
                    // Each call appends the melee points to the weapon's list.
                    meleeWeapon.WeaponOrigin.Add(MeleePoints[i]);
                }
                meleeWeapon.Audio = GetComponent<AudioSource>();
                meleeWeapon.Sound = AttackSound;
                break;
            case Weapons.PROJECTILE_PREDEFINED:
                PredefinedWeapon = GetComponentInChildren<WeaponLauncher>();
                // Only the first element of the launcher's tag arrays is overwritten, so those
                // arrays must already have at least one slot.
                PredefinedWeapon.TargetTag[0] = TargetTag;
                PredefinedWeapon.IgnoreTag[0] = IgnoreTag;
                PredefinedWeapon.Damage = WeaponDamage;
                break;
            case Weapons.PROJECTILE_CUSTOM:
                projectileWeapon = GetComponentInChildren<ProjectileWeapon>();
                projectileWeapon.WeaponDamage = WeaponDamage;
                projectileWeapon.CollisionMask = TargetTag;
                projectileWeapon.LayerIndex = 1 << LayerMask.NameToLayer(TargetTag);
                projectileWeapon.WeaponOrigin = WeaponOrigin;
                projectileWeapon.bulletPrefab = BulletPrefab;
                projectileWeapon.BulletForce = Force;
                break;
        }
    }

    public void DestroyWeapon()
    {
        // The melee case destroys nothing, while the projectile cases destroy the child weapon's
        // whole GameObject.
        switch (WeaponType)
        {
            case Weapons.MELEE:
                break;
            case Weapons.PROJECTILE_PREDEFINED:
                Destroy(PredefinedWeapon.gameObject);
                break;
            case Weapons.PROJECTILE_CUSTOM:
                Destroy(projectileWeapon.gameObject);
                break;
        }
    }

    public void FireWeapon()
    {
        // Melee and custom projectile hits wait AttackDelay seconds through the weapon's own
        // Invoke; the predefined launcher is just told to Shoot, with no delay applied here.
        switch (WeaponType)
        {
            case Weapons.MELEE:
                meleeWeapon.WeaponAttack(AttackDelay);
                break;
            case Weapons.PROJECTILE_PREDEFINED:
                PredefinedWeapon.Shoot();
                break;
            case Weapons.PROJECTILE_CUSTOM:
                TargetOffset();
                projectileWeapon.WeaponAttack(AttackDelay);
                break;
        }
    }

    private void TargetOffset()
    {
        Vector3 DirToTarget = AI.TargetAI_T.position - WeaponOrigin.position;
        // The aim point is raised by OriginOffset scaled with distance: OriginOffset 2 at
        // DistanceToTarget 30 lifts it by 2 × 30 / 15 = 4 units.
        Quaternion TargetLookRotation = Quaternion.LookRotation(DirToTarget + new Vector3(0, OriginOffset * (AI.DistanceToTarget / 15f), 0));
        // Slerp clamps t to 1, so at 60 frames per second t ≈ 0.0167 × 250 ≈ 4.2 and the origin
        // snaps straight to the aim rotation.
        WeaponOrigin.rotation = Quaternion.Slerp(WeaponOrigin.rotation, TargetLookRotation, Time.deltaTime * 250);
    }
}
