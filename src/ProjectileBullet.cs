/*
 * Pooled projectile that damages on contact, either a single unit on its target layer or every
 * unit inside an explosion sphere. Trigger and collision contacts follow the same rules. Each hit
 * returns the bullet to the "Projectiles" pool, where OnDespawned clears its motion and explosion
 * flag for reuse.
 */
using UnityEngine;

public class ProjectileBullet : MonoBehaviour
{
    //--------------------------------------------Internal Components--------------------------------------------------
    private Transform Self;
    private Rigidbody RB;
    /// <summary>
    /// Guards against a second explosion while the bullet is still out.
    /// </summary>
    private bool Exploded;
    public string CollisionMask;
    public int LayerIndex;
    //--------------------------------------------Inspector Settings--------------------------------------------------
    [Header("Bullet Properties")]
    public int BulletDamage = 10;
    public float DestroyTime = 2f;
    [Header("Explosion Properties")]
    public bool isExplosive;
    public float ExplosionRadius;

    //--------------------------------------------------------------------------------------------------------
    // Core Sequence
    //--------------------------------------------------------------------------------------------------------
    private void Awake()
    {
        Self = GetComponent<Transform>();
        RB = GetComponent<Rigidbody>();
    }

    private void ActivateExplosion()
    {
        Vector3 pos = Self.position;
        // For explosive bullets, LayerIndex is a layer mask, as set by ProjectileWeapon.
        Collider[] objs = Physics.OverlapSphere(pos, ExplosionRadius, LayerIndex);
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i].GetComponent<AIBehaviour>())
            {
                objs[i].GetComponent<AIBehaviour>().ApplyDamage(BulletDamage);
            }
        }
    }

    //Trigger
    private void OnTriggerEnter(Collider Col)
    {
        // An explosive bullet goes off on its first contact with anything, whatever the layer.
        if (isExplosive && !Exploded)
        {
            Exploded = true;
            ActivateExplosion();
            DespawnObject();
        }
        else if (Col.gameObject.layer == LayerIndex)
        {
            Col.gameObject.GetComponent<AIBehaviour>().ApplyDamage(BulletDamage);
            DespawnObject();
        }
    }

    private void OnCollisionEnter(Collision Col)
    {
        if (isExplosive && !Exploded)
        {
            Exploded = true;
            ActivateExplosion();
            DespawnObject();
        }
        else if (Col.gameObject.layer == LayerIndex)
        {
            Col.gameObject.GetComponent<AIBehaviour>().ApplyDamage(BulletDamage);
            DespawnObject();
        }
    }

    private void DespawnObject()
    {
        // Returns the bullet to the "Projectiles" pool at once rather than destroying it, so it
        // hits nothing more.
        PathologicalGames.PoolManager.Pools["Projectiles"].Despawn(gameObject.transform);
    }

    private void OnDespawned()
    {
        // Zeroing velocity stops a reused bullet from carrying the last shot's motion into its
        // next spawn.
        RB.velocity = Vector3.zero;
        RB.angularVelocity = Vector3.zero;
        Exploded = false;
    }
}
