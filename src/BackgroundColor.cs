/*
 * Runs a timed day–night cycle for the background. Update walks a fixed loop of seven states,
 * MORNINGSTAY, MORNING, MIDDAY, AFTERNOONSTAY, AFTERNOON, NIGHTSTAY, NIGHT and back, each lasting
 * timeTaken seconds. The four transition states blend every tinted sprite and the sky material's
 * two colors from one palette to the next, while the stay states hold them. A second timer, four
 * times longer, moves the sun along an arch during the four daytime states. After that the sun is
 * hidden, the moon and stars are blended in, and audio-manager calls mark the start and end of the
 * night.
 */
using UnityEngine;

public class BackgroundColor : MonoBehaviour
{
    [Header("Posiciones y escalas del recorrido del sol")]
    public GameObject sun;
    /// <summary>
    /// Start and end x of the sun's path; it needs at least two entries, and only [0] and [1] are
    /// read.
    /// </summary>
    public float[] xSun;
    /// <summary>
    /// Sun scale at the start of its path; moveSun changes it linearly to 3 by the end of the path.
    /// </summary>
    public float scaleSun;

    [Header("Luna y estrellas")]
    public SpriteRenderer moon;
    /// <summary>
    /// Must hold at least one sprite, because Start reads stars[0]'s color as the daytime color for
    /// the moon and every star.
    /// </summary>
    public SpriteRenderer[] stars;

    [Header("Sprites")]
    public SpriteRenderer[] spriteBackground1;
    public SpriteRenderer[] spriteBackground2;
    public SpriteRenderer[] spriteBackground3;
    public SpriteRenderer[] spriteBackground4;
    public SpriteRenderer[] spriteClouds;
    public SpriteRenderer[] spriteCloudShadows;
    public Material materialSky;

    /// <summary>
    /// Length in seconds of each of the seven states, so a full cycle takes 7 × timeTaken (140 s at
    /// the default 20).
    /// </summary>
    public float timeTaken = 20f;
    /// <summary>
    /// Set in Start to 4 × timeTaken so the sun's path spans exactly the four states that call
    /// moveSun.
    /// </summary>
    float timeTakenSun;
    [Header("En el mismo orden que los sprites")]
    public Color[] morningColors;
    public Color[] middayColors;
    public Color[] afternoonColors;
    public Color[] nightColors;
    /// <summary>
    /// Time at which the current state began; it is reset on every state change.
    /// </summary>
    float timeStarted;
    /// <summary>
    /// Time at which the sun's path began; it is reset only when the cycle returns to MORNINGSTAY.
    /// </summary>
    float timeStartedSun;

    Color dayStarsColor;
    Color nightStarsColor;
    enum state { MORNINGSTAY, MORNING, MIDDAY, AFTERNOONSTAY, AFTERNOON, NIGHTSTAY, NIGHT }
    state currentState;

    /// <summary>
    /// Kept between frames by moveSun, which changes only x and y, so the position's z stays at 16
    /// and the scale's z stays at 1 from Start.
    /// </summary>
    Vector3 auxSunPos;
    Vector3 auxSunScale;

    private void Start()
    {
        dayStarsColor = stars[0].color;
        nightStarsColor = new Color(1f, 1f, 1f, 1f);

        auxSunPos = new Vector3(0, 0, 16);
        auxSunScale = new Vector3(1, 1, 1);

        timeTakenSun = timeTaken * 4;
        //Color inicial por partes del cielo
        for (int i = 0; i < spriteBackground1.Length; i++) {
            spriteBackground1[i].color = morningColors[0];
            spriteBackground2[i].color = morningColors[1];
            spriteBackground3[i].color = morningColors[2];
            spriteBackground4[i].color = morningColors[3];
        }

        for (int i = 0; i < spriteClouds.Length; i++) {
            spriteClouds[i].color = morningColors[4];
            spriteCloudShadows[i].color = morningColors[5];
        }

        materialSky.SetColor("_ColorBot", morningColors[6]);
        materialSky.SetColor("_ColorTop", morningColors[7]);

        currentState = state.MORNINGSTAY;
        timeStarted = Time.time;
        // Both timers start together, so the first day and the sun's path begin aligned.
        timeStartedSun = timeStarted;
    }

