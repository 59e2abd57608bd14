/*
 * Deals melee damage after a delay by checking spheres around each weapon point for units on the
 * target layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeleeWeapon : MonoBehaviour
{
    //--------------------------------------------Inspector Properties--------------------------------------------------
    public int WeaponDamage;
    [HideInInspector] public float SphereRadius;
    [HideInInspector] public List<Transform> WeaponOrigin = new List<Transform>();
    [HideInInspector] public string CollisionMask;
    [HideInInspector] public int LayerIndex;
    //--------------------------------------------Internal Components--------------------------------------------------
    [HideInInspector] public AudioSource Audio;
    [HideInInspector] public AudioClip Sound;

    private void FireWeapon()
    {
        for (int k = 0; k < WeaponOrigin.Count; k++)
        {
            // LayerIndex is used here as a layer mask, the shifted value set by AIWeapon.
            Collider[] Cols = Physics.OverlapSphere(WeaponOrigin[k].position, SphereRadius, LayerIndex);
            if (Cols.Length > 0)
            {
                for (int i = 0; i < Cols.Length; i++)
                {
                    // Each collider with an AIBehaviour takes WeaponDamage once per sphere it
                    // falls in, so overlapping points can hit one unit more than once.
                    if (Cols[i].GetComponent<AIBehaviour>())
                    {
                        Cols[i].GetComponent<AIBehaviour>().ApplyDamage(WeaponDamage);
                    }
                }
            }
        }
    }

    public void WeaponAttack(float attackDelay)
    {
        // Invoke calls the method by name after attackDelay seconds, so the string must match
        // FireWeapon.
        Invoke("FireWeapon", attackDelay);
    }
}
