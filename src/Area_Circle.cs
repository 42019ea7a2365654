/*
 * Drives one pooled circle while the player holds the pointer: each physics step it follows the
 * pointer's movement and grows, until Area_Ctr.CreateComplate stops growth and turns on gravity.
 * Area_Ctr activates the circle, sets _bScale and seeds InPutPos with the touch point, and
 * FixedUpdate then runs MoveLimit before SclaeUp. Contact flags kept by the collision callbacks
 * limit the directions the circle may be dragged, and its live radius is passed to Data_Manager on
 * every drag step. SetInit, StopCircle and ContinueCircle reset, freeze or release the circle.
 */
using UnityEngine;

public class Area_Circle : MonoBehaviour
{
    /// <summary>
    /// True while the circle is being created; FixedUpdate moves and grows it only then, and
    /// OnCollisionEnter2D reacts only then.
    /// </summary>
    public bool _bScale;
    /// <summary>
    /// Starting scale, restored by SetInit; SclaeUp grows the circle by a tenth of it each step.
    /// </summary>
    public Vector3 OriginScale;
    /// <summary>
    /// World pointer position from the previous drag step, with z zeroed; MoveLimit subtracts it
    /// from the current position to get this step's displacement.
    /// </summary>
    public Vector3 InPutPos;
    Vector3 MovePos;
    Vector3 LimitPos;

    Color CircleColor;
    float Color_V;

    /// <summary>
    /// One flag per contact layer 12 to 15, in that order, set while touching and cleared on exit.
    /// </summary>
    public bool[] _bWallCollision;
    
    void Awake()
    {
        OriginScale = Vector3.one * 0.05f;
        _bWallCollision = new bool[4];

    }

    void FixedUpdate()
    {
        if (_bScale)
        {
            MoveLimit();
            // A circle that MoveLimit has just completed grows no further.
            if (!_bScale)
                return;
            SclaeUp();
            SoundManager._Inst.Sound_CreateLoop();
        }

    }
    #region 충돌감지
    void OnCollisionStay2D(Collision2D collision) //만약 충돌했다면
    {
        // Runs every physics step during contact, so a flag stays true until OnCollisionExit2D
        // clears it.
        if(collision.gameObject.layer == 12)
        {
            _bWallCollision[0] = true;
        }
        else if(collision.gameObject.layer == 13)
        {
            _bWallCollision[1] = true;
        }
        else if (collision.gameObject.layer == 14)
        {
            _bWallCollision[2] = true;
        }
        else if (collision.gameObject.layer == 15)
        {
            _bWallCollision[3] = true;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 12)
        {
            _bWallCollision[0] = false;

        }
        if (collision.gameObject.layer == 13)
        {
            _bWallCollision[1] = false;
        }
        if (collision.gameObject.layer == 14)
        {
            _bWallCollision[2] = false;
        }
        if (collision.gameObject.layer == 15)
        {
            _bWallCollision[3] = false;
        }

        
    }
    #endregion

    #region 영역범위
    public void MoveLimit()
    {
        if (Input.GetMouseButton(0)) //눌렀으면
        {
            if (Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>()._bCreate)
            {
                MovePos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //현제 지점을 스크린 방식으로 바꾼후 마우스 포지션 넣기
                MovePos.z = 0;


                // Checked on the raw pointer position before the offset is taken: a pointer more
                // than 5.2 world units above or below the origin ends creation of this circle.
                if (MovePos.y > 5.2f || MovePos.y < -5.2f) // 유저가 범위를 넘어갔을 경우 즉시 스케일 정지 
                {
                    Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>().CreateComplate();
                    return;
                }
                
                // Turns the absolute position into the displacement since the last step, e.g.
                // pointer at (1.3, 2) after (1, 2) gives (0.3, 0).
                MovePos -= InPutPos; //터치한 지점만큼 이동

                // Only the first set flag in order 0 to 3 is applied; slot 0 drops upward motion,
                // 1 rightward, 2 downward and 3 leftward, while motion in the opposite direction
                // still passes.
                if (_bWallCollision[0])
                {
                    if(MovePos.y >= 0)
                    {
                        MovePos.y = 0;
                    }
                }
                else if(_bWallCollision[1])
                {
                    if (MovePos.x >= 0)
                    {
                        MovePos.x = 0;
                    }
                }
                else if (_bWallCollision[2])
                {
                    if (MovePos.y <= 0)
                    {
                        MovePos.y = 0;
                    }
                }
                else if (_bWallCollision[3])
                {
                    if (MovePos.x <= 0)
                    {
                        MovePos.x = 0;
                    }
                }

                LimitPos = this.transform.position;
                LimitPos += MovePos; //이동 해보았다
                // Only y is clamped, to the range -4 to 4; x is held back only by the contact
                // flags.
                LimitPos.y = Mathf.Clamp(LimitPos.y, -4.0f, 4.0f); //제한을 걸어보았다

                this.transform.position = LimitPos; //이동한 값을 적용 시켰다
                // Stored after the move so the next step measures its displacement from here.
                InPutPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //다시 스크린 방식으로 바꾼후 마우스 포지션 적용하여 현제 위치 저장
                InPutPos.z = 0;

                
                // Half the sprite's rendered width is the circle's current radius in world units.
                Data_Manager._Inst.UpdataArea(this.GetComponent<SpriteRenderer>().bounds.size.x * 0.5f);

                // Caps the live fill at SuccessArea and ends creation once it is reached.
                if(Data_Manager._Inst.UpdateFillArea >= Data_Manager._Inst.SuccessArea)
                {
                    Data_Manager._Inst.UpdateFillArea = Data_Manager._Inst.SuccessArea;
                    Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>().CreateComplate();
                }
                
            }

        }
    }
    #endregion

