using UnityEngine;

public class UICoins : MonoBehaviour {
    public UILabel label;
    // Use this for initialization
    void Start() {
        if (!label)
            label = GetComponent<UILabel>();
        // Removing this component stops Update from using a null label.
        if (!label) {
            Destroy(this);
        }
    }

    // Update is called once per frame
    void Update() {
        label.text = Stats.Money.ToString();
    }
}