    private void Update()
    {
        float timeSinceStarted = Time.time - timeStarted;
        // Fraction of the current state elapsed. It can pass 1 on the frame that triggers a
        // change, but Color.Lerp and Mathf.Lerp clamp t to [0, 1], so that frame draws exactly the
        // target palette.
        float percentageComplete = timeSinceStarted / timeTaken;
    
        float timeSinceStartedSun = Time.time - timeStartedSun;
        // Covers four states. With timeTaken 20, timeTakenSun is 80, so at 40 s, the end of
        // MORNING, the sun is halfway along its path.
        float percentageCompleteSun = timeSinceStartedSun / timeTakenSun;

        switch(currentState)
        {
            case state.MORNINGSTAY:
                // Stay states still move the sun but leave every color untouched.
                moveSun(percentageCompleteSun);
                if(percentageComplete > 1f)  // 1f means 100 %
                    {
                        timeStarted = Time.time;
                        currentState = state.MORNING;
                        
                    }
                break;

            case state.MORNING:
                // Blends morning into midday; the MIDDAY, AFTERNOON and NIGHT cases repeat this
                // pattern with the next pair of palettes.
                for (int i = 0; i < spriteBackground1.Length; i++)
                {
                    spriteBackground1[i].color = Color.Lerp(morningColors[0], middayColors[0], percentageComplete);
                    spriteBackground2[i].color = Color.Lerp(morningColors[1], middayColors[1], percentageComplete);
                    spriteBackground3[i].color = Color.Lerp(morningColors[2], middayColors[2], percentageComplete);
                    spriteBackground4[i].color = Color.Lerp(morningColors[3], middayColors[3], percentageComplete);
                }

                for (int j = 0; j < spriteClouds.Length; j++)
                {
                    spriteClouds[j].color = Color.Lerp(morningColors[4], middayColors[4], percentageComplete);
                    spriteCloudShadows[j].color = Color.Lerp(morningColors[5], middayColors[5], percentageComplete);
                }

                materialSky.SetColor("_ColorBot", Color.Lerp(morningColors[6], middayColors[6], percentageComplete));
                materialSky.SetColor("_ColorTop", Color.Lerp(morningColors[7], middayColors[7], percentageComplete));

                moveSun(percentageCompleteSun);

                // A state change resets only timeStarted; the sun keeps its own clock.
                if(percentageComplete > 1f)  // 1f means 100 %
                    {
                        timeStarted = Time.time;
                        currentState = state.MIDDAY;
                    }

                break;

            case state.MIDDAY:
                for (int i = 0; i < spriteBackground1.Length; i++)
                {
                    spriteBackground1[i].color = Color.Lerp(middayColors[0], afternoonColors[0], percentageComplete);
                    spriteBackground2[i].color = Color.Lerp(middayColors[1], afternoonColors[1], percentageComplete);
                    spriteBackground3[i].color = Color.Lerp(middayColors[2], afternoonColors[2], percentageComplete);
                    spriteBackground4[i].color = Color.Lerp(middayColors[3], afternoonColors[3], percentageComplete);
                }

                for (int j = 0; j < spriteClouds.Length; j++)
                {
                    spriteClouds[j].color = Color.Lerp(middayColors[4], afternoonColors[4], percentageComplete);
                    spriteCloudShadows[j].color = Color.Lerp(middayColors[5], afternoonColors[5], percentageComplete);
                }

                materialSky.SetColor("_ColorBot", Color.Lerp(middayColors[6], afternoonColors[6], percentageComplete));
                materialSky.SetColor("_ColorTop", Color.Lerp(middayColors[7], afternoonColors[7], percentageComplete));

                moveSun(percentageCompleteSun);

                if(percentageComplete > 1f)  // 1f means 100 %
                    {
                        timeStarted = Time.time;
                        currentState = state.AFTERNOONSTAY;
                    }

                break;

            case state.AFTERNOONSTAY:
                moveSun(percentageCompleteSun);
                if(percentageComplete > 1f)  // 1f means 100 %
                    {
                        timeStarted = Time.time;
                        currentState = state.AFTERNOON;
                        // Each state switches on the first frame past its duration, so the sun
                        // timer can reach 1 a few frames before this point; the clamped Lerp then
                        // holds the sun at xSun[1] until it is hidden here.
                        sun.SetActive(false);

                    // These audio calls run once, on the frame of the change, not on every frame
                    // of the state.
                    GameDataSingleton.GetInstance.audioManager.PauseMusic(false);
                    GameDataSingleton.GetInstance.audioManager.NightFadeIn();
                    }
                break;

            case state.AFTERNOON:
                for (int i = 0; i < spriteBackground1.Length; i++)
                {
                    spriteBackground1[i].color = Color.Lerp(afternoonColors[0], nightColors[0], percentageComplete);
                    spriteBackground2[i].color = Color.Lerp(afternoonColors[1], nightColors[1], percentageComplete);
                    spriteBackground3[i].color = Color.Lerp(afternoonColors[2], nightColors[2], percentageComplete);
                    spriteBackground4[i].color = Color.Lerp(afternoonColors[3], nightColors[3], percentageComplete);
                }

                for (int j = 0; j < spriteClouds.Length; j++)
                {
                    spriteClouds[j].color = Color.Lerp(afternoonColors[4], nightColors[4], percentageComplete);
                    spriteCloudShadows[j].color = Color.Lerp(afternoonColors[5], nightColors[5], percentageComplete);
                }

                materialSky.SetColor("_ColorBot", Color.Lerp(afternoonColors[6], nightColors[6], percentageComplete));
                materialSky.SetColor("_ColorTop", Color.Lerp(afternoonColors[7], nightColors[7], percentageComplete));

                // The moon goes from the stars' starting color to opaque white during AFTERNOON
                // and back during NIGHT, and every star copies the moon's color.
                moon.color = Color.Lerp(dayStarsColor, nightStarsColor, percentageComplete);
                for(int i = 0; i < stars.Length; i++)
                    stars[i].color = moon.color;

                if(percentageComplete > 1f)  // 1f means 100 %
                        {
                            timeStarted = Time.time;
                            currentState = state.NIGHTSTAY;
                        }
                break;

            case state.NIGHTSTAY:
                // NIGHTSTAY neither moves the sun, which is inactive, nor changes any color.
                if(percentageComplete > 1f)  // 1f means 100 %
                        {
                            timeStarted = Time.time;
                            currentState = state.NIGHT;
                        GameDataSingleton.GetInstance.audioManager.PlayMusic(false);
                        GameDataSingleton.GetInstance.audioManager.NightFadeOut();
                        }
                break;

            case state.NIGHT:
            
                for (int i = 0; i < spriteBackground1.Length; i++)
                {
                    // NIGHT blends back to the morning palette, so the next MORNINGSTAY shows the
                    // same colors Start set.
                    spriteBackground1[i].color = Color.Lerp(nightColors[0], morningColors[0], percentageComplete);
                    spriteBackground2[i].color = Color.Lerp(nightColors[1], morningColors[1], percentageComplete);
                    spriteBackground3[i].color = Color.Lerp(nightColors[2], morningColors[2], percentageComplete);
                    spriteBackground4[i].color = Color.Lerp(nightColors[3], morningColors[3], percentageComplete);
                }

                for (int j = 0; j < spriteClouds.Length; j++)
                {
                    spriteClouds[j].color = Color.Lerp(nightColors[4], morningColors[4], percentageComplete);
                    spriteCloudShadows[j].color = Color.Lerp(nightColors[5], morningColors[5], percentageComplete);
                }

                materialSky.SetColor("_ColorBot", Color.Lerp(nightColors[6], morningColors[6], percentageComplete));
                materialSky.SetColor("_ColorTop", Color.Lerp(nightColors[7], morningColors[7], percentageComplete));

                moon.color = Color.Lerp(nightStarsColor, dayStarsColor, percentageComplete);
                for(int i = 0; i < stars.Length; i++)
                    stars[i].color = moon.color;

                if(percentageComplete > 1f)  // 1f means 100 %
                    {
                        timeStarted = Time.time;
                        currentState = state.MORNINGSTAY;
                        // Restarting the sun timer here, together with timeStarted, realigns the
                        // sun's path with the new day.
                        timeStartedSun = Time.time;
                        sun.SetActive(true);
                    }
                
                break;
        }
    }

    /// <summary>
    /// Places the sun on a fixed sine arch: x moves linearly from xSun[0] to xSun[1], and y depends
    /// only on x.
    /// </summary>
    void moveSun(float percentageComplete) {
        auxSunPos.x = Mathf.Lerp(xSun[0], xSun[1], percentageComplete);
        // Height peaks at 14 where x/3.2 + 1.1 = π/2, that is at x ≈ 1.51. For example, x = 0
        // gives 10·sin(1.1) + 4 ≈ 12.9.
        auxSunPos.y = 10f * Mathf.Sin(auxSunPos.x / 3.2f + 1.1f) + 4f;
        sun.transform.localPosition = auxSunPos;
        // Scale follows the same fraction from scaleSun to 3, with x and y kept equal.
        auxSunScale.x = Mathf.Lerp(scaleSun, 3f, percentageComplete);
        auxSunScale.y = auxSunScale.x;
        sun.transform.localScale = auxSunScale;
    }
}
