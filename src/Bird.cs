/*
 * Drives one flying target: Update runs a state machine that sets its Rigidbody2D velocity to
 * bounce it between bounds, fly level, swoop, rise into place or fly out. An arrow trigger costs a
 * hit point, scores through GameScene, sticks the arrow to the bird after a short delay and picks
 * the next movement at random. At zero hit points physics takes over the fall. Reset must run
 * before reuse: it refills hit points, releases stuck arrows, zeroes gravity and returns to IDLE.
 * Public setters tune scale, speed, climb height and hit points.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bird : MonoBehaviour
{
    public bool m_isAlive = false;
	public int hp = 1;
	public TextMesh m_textChant;
	private GameObject m_objectArrow;
	private GameObject m_objectArrow2;
    public GameObject m_rootHeadshot;
    public GameObject m_objectShadow;
    public ParticleSystem m_particleBlood;

    void Start () 
	{
		// Start heading left (1) and downward (-1). A SWOOPUP hands over to RUN unless a hit picks
		// otherwise.
		m_moveDirection = 1;
		m_moveDirectionVertical = -1;
        m_nextState = MTCHAR_STATES.RUN;
    }

	public void SetMaxFlight(float maxFlight)
	{
		m_maxFlight = maxFlight;
	}
	
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Arrow")
        {
			if (m_isAlive)
			{	
				m_particleBlood.Emit(100);
				// Scores on every hit, not only the killing one.
				GameScene.instance.Score(1);
				
				// HitRoutine is handed this arrow, so two hits within its 0.03 s delay attach
				// each their own.
				GameObject arrow = coll.gameObject;
				LeanTween.delayedCall(0.03f, () => HitRoutine(arrow));
				GameScene.instance.Hit(transform.position);
				// The last arrow is also kept here, so Reset releases it even if HitRoutine never
				// attached it.
				m_objectArrow = coll.gameObject;
				
				// Roll 0–99: above 60 (39%) resumes bouncing flight, 46–60 (15%) climbs to 7 or 8,
				// 26–45 (20%) climbs to 2–4, and 0–25 (26%) flies level. The integer Random.Range
				// leaves out its upper bound.
				int chance = Random.Range(0,100);
				if (chance>60)
					Run(m_maxSpeed);
				else if (chance>45)
				{
					m_maxFlight = Random.Range(7, 9);
					m_currentState = MTCHAR_STATES.SWOOPUP;
					// Above 60 (39%) the bird bounces after the climb, otherwise it flies level.
					// SWOOPUP in Update reads m_nextState.
					int chance2 = Random.Range(0,100);
					if (chance2>60)
					{
						m_nextState = MTCHAR_STATES.RUN;
					}
					else
					{
						m_nextState = MTCHAR_STATES.RUNSTRAIGHT;
					}
				}
				else if (chance>25)
				{
					m_maxFlight = Random.Range(2, 5);
					m_currentState = MTCHAR_STATES.SWOOPUP;
					int chance2 = Random.Range(0,100);
					if (chance2>60)
					{
						m_nextState = MTCHAR_STATES.RUN;
					}
					else
					{
						m_nextState = MTCHAR_STATES.RUNSTRAIGHT;
					}
				}
				else
				{
					RunStraight(m_maxSpeed);
				}
		
						
				// At zero or below the bird enters DIE and is no longer alive, so arrows and
				// border checkers pass it by. Update leaves DIE alone, so gravity and the forces
				// below move it.
				currenthp -= 1;
				if (currenthp <= 0)
				{
                    m_isAlive = false;
                    m_objectShadow.SetActive(false);
                    m_textChant.text = string.Empty;
                    m_currentState = MTCHAR_STATES.DIE;

                    // Unfreezing rotation lets the torque spin the falling body. 70% are pushed
                    // down under gravity 3–5, and the rest are tossed up and right under gravity
                    // 2.
                    GetComponent<Rigidbody2D>().freezeRotation = false;
                    int chanceFall = Random.Range(0,100);
                    if (chanceFall < 70)
                    {
                        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -500));
                        GetComponent<Rigidbody2D>().gravityScale = Random.Range(3,6);
                        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-400,-800));
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().AddForce(new Vector2(100, 500));
                        GetComponent<Rigidbody2D>().gravityScale = 2;
                        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-400,-800));
                    }
				}
			}
			
        }
    }

	/// <summary>
	/// Runs 0.03 s after the hit, and the check skips an arrow destroyed in between. With its
	/// collider off and its body kinematic, the parented arrow rides on the bird without hitting it
	/// again until Reset releases it.
	/// </summary>
	void HitRoutine(GameObject arrow)
	{
		if (arrow)
		{
			arrow.transform.parent = transform;
			arrow.GetComponent<BoxCollider2D>().enabled = false;
			arrow.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			arrow.GetComponent<Rigidbody2D>().isKinematic = true;
			arrow.transform.localPosition = Vector3.zero;
			arrow.transform.localEulerAngles = new Vector3(0,0,Random.Range(0,360));
			m_listArrows.Add(arrow);

		}	
	}

	private float m_minSpawnRange = 0;
	private float m_moveSpeed = 5;
	private float m_moveSpeedVertical = 3;
	/// <summary>
	/// 1 means heading left through MoveLeft, and any other value means heading right. It flips at
	/// x beyond ±5.6.
	/// </summary>
	private float m_moveDirection = 1;
	/// <summary>
	/// 1 rises, -1 sinks and 0 keeps level. MoveLeft and MoveRight multiply the vertical velocity
	/// by it.
	/// </summary>
	private float m_moveDirectionVertical = 1;
	private float m_defaultScale = 0.7f;
	/// <summary>
	/// Set by Run and RunStraight, it scales both axes: 1.2 gives speed 6 horizontally and 3.6
	/// vertically.
	/// </summary>
	private float m_speedMultiplier = 1;
	/// <summary>
	/// Negative, so SWOOP moves down at 10 units/s. SWOOPUP negates it and moves up.
	/// </summary>
	private float m_swoopSpeed = -10;
	/// <summary>
	/// Local y that a SWOOPUP must pass before switching to m_nextState.
	/// </summary>
	private float m_maxFlight = 9;
	private float m_maxSpawnRange = 9;
	private float m_maxSpeed = 1.5f;
    /// <summary>
    /// Hit points left. Only Reset refills them from hp.
    /// </summary>
    private int currenthp;
	public AudioClip m_audioSwoosh;

    public MTCHAR_STATES m_currentState = MTCHAR_STATES.IDLE;
    private MTCHAR_STATES m_nextState = MTCHAR_STATES.IDLE;

	public void SetChant(int currentbird)
	{
		// Gives 0–4. Values 3 and 4 both reach the final else, so the last chant is twice as
		// likely. A currentbird outside 0–8 leaves the text as it was.
		int pickrandom = Random.Range(0,5);
		if (currentbird == 0)
		{
			if (pickrandom == 0)
				m_textChant.text = "One Big Fight!";
			else if (pickrandom == 1)
				m_textChant.text = "Fight Blue and White!";
			else if (pickrandom == 2)
				m_textChant.text = "Go Blue Eagle!";
			else m_textChant.text = "One Big Fight!";
		}
		else if (currentbird == 1)
		{
			if (pickrandom == 0)
				m_textChant.text = "Fight!";
			else if (pickrandom == 1)
				m_textChant.text = "Shout and Cheer!";
			else if (pickrandom == 2)
				m_textChant.text = "Hey hey!";
			else m_textChant.text = "Maroons!";
		}
		else if (currentbird == 2)
		{
			if (pickrandom == 0)
				m_textChant.text = "Fight!";
			else if (pickrandom == 1)
				m_textChant.text = "Go Fight!";
			else if (pickrandom == 2)
				m_textChant.text = "Victory!";
			else m_textChant.text = "Charge!";
		}
		else if (currentbird == 3)
		{
			if (pickrandom == 0)
				m_textChant.text = "Black gold black white!";
			else if (pickrandom == 1)
				m_textChant.text = "Animo Cheers!";
			else if (pickrandom == 2)
				m_textChant.text = "Tamaraw!";
			else m_textChant.text = "Power!";
		}
		else if (currentbird == 4)
		{
			if (pickrandom == 0)
				m_textChant.text = "Go Fight";
			else if (pickrandom == 1)
				m_textChant.text = "Warriors!";
			else if (pickrandom == 2)
				m_textChant.text = "Go Go Go!";
			else m_textChant.text = "Go Fight Red and White!";
		}
		else if (currentbird == 5)
		{
			if (pickrandom == 0)
				m_textChant.text = "Go Go Go";
			else if (pickrandom == 1)
				m_textChant.text = "Cheer!";
			else if (pickrandom == 2)
				m_textChant.text = "Lets Go!";
			else m_textChant.text = "Bulldogs!";
		}
		else if (currentbird == 6)
		{
			if (pickrandom == 0)
				m_textChant.text = "Go Go Go";
			else if (pickrandom == 1)
				m_textChant.text = "Soar High!";
			else if (pickrandom == 2)
				m_textChant.text = "Falcons!";
			else m_textChant.text = "Lets go win this fight!";
		}
		else if (currentbird == 7)
		{
			if (pickrandom == 0)
				m_textChant.text = "Bitter is Better";
			else if (pickrandom == 1)
				m_textChant.text = "Dont worry im strong";
			else if (pickrandom == 2)
				m_textChant.text = "#hugot!";
			else m_textChant.text = "Its Complicated";
		}
		else if (currentbird == 8)
		{
			if (pickrandom == 0)
				m_textChant.text = "Go Fight";
			else if (pickrandom == 1)
				m_textChant.text = "Animo";
			else if (pickrandom == 2)
				m_textChant.text = "Go Fight";
			else m_textChant.text = "Lions!";
		}
	}
	
	public void SetHP(int _hp)
	{
		hp = _hp;
	}

	public List<GameObject> m_listArrows;
	
	/// <summary>
	/// Stuck arrows are moved under the scene's arrow root and made dynamic so they drop away, and
	/// then the list is cleared. Zero gravity keeps a live bird from falling while velocity drives
	/// it. The chant text cleared on death is not restored here.
	/// </summary>
	public void Reset()
	{
        m_isAlive = true;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        if (m_objectArrow)
			{
            m_objectArrow.transform.parent = GameScene.instance.m_objectRootArrows.transform;
            m_objectArrow.GetComponent<Rigidbody2D>().isKinematic = false;
            m_objectArrow = null;
            }
		foreach (GameObject go in m_listArrows)
		{
            go.transform.parent = GameScene.instance.m_objectRootArrows.transform;
            go.GetComponent<Rigidbody2D>().isKinematic = false;
		}
		m_listArrows.Clear();

        transform.localEulerAngles = Vector3.zero;
        GetComponent<Rigidbody2D>().freezeRotation = true;
        m_objectShadow.SetActive(true);
        currenthp = hp;
        m_objectShadow.SetActive(true);
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        m_currentState = MTCHAR_STATES.IDLE;
    }

	void Update()
    {
		// IDLE and DIE set nothing. An idle bird keeps its current velocity, which Reset zeroes,
		// and a dead one is left to gravity and the death forces.
		if (m_currentState == MTCHAR_STATES.IDLE)
		{
        }
		else if (m_currentState == MTCHAR_STATES.RUN)
		{
			if (m_moveDirection == 1)
			{
				MoveLeft();
			}
			else 
			{
				MoveRight();
			}
			
			if (m_moveDirectionVertical == 1)
			{
				MoveUp();
			}
			else 
			{
				MoveDown();
			}
            // ITS RUNING
        }
		else if (m_currentState == MTCHAR_STATES.RUNSTRAIGHT)
		{
			if (m_moveDirection == 1)
			{
				MoveLeft();
			}
			else 
			{
				MoveRight();
			}
			
        }
		else if (m_currentState == MTCHAR_STATES.SETUP)
        {
            // Rises at 11 units/s until local y reaches -7, then stops and idles.
            if (this.gameObject.transform.localPosition.y < -7)
			{
                GetComponent<Rigidbody2D>().velocity = new Vector3(0, 11, 0);
            }
			else
			{
                GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
                m_currentState = MTCHAR_STATES.IDLE;
            }
        }
		else if (m_currentState == MTCHAR_STATES.DIE)
        {
            
        }
		else if (m_currentState == MTCHAR_STATES.RUNOUT)
		{
			// Leaves with a fixed horizontal speed of 5 and an upward speed of 12 times the
			// multiplier. There is no bound check, so the bird keeps going.
			if (m_moveDirection == 1)
			{
				RunLeft();
			}
			else 
			{
				RunRight();
			}
			
		}
		else if (m_currentState == MTCHAR_STATES.SWOOP)
		{
            GetComponent<Rigidbody2D>().velocity = new Vector3(0, m_swoopSpeed, 0);
		}
		else if (m_currentState == MTCHAR_STATES.SWOOPUP)
		{
            GetComponent<Rigidbody2D>().velocity = new Vector3(0, -m_swoopSpeed, 0);
            // With m_maxFlight 3, a climb from y -1 at 10 units/s takes about 0.4 s before
            // movement resumes.
            if (transform.localPosition.y > m_maxFlight)
			{
				if (m_nextState == MTCHAR_STATES.RUN)
					Run(m_maxSpeed);
				else RunStraight(m_maxSpeed);
			}
		}
	}
	
	public void SetMaxSpeed(float maxSpeed)
	{
		m_maxSpeed = maxSpeed;
	}
	
	public void RunOut()
	{
		m_currentState = MTCHAR_STATES.RUNOUT;
	}
	
	public void SetScale(float scale)	
	{
		m_defaultScale = scale;
		transform.localScale = new Vector3(m_defaultScale,m_defaultScale,m_defaultScale);
	}

	public void Run(float maxSpeed=1)
	{
        transform.localEulerAngles = new Vector3(0, 0, 0);
        transform.localScale = new Vector3(m_defaultScale, m_defaultScale, m_defaultScale);

		// The float Random.Range includes both ends. With the default max of 1.5 the multiplier
		// lies in 0.7–1.5.
		m_speedMultiplier = Random.Range(0.7f,maxSpeed);
		
		
		// Each Run starts the bounce upward.
		m_moveDirectionVertical = 1;
		m_currentState = MTCHAR_STATES.RUN;
	}
	
	public void RunStraight(float maxSpeed=1)
	{
        transform.localEulerAngles = new Vector3(0, 0, 0);
        transform.localScale = new Vector3(m_defaultScale, m_defaultScale, m_defaultScale);

        m_speedMultiplier = Random.Range(0.7f,maxSpeed);
		
		
		// A vertical direction of zero makes MoveLeft and MoveRight give level flight.
		m_moveDirectionVertical = 0;
		m_currentState = MTCHAR_STATES.RUNSTRAIGHT;
	}

	void MoveLeft()
	{
		GetComponent<Rigidbody2D>().velocity = new Vector3(-m_moveSpeed*m_speedMultiplier, m_moveSpeedVertical*m_moveDirectionVertical*m_speedMultiplier, 0);
        // A positive x scale faces left, and MoveRight mirrors the sprite with a negative x.
        transform.localScale = new Vector3(m_defaultScale, m_defaultScale, m_defaultScale);
		// The direction flips past the edge, so on the next frame Update calls MoveRight and the
		// sound plays once per turn.
		if (transform.localPosition.x < -5.6f)
		{
			m_moveDirection = -1;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioSwoosh);
		}
    }

	void MoveRight()
	{
        GetComponent<Rigidbody2D>().velocity = new Vector3(m_moveSpeed*m_speedMultiplier, m_moveSpeedVertical*m_moveDirectionVertical*m_speedMultiplier, 0);
        transform.localScale = new Vector3(-m_defaultScale, m_defaultScale, m_defaultScale);
		if (transform.localPosition.x > 5.6f)
		{
			m_moveDirection = 1;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioSwoosh);
		}
    }
	
	void RunLeft()
	{
        GetComponent<Rigidbody2D>().velocity = new Vector3(-5, m_moveSpeedVertical*1*m_speedMultiplier*4, 0);
        transform.localScale = new Vector3(m_defaultScale, m_defaultScale, m_defaultScale);
    }

	void RunRight()
	{
        GetComponent<Rigidbody2D>().velocity = new Vector3(5, m_moveSpeedVertical*1*m_speedMultiplier*4, 0);
        transform.localScale = new Vector3(-m_defaultScale, m_defaultScale, m_defaultScale);
    }

	void MoveDown()
	{
		// MoveDown and MoveUp only flip the vertical direction, at y -1 and 9. MoveLeft and
		// MoveRight apply it to the velocity.
		if (transform.localPosition.y < -1)
		{
			m_moveDirectionVertical = 1;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioSwoosh);
		}
	}
	

	void MoveUp()
	{
		if (transform.localPosition.y > 9)
		{
			m_moveDirectionVertical = -1;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioSwoosh);
		}
	}
	

}
