/*
 * Publishes its text to Spawner in Awake; Begin hides the panel.
 */
using UnityEngine;
using TMPro;

public class LoadingPanel : MonoBehaviour {
    [SerializeField] TMP_Text text;

    void Awake() {
        Spawner.loadingText = text;
    }

    public void Begin() {
        gameObject.SetActive(false);
    }
}
