// Stand-in for the HWR weapon system package's WeaponLauncher: a shot hits the nearest active
// object whose tag is a target tag and not an ignored one, through its ApplyDamage(int).
using System.Linq;
using UnityEngine;

namespace HWRWeaponSystem
{
    public class WeaponLauncher : MonoBehaviour
    {
        public string[] TargetTag = new string[1];
        public string[] IgnoreTag = new string[1];
        public int Damage;

        public void Shoot()
        {
            GameObject target = TargetTag.Where(t => !string.IsNullOrEmpty(t) && !IgnoreTag.Contains(t))
                .SelectMany(GameObject.FindGameObjectsWithTag)
                .OrderBy(go => Vector3.Distance(go.transform.position, transform.position))
                .FirstOrDefault();
            if (target != null)
            {
                target.SendMessage("ApplyDamage", Damage);
            }
        }
    }
}
