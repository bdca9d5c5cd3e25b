/*
 * Flies one thrown item, a candy, a coin or an extra life, from the zeppelin towards the win line.
 * On enable it starts at the zeppelin and drops straight down; after the first bounce that Bounced
 * detects, it moves forward along amplitude·sin((x − initialX)/period) arcs whose sign flips at
 * each bounce. Crossing xWinLine low enough scores it, falling below yDeathLine loses it, and both
 * paths end in BallDone, which hides it and notifies PatternManager. A game-over event explodes it
 * instead, without that notice.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
    private const float MAXSPIN = 500.0f;

    // Configuración de la trayectoria senoidal
    public float amplitude = 5.0f;
    public float period = 5.0f;
    public float speed = 0.3f;
    public float delay = 1.0f;
    public float initialX;
    public bool coin;
    public bool extraLife;

    private bool newTraj = true;
    private Vector3 traj;
    private Vector3 auxTraj;
    /// <summary>
    /// Stays 0 during the first drop; afterwards it is ±1, flipped at each bounce to choose the
    /// next arc's phase.
    /// </summary>
    private int signo;
    private float lastY;
    private float desfase;
    private const float ERROR = 0.4f;
    private float randSpin;
    private float slowSpeed;
    private float piMedios;
    private float iXT;

    Zeppelin mZeppelin;
    CandyManager mCandy;
    ParticleManager mParticle;
    PatternManager mPattern;
    Truck mTruck;
    ScoreManager mScore;
    GameManager mGame;

    void OnEnable()
    {

        signo = 0;
        newTraj = true;

        mZeppelin = Zeppelin.Instance;
        mCandy = CandyManager.Instance;
        mParticle = ParticleManager.Instance;
        mPattern = PatternManager.Instance;
        mTruck = Truck.Instance;
        mScore = ScoreManager.Instance;
        mGame = GameManager.Instance;

        slowSpeed = speed * 0.6f;
        piMedios = Mathf.PI / 2.0f;
        iXT = initialX / period;

        //Pos inicial
        traj = mZeppelin.transform.position;
        traj.z += 1.5f;
        transform.position = traj;

        //Eventos
        GameManager.OnGameOver += ExplodeBall;
        if (extraLife)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = mCandy.candiesSprites[0];
            mZeppelin.CandyAudio();
        }
        else if(!coin)
        {
            // The int overload of Random.Range excludes its upper bound, so a candy picks from
            // sprites 1 to Count−1, leaving sprite 0 for the extra life.
            gameObject.GetComponent<SpriteRenderer>().sprite = mCandy.candiesSprites[Random.Range(1, mCandy.candiesSprites.Count)];
            mZeppelin.CandyAudio();
        }
        else
        {
            mZeppelin.CoinAudio();
        }
            
        randSpin = Random.Range(-MAXSPIN, MAXSPIN);
    }

    void ExplodeBall()
    {
        mParticle.ShowCrashParticles(transform.position);
        GameManager.OnGameOver -= ExplodeBall;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update() {

        if(!coin)
            transform.Rotate(Vector3.forward, randSpin * Time.deltaTime);

        if (signo == 0)
        {
            traj.x += Time.deltaTime * slowSpeed;
            // x is held at the current position, so the item falls vertically while traj.x only
            // advances the cosine. The starting height follows the zeppelin on every frame.
            traj.y = (mZeppelin.transform.position.y - 1f) * Mathf.Cos((traj.x - initialX));
            auxTraj = traj;
            auxTraj.x = transform.position.x;
            transform.localPosition = auxTraj;
            if (Bounced())
            {
                traj.x = transform.position.x;
                // With this phase, CalculateTraj gives amplitude·sin((x − initialX)/period), which
                // rises from 0 at x = initialX.
                desfase = -piMedios - iXT;
                signo = 1;
            }
            else if (traj.y < mPattern.yDeathLine)
            {
                BallLost();
            }
        }
        else
        {
            traj.x += Time.deltaTime * speed;
            traj.y = CalculateTraj(desfase);
            transform.position = traj;

            // lastY is stale on the first frame of a new arc, so the descent test waits one frame.
            if (newTraj)
                newTraj = false;
            else if (traj.y < lastY)
            {
                // Bounced is checked only while the item descends and before the win line; the &&
                // keeps its force and sound from firing past that line.
                if(traj.x < mPattern.xWinLine && Bounced())
                {
                    // Shifting the phase by π mirrors the arc, so a curve that reached 0 while
                    // heading negative rises again. With period 5, each arc spans about 15.7 in x.
                    desfase = signo * piMedios - iXT;
                    signo = -signo;
                    newTraj = true;
                    if (!coin)
                        randSpin = Random.Range(-MAXSPIN, MAXSPIN);
                }
                else if (traj.y < mPattern.yDeathLine)
                {
                    BallLost();
                }
            }
            if(traj.x > mPattern.xWinLine)
            {
                auxTraj = transform.position;
                auxTraj.z = 0.6f;
                transform.position = auxTraj;
                if (traj.y < 3)
                    mTruck.SpitAnim();
                //Win
                if (traj.y < 0.5f)
                {
                    if (coin)
                        mScore.IncrementCoins();
                    else if (extraLife)
                        mGame.IncreaseLifeBar();
                    else
                    {
                        mParticle.ShowConfettiParticles(transform.position);
                        if(!mGame.ShowTutorial)
                            mScore.IncrementScore(false);
                    }
                    
                    mPattern.BallOK();
                    mTruck.Shake(coin);
                    BallDone();
                }
            }
            lastY = traj.y;
        }
    }

    void BallLost()
    {
        mParticle.ShowCrashParticles(transform.position);
        // Only a lost candy costs life and combo; a lost coin plays its sound, and a lost extra
        // life shows particles only.
        if (!coin && !extraLife)
        {
            mPattern.CameraShake();
            if(!mGame.ShowTutorial)
                mGame.DecreaseLifeBar();
            mGame.PlayCandySmash();
            mScore.Combo = 0;
        }
        else if (coin)
            mGame.PlayCoinSmash();
        BallDone();
    }

    bool Bounced()
    {
        // A bounce counts only within ±0.4 of zero height and with a collider straight above or
        // below.
        if (traj.y > ERROR || traj.y < -ERROR)
            return false;

        RaycastHit2D hitDown = Physics2D.Raycast(transform.position, Vector2.down);
        RaycastHit2D hitUp = Physics2D.Raycast(transform.position, Vector2.up);
        if (hitDown.collider == null && hitUp.collider == null)
            return false;

        // The force and the sound run on every true result, so callers should call this only where
        // a bounce should count.
        mGame.ApplyForce(transform.position);

        if (coin)
            mGame.PlayCoin();
        else
            mGame.PlayBounce();

        return true;
    }

    void BallDone()
    {
        GameManager.OnGameOver -= ExplodeBall;
        gameObject.SetActive(false);
        // PatternManager is notified only while the game is playing.
        if (mGame.Playing)
            mPattern.FinishedBall();
    }

    float CalculateTraj(float desfase)
    {
        return amplitude * Mathf.Cos(traj.x / period + desfase);
    }
}
