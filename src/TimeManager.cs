using UnityEngine;

/// <summary>
/// Slow motion: DoSlowMotion drops the time scale to the slow factor, and Update eases it back to 1
/// over the slow length, counted in unscaled time. The physics step follows the time scale.
/// </summary>
public class TimeManager : MonoBehaviour
{
    [SerializeField]
    private TimeManagerVariables TMVar;

    void Update()
    {
        Time.timeScale += (1f - TMVar.slowFactor) / TMVar.slowLength * Time.unscaledDeltaTime;
        Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, 1f);
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    public void DoSlowMotion()
    {
        Time.timeScale = TMVar.slowFactor;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }
}
