using UnityEngine;

public class LabelChoco : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Refreshes every frame with no check for changes, so it always shows the current choco.
        GetComponent<UILabel>().text = "x" + UserManager.Instance.Choco.ToString();
    }
}
