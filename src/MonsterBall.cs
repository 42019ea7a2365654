/*
 * Keeps a ball bouncing around the play area under 2D physics. SetInitPos and ContinueBalls launch
 * it with a force in a random direction, and OnCollisionEnter2D computes a reflected direction at
 * each wall hit. FixedUpdate pushes the ball along that direction once its speed falls below 0.5
 * on both axes. StopBall freezes it until SetInitPos or ContinueBalls runs again.
 */
using UnityEngine;

public class MonsterBall : MonoBehaviour
{
    Vector2 StartPos;
    Vector2 Reflect;
    Vector2 Incidence;
    Vector2 Normal;

    Vector2 HitPos;

    bool Stop;
    /// <summary>
    /// Set by a wall hit and cleared by StopBall; FixedUpdate only pushes the ball while it is set.
    /// </summary>
    bool Force;

    float Defultpower;
    /// <summary>
    /// Speed multiplier that MonsterBall_Ctr adjusts per level; it starts at 1 in Awake.
    /// </summary>
    public float Addpower;
    

    public void Awake()
    {
        Addpower = 1.0f;
    }
    public void SetInitPos()
    {
        Defultpower = 150f;
        Stop = false;
        Vector2 vPos;
        vPos.x = Random.Range(-1.5f, 1.6f);
        vPos.y = Random.Range(-3.0f, 3.1f);
        // Places the ball at a random point in roughly x −1.5 to 1.6 and y −3 to 3.1.
        gameObject.transform.position = vPos;


        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None | RigidbodyConstraints2D.FreezeRotation;

        // The launch impulse scales with Addpower; for example, Addpower 0.9 gives 150 × 0.9 = 135
        // in a random direction.
        Vector2 vForce = Random.insideUnitCircle.normalized * Defultpower * Addpower;
        GetComponent<Rigidbody2D>().AddForce(vForce);

        StartPos = gameObject.transform.position;
    }
    private void FixedUpdate()
    {
        if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) < 0.5f
            && Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) < 0.5f && Stop == false && Force == true)
        {
            GetComponent<Rigidbody2D>().AddForce(Reflect * Defultpower * Addpower);
        }
    }
    public void StopBall()
    {
        Stop = true;
        Force = false;
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll ;
    }
	public void OnCollisionEnter2D(Collision2D collision)
	{
        if (Stop == true)
        {
            return;
        }
		// Only objects tagged Wall or on layer 10 cause a bounce.
		if (collision.gameObject.tag == "Wall" || collision.gameObject.layer == 10)
        {
            Force = true;
            HitPos = collision.contacts[0].point;
            // The incidence runs from the last launch or bounce point to this contact, and
            // Vector2.Reflect mirrors it across the contact normal; for example, (1,−1) against
            // normal (0,1) gives (1,1), which normalises to about (0.71,0.71).
            Incidence = HitPos - StartPos;
            Normal = collision.contacts[0].normal;

            Reflect = Vector2.Reflect(Incidence, Normal);
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Reflect.Normalize();

            // A component within 0.05 of ±1 becomes ±0.93 and an exact 0 becomes a small positive
            // value, so the push never runs along a single axis.
            if(Reflect.x >= -1f && Reflect.x <= -0.95f)
            {
                Reflect.x = -0.93f;
            }
            else if(Reflect.x == 0f)
            {
                Reflect.x = 0.1f;
            }
            else
            {
                if (Reflect.x <= 1f && Reflect.x >= 0.95f)
                {
                    Reflect.x = 0.93f;
                }
            }
          


            if (Reflect.y >= -1f && Reflect.y <= -0.95f)
            {
                Reflect.y = -0.93f;
            }
            else if(Reflect.y == 0f)
            Reflect.y = 0.02f;
            else
            {
                if (Reflect.y <= 1f && Reflect.y >= 0.95f)
                {
                    Reflect.y = 0.93f;
                }
            }
            // The next bounce measures its incidence from here.
            StartPos = gameObject.transform.position;
        }
        
    }

    public void ContinueBalls()
    {
        Stop = false;
        GetComponent<Rigidbody2D>().constraints=  RigidbodyConstraints2D.None | RigidbodyConstraints2D.FreezeRotation;

        Vector2 vDir = Random.insideUnitCircle.normalized;
        
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().AddForce(vDir * Defultpower * Addpower);
        StartPos = gameObject.transform.position;

	}
}
