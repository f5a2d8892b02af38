/*
 * One world cell tracking its chunk, local position and type; SetBlock("air") hides its object,
 * and any other type shows it.
 */
using UnityEngine;

public class Block : MonoBehaviour {
    public Chunk parentChunk;
    public Vector3 localPos;
    public string typeName;

    public void SetBlock(string type) {
        typeName = type;
        gameObject.SetActive(type != "air");
    }

    public Chunk getChunk() {
        return parentChunk;
    }

    public Vector3 GetLocalPos() {
        return localPos;
    }
}
