using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Retry and Exit buttons of the result screen. Both do nothing until bouncingWinLose.EnableRetry
/// sets abbilityToRetry.
/// </summary>
public class RetryOptionSelector : MonoBehaviour
{
    public bool abbilityToRetry;
    public string exitSceneName;

    public void Retry()
    {
        if (abbilityToRetry)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public void Exit()
    {
        if (abbilityToRetry)
        {
            SceneManager.LoadScene(exitSceneName);
        }
    }
}
