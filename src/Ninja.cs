/*
 * Controls the player ninja through a state machine. The BtJump touch enters kJumping. FixedUpdate
 * moves it sideways with wrap-around and steps the state. Triggers with Deadline, ScoreZone and
 * Floor count floors, end the run or ready the next one. Each step records a NinjaAction that
 * followers replay with a delay. Run totals go to GameManager on death or on a continue collision.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One recorded physics step; animation stays empty unless a new animation began in that step, so
/// followers call Play only on changes.
/// </summary>
public class NinjaAction
{
    public Vector3 position;
    public string animation = string.Empty;
}

public class Ninja : MonoBehaviour
{
    public enum State
    {
        kInvalid = 0,
        kAppear,
        kIdle,
        kDoJump,
        kJumping,
        kFall,
        kCollision,
        kDying,
        kDie,
    }

    private State m_state = State.kInvalid;

    public State CurrentState { get { return m_state; } }

    private Animator m_animator;


    /// <summary>
    /// Counts jumps since leaving kIdle; the first plays the jump sound, and each later one counts
    /// as a double jump and adds to the combo bonus.
    /// </summary>
    private int m_jumpCount = 0;
    /// <summary>
    /// Height recorded on entering kIdle; Update treats a drop of more than 0.15 below it as
    /// falling off.
    /// </summary>
    private float m_posY;

    /// <summary>
    /// 땅에 있을 때 나오는 연기
    /// </summary>
    private GameObject m_dust;

    private int m_floor;
    public int Floor { get { return m_floor; } }

    private int m_comboBonus;
    private int m_choco;
    public int Score { get; private set; }

    public string m_lastAnimationChange = string.Empty;

    private AudioSource m_jumpSound;
    private AudioSource m_doubleJumpSound;
    private AudioSource m_DyingSound;
    private AudioSource m_hitSound;
    private AudioSource m_floorSound;

    public GameObject m_explosion;

    public GameObject Follower;
    private List<NinjaAction> m_actions;
    private List<FollowerNinja> m_followers;
    public int FollowerCount { get { return m_followers.Count; } }


    void Awake()
    {
        TouchUtility.SetCallback("BtJump", OnBtJumpCallback, 50);
        m_dust = transform.Find("Dust").gameObject;
        m_animator = GetComponent<Animator>();
        m_jumpCount = 0;
        m_choco = 0;
        m_floor = 1;
        m_lastAnimationChange = string.Empty;
        m_actions = new List<NinjaAction>();

        UserManager.Instance.ChangeNinja(UserManager.Instance.CurrentNinja);

        ChangeState(State.kIdle);

        m_jumpSound = transform.Find("JumpSound").gameObject.GetComponent<AudioSource>();
        m_doubleJumpSound = transform.Find("DoubleJumpSound").gameObject.GetComponent<AudioSource>();
        m_DyingSound = transform.Find("DyingSound").gameObject.GetComponent<AudioSource>();
        m_hitSound = transform.Find("HitSound").gameObject.GetComponent<AudioSource>();
        m_floorSound = transform.Find("FloorSound").gameObject.GetComponent<AudioSource>();

        m_followers = new List<FollowerNinja>();

        // The right screen edge in world space, pushed out by 0.25, is where FixedUpdate wraps the
        // ninja to the mirrored left side.
        Vector3 screenBoundPos = new Vector3(Screen.width, 0);
        m_worldBoundPos = Camera.main.ScreenToWorldPoint(screenBoundPos);
        
        m_worldBoundPos.x += 0.25f;

        rigidbody2D = GetComponent<Rigidbody2D>();

        m_originPos = this.transform.localPosition;

        isPause = false;
    }

    Vector3 m_worldBoundPos;
    Rigidbody2D rigidbody2D;
    private bool isContinue = false;

    public void Dying()
    {
        ChangeState(State.kDying);
    }


    public void OnBtJumpCallback(TouchPhase phase, Vector3 pos)
    {
        // Jumping is allowed from the ground and again while airborne, and each further press in
        // the air counts as another double jump.
        if (State.kJumping == m_state || State.kIdle == m_state)
        {
            ChangeState(State.kJumping);
        }
    }

    private Vector3 m_originPos;
    private bool isPause = false;
    void Update()
    {
        if (isPause)
        {
            return;
        }

        if (State.kIdle == m_state)
        {
            // A drop below the landing height ends the run, or, if a continue is armed, takes the
            // collision path that opens the result UI.
            if (m_posY - 0.15f > this.transform.position.y)
            {
                if (true == isContinue)
                {
                    ChangeState(State.kCollision);

                }
                else
                {
                    ChangeState(State.kDying);
                }

                return;
            }
        }
    }


    private bool isDeadLineCollision = false;

    void FixedUpdate()
    {
        if (isPause)
        {
            return;
        }


        // Sideways travel stops while dying or appearing. Otherwise the ninja moves 0.09 per step,
        // and once past the bound it jumps to -bound: with a bound of 3.0 it reappears at -3.0.
        if (m_state != State.kDying && m_state != State.kAppear)
        {
            Vector3 position = this.transform.position;
            if (position.x >= m_worldBoundPos.x)
            {
                position.x = -m_worldBoundPos.x;
            }
            else
            {
                position.x += 0.09f;

            }

            this.transform.position = position;
        }

        FixedUpdateState();


        //뭔가 애니매이션의 변화가 있으면(점프, 2단점프 등)
        NinjaAction action = new NinjaAction();
        // This is built after FixedUpdateState so this step's state change is captured. The field
        // is then cleared so the next action carries no animation.
        action.position = transform.position;
        action.animation = m_lastAnimationChange;
        m_lastAnimationChange = string.Empty;

        m_actions.Add(action);
        //최대 200 개 까지만
        if (200 < m_actions.Count)
        {
            m_actions.RemoveAt(0);
        }


        foreach (FollowerNinja follower in m_followers)
        {
            follower.ApplyAction(m_actions[m_actions.Count - follower.Line * 7]);
        }
    }

    public void EarnedChoco(int amount)
    {
        m_choco += amount;
    }

    void onFinished()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The deadline ends the run, unless a continue is armed above floor 1, in which case
        // kCollision stops the ninja in place. The flag then blocks further score zones.
        if ("Deadline" == col.gameObject.tag)
        {
            if (isContinue && m_floor > 1)
            {
                ChangeState(State.kCollision);
            }
            else
            {
                ChangeState(State.kDying);
            }
            isDeadLineCollision = true;

        }
        else if ("ScoreZone" == col.gameObject.tag)
        {
            if (isDeadLineCollision)
            {
                return;
            }

            //한번에 여러번 점수가 오르는 경우를 방지하기 위해서 collider를 끈다.
            col.gameObject.SetActive(false);

            m_floor++;

            if (null != GameObject.Find("CurrentFloor"))
            {
                // The score is floors cleared plus combo bonus plus 10 per follower; reaching
                // floor 6 with 2 combos and 1 follower shows 5 + 2 + 10 = 17.
                GameObject.Find("CurrentFloor").GetComponent<UILabel>().text = ((m_floor - 1) + m_comboBonus + m_followers.Count * 10).ToString();
            }
        }
        else if ("Floor" == col.gameObject.tag)
        {
            // Landing counts only while dying. It goes idle and sets m_posY to -10 so Update's
            // fall check cannot fire. GameManager is readied, and every follower is destroyed.
            if (State.kDying == m_state)
            {
                m_floorSound.Play();
                Explosion();
                ChangeState(State.kIdle);
                m_posY = -10;

                GameManager.Instance.Ready();

                foreach (FollowerNinja follower in m_followers)
                {
                    GameObject.Destroy(follower.gameObject);
                }
                m_followers.Clear();
            }
        }
    }

    /// <summary>
    /// Runs the old state's exit work before the new state's entry work; re-entering the same
    /// state, as repeated jumps do, runs both.
    /// </summary>
    private void ChangeState(State state)
    {
        //나가면서 처리할 일
        switch (m_state)
        {
            case State.kIdle:
                {
                    // Leaving the ground resets the count, so the next kJumping entry is a first
                    // jump again.
                    m_jumpCount = 0;
                    //꺼짐(나갈때)
                    m_dust.SetActive(false);
                }
                break;
            case State.kDoJump:
                {
                }
                break;
            case State.kJumping:
                {
                }
                break;
            case State.kDying:
                {
                }
                break;
        }

        m_state = state;

        //새로 들어가면서 상태변경 초기화
        switch (m_state)
        {
            case State.kIdle:   //놀기 / 지금은 가만이 서있기
                {
                    m_posY = this.transform.position.y;
                    m_animator.Play("Ninja_Idle");
                    m_lastAnimationChange = "Ninja_Idle";

                    //보임(들어올때)
                    m_dust.SetActive(true);
                }
                break;
            case State.kDoJump:
                {
                }
                break;
            case State.kJumping:
                {
                    // From the second jump on, each jump plays the double-jump sound, raises the
                    // combo bonus and refreshes the CurrentFloor label.
                    ++m_jumpCount;
                    if (m_jumpCount <= 1)
                    {
                        m_jumpSound.Play();
                    }
                    else
                    {
                        m_doubleJumpSound.Play();
                        ++m_comboBonus;
                        GameObject.Find("CurrentFloor").GetComponent<UILabel>().text = ((m_floor - 1) + m_comboBonus + m_followers.Count * 10).ToString();
                        
                    }

                    rigidbody2D.velocity = new Vector2(0f, 12.1f);
                    m_animator.Play("Ninja_DoJump");
                    m_lastAnimationChange = "Ninja_DoJump";
                }
                break;
            case State.kCollision:
                {
                    // Gravity and velocity are zeroed, and y is snapped to -1.5 + (floor - 2) * 2,
                    // so floor 5 gives 4.5. isPause then stops Update and FixedUpdate until
                    // Continue.
                    rigidbody2D.gravityScale = 0;
                    m_hitSound.Play();
                    rigidbody2D.velocity = Vector2.zero;
                    Vector3 pos = transform.position;
                    pos.y = -1.5f + (m_floor - 2) * 2;
                    transform.position = pos;

                    m_posY = pos.y;
                    GameManager.Instance.OpenResultUI((m_floor - 1), m_comboBonus, m_choco, m_followers.Count);
                    m_jumpCount = 0;
                    isPause = true;
                }
                break;
            case State.kDying:
                {
                    // The ground is hidden, and on floor 1 only the ninja gets an upward kick.
                    // Score is taken and the totals go to GameManager before floor, combo, jumps
                    // and choco reset.
                    rigidbody2D.gravityScale = 3;

                    GameManager.Instance.m_scene.m_floorGround.SetActive(false);
                    if (1 == m_floor)
                    {
                        rigidbody2D.velocity = new Vector2(0f, 5f);
                    }
                    m_hitSound.Play();
                    m_DyingSound.Play();
                    Explosion();
                    m_animator.Play("Ninja_Dying");
                    m_lastAnimationChange = "Ninja_Dying";

                    Score = (m_floor - 1) + m_comboBonus + m_followers.Count * 10;

                    GameManager.Instance.GameOver(m_floor - 1, m_comboBonus, m_choco, m_followers.Count);
                    m_floor = 1;
                    m_comboBonus = 0;
                    m_jumpCount = 0;
                    m_choco = 0;

                    isPause = false;
                }
                break;
        }
    }


    void FixedUpdateState()
    {
        switch (m_state)
        {
            case State.kAppear:
                {

                }
                break;
            case State.kIdle:
                {

                }
                break;
            case State.kDoJump:
                {
                    ChangeState(State.kJumping);
                }
                break;
            case State.kJumping:
                {
                    if (0 == rigidbody2D.velocity.y)//속도가0이면
                    {
                        ChangeState(State.kIdle);
                    }
                }
                break;
            case State.kFall:
                {
                    if (0 == rigidbody2D.velocity.y)
                    {
                        rigidbody2D.velocity = new Vector2(0f, 5f);
                        ChangeState(State.kDying);
                    }
                }
                break;
            case State.kCollision:
                {
                    //충돌중..
                    ChangeState(State.kIdle);
                }
                break;
            case State.kDying:
                {
                    //하강중.. 중력을 받는다.
                }
                break;
        }

    }

    public void Explosion()
    {
        Instantiate(m_explosion, this.transform.position, this.transform.rotation);
    }

    /// <summary>
    /// The new follower is put on the next Line and gets a random owned ninja not used by the
    /// player or another follower. With owned {1,3,5}, current 1 and a follower on 3, it gets 5.
    /// </summary>
    public void AddFollower()
    {
        FollowerNinja follower = Instantiate(Follower, this.transform.position, this.transform.rotation).GetComponent<FollowerNinja>();
        follower.Line = m_followers.Count + 1;

        List<int> list = new List<int>();
        list.AddRange(UserManager.Instance.NinjaList);

        //이미 있는 닌자들을 리스트에서 삭제
        foreach (FollowerNinja ninja in m_followers)
        {
            list.Remove(ninja.NinjaId);
        }
        list.Remove(UserManager.Instance.CurrentNinja);
        follower.NinjaId = list[UnityEngine.Random.Range(0, list.Count)];

        GameObject explosion = Instantiate(m_explosion);
        explosion.transform.parent = follower.transform;
        explosion.transform.localPosition = new Vector3();

        m_followers.Add(follower);
    }

    /// <summary>
    /// Arms the continue path so the next deadline or fall ends in kCollision instead of kDying,
    /// and lets score zones count again.
    /// </summary>
    public void InitContinue()
    {
        isContinue = true;
        isDeadLineCollision = false;
    }

    /// <summary>
    /// Leaves continue mode, unpauses, restores the gravity of 3 that kCollision zeroed, and
    /// resumes from kIdle at the current height.
    /// </summary>
    public void Continue()
    {
        isContinue = false;
        isPause= false;
        rigidbody2D.gravityScale = 3;
        isDeadLineCollision = false;
        ChangeState(State.kIdle);
    }
}
