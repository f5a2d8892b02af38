/*
 * Serves block structures by name: GetStructure finds the text asset with that name and parses its
 * JSON into a new BlockChange, or returns null if none match. Start must have run before any
 * lookup, since it sets the static instance.
 */
using UnityEngine;

public class StructureManager : MonoBehaviour
{
    [SerializeField] TextAsset[] structures;

    static StructureManager instance;

    public void Start()
    {
        instance = this;
    }

    public static BlockChange GetStructure(string name)
    {
        foreach (TextAsset t in instance.structures) {
            if (t.name == name) {
                return JsonUtility.FromJson<BlockChange>(t.text);
            }
        }

        return null;
    }
}
