/*
 * Fires pooled bullets from WeaponOrigin after a delay, passing on the damage and the layer each
 * bullet should hit.
 */
using UnityEngine;

public class ProjectileWeapon : MonoBehaviour
{
	//--------------------------------------------Inspector Properties--------------------------------------------------
	public int WeaponDamage;
    public float BulletForce;
    public string CollisionMask;
    public int LayerIndex;
    public Transform WeaponOrigin;
    public GameObject bulletPrefab;

    private void FireWeapon()
    {
        var bullet = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefab, WeaponOrigin.position, WeaponOrigin.rotation);
        var TempBullet = bullet.GetComponent<ProjectileBullet>();
        TempBullet.BulletDamage = WeaponDamage;
        TempBullet.CollisionMask = CollisionMask;
        // Non-explosive bullets need a plain layer number for their layer comparison, taken from
        // the mask name, while explosive ones need the mask value for the overlap test; any other
        // mask name leaves the bullet's previous LayerIndex in place.
        if (!TempBullet.isExplosive)
        {
            if (CollisionMask == "TeamA")
            {
                TempBullet.LayerIndex = 10;
            }
            else if (CollisionMask == "TeamB")
            {
                TempBullet.LayerIndex = 11;
            }
        }
        else
        {
            TempBullet.LayerIndex = LayerIndex;
        }
        // The force uses the default ForceMode and is applied along the spawned bullet's forward
        // direction.
        bullet.GetComponent<Rigidbody>().AddForce(bullet.transform.forward * BulletForce);
    }

    public void WeaponAttack(float attackDelay)
    {
        Invoke("FireWeapon", attackDelay);
    }
}