    #region 크기 계산
    public void SclaeUp()
    {
        // Adds 0.005 per axis each physics step, so growing from 0.05 to the 1.1 cap takes 210
        // steps.
        this.transform.localScale += (OriginScale * 0.1f); //누르는 동아 크기 조절

        // The colour applied here was computed on the previous step, so the shown colour trails
        // the scale by one step.
        this.GetComponent<SpriteRenderer>().color = CircleColor;
        // Brightness falls linearly with scale: 0.05 gives 1.0 and 1.1 gives 0.475.
        Color_V = (-0.5f * this.transform.localScale.x) + 1.025f;
        CircleColor = Color.HSVToRGB(Data_Manager._Inst.StageColor_H, 0.59f, Color_V);
        //이게 어려운 부분이었간

        if (this.transform.localScale.x >= 1.1f) //만약 일정 스케일 이상이 되었다면
        {
            // Snaps to exactly 1.1 so a step that passes the cap leaves no larger circle.
            this.transform.localScale = Vector3.one * 1.1f; // 여기서 고정시키고

            Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>().CreateComplate(); //터치를 멈추게합니다.
        }
    }
    #endregion

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Collisions matter only while growing; a released circle touches these layers with no
        // effect here.
        if (_bScale)
        {
            if (coll.gameObject.layer == 10 )
            {
                _bScale = false;
                Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>().CreateComplate();
            }
            if(coll.gameObject.layer == 11)
            {
                _bScale = false;
                // _bGameOver is set before CreateComplate so that its game-over and big-ball
                // checks are skipped, leaving StartGameOver to be called here.
                Game_Manager._Inst._bGameOver = true;
                Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>().CreateComplate();
                Game_Manager._Inst.StartGameOver();
            }
        }
    }


    #region 원 조정
    public void ActiveGravity() //스케일적용 중지 세팅
    {
        _bScale = false;
        // Lets the finished circle fall; SetInit and StopCircle set gravityScale back to 0.
        this.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
    }

    public void SetInit() //초기화
    {
        _bScale = false;
        // Clears any freeze left by StopCircle before the circle is reused.
        this.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        this.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
        this.transform.position = Vector3.zero;
        this.transform.rotation = Quaternion.identity;
        this.transform.localScale = OriginScale;
        SetStartColor();
        // Deactivated last, after the colour reset, so the circle is ready when Area_Ctr activates
        // it again.
        this.gameObject.SetActive(false);
    }

    public void StopCircle() // 이어하기 정지 세팅
    {
        this.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
        this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Freezing both position axes and rotation holds the circle still while its collider stays
        // in place.
        this.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
    }

    public void ContinueCircle()
    {
        this.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
        this.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None ;
    }

    public void SetStartColor()
    {
        // Resets the tint to the stage colour; SclaeUp then darkens it through HSV as the circle
        // grows.
        CircleColor = Data_Manager._Inst.StageColor;
        this.GetComponent<SpriteRenderer>().color = CircleColor;
    }
    #endregion
}
