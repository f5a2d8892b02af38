/*
 * Holds a weapon's tuning values, which GetStats packs into one vector as (damage, knockback,
 * hitDelay).
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public float damage = 1;
    public float knockback;
    public float hitDelay = 0.5f;

    public Vector3 GetStats() {
        return new Vector3(damage, knockback, hitDelay);
    }
}
