/*
 * Records the most recently started Miner in a private static field.
 */
using UnityEngine;

public class Miner : MonoBehaviour
{
    static Miner instance;

    public void Start()
    {
        instance = this;
    }
}
