using UnityEngine;

/// <summary>
/// The result screen: the score, a new-best mark, and a continue button only while a continue is
/// offered (its press is GameScene.OnResultContinue).
/// </summary>
public class UIResult : MonoBehaviour
{
    private bool m_isContinue;

    public void SetResult(int score, bool isNewBest, bool isContinue)
    {
        m_isContinue = isContinue;

        transform.Find("Score").GetComponent<UILabel>().text = score.ToString();
        transform.Find("NewBest").gameObject.SetActive(isNewBest);
        transform.Find("BtContinue").gameObject.SetActive(isContinue);
    }

    /// <summary>
    /// Declining a continue ends the run: the ninja dies and GameOver shows the final result. A
    /// final result closes, and the title's labels show what the run saved.
    /// </summary>
    public void OnClickExitButton()
    {
        if (m_isContinue)
        {
            GameObject.Find("Ninja").GetComponent<Ninja>().Dying();
        }
        else
        {
            gameObject.SetActive(false);
            GameManager.Instance.m_scene.UpdateMainProperty();
        }
    }
}
