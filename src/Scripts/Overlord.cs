/*
 * Holds process-wide save settings that the example and tests set before loading.
 */
using UnityEngine;

public class Overlord : MonoBehaviour {
    public static string saveDirectory;
    public static bool OverwriteMode;
}
