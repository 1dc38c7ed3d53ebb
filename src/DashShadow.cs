using UnityEngine;

/// <summary>
/// While makeDashShadowEffect is on, leaves a copy of the character's current sprite at its
/// position and scale from the frame it turns on, then every shadowDelay seconds. Each copy is
/// destroyed after shadowLifeTime.
/// </summary>
public class DashShadow : MonoBehaviour
{
    public bool makeDashShadowEffect;
    public float shadowDelay = 0.05f;
    public float shadowLifeTime = 0.3f;

    private float shadowDelaySeconds;
    private SpriteRenderer characterSprite;

    void Start()
    {
        characterSprite = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (!makeDashShadowEffect)
        {
            shadowDelaySeconds = 0;
            return;
        }

        shadowDelaySeconds -= Time.deltaTime;
        if (shadowDelaySeconds > 0)
        {
            return;
        }

        GameObject shadow = new GameObject("DashShadow");
        shadow.transform.position = transform.position;
        shadow.transform.localScale = transform.localScale;
        shadow.AddComponent<SpriteRenderer>().sprite = characterSprite.sprite;
        Destroy(shadow, shadowLifeTime);
        shadowDelaySeconds = shadowDelay;
    }
}
