/*
 * Parallel lists pairing each position with the block type placed there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BlockChange {
    public List<Vector3> positions = new List<Vector3>();
    public List<string> types = new List<string>();
}
