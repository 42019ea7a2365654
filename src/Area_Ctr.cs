/*
 * Turns pointer presses into circles drawn from a fixed pool and decides what follows when each
 * one is finished. Start instantiates Data_Manager.MaxCircle_Count circles as inactive children,
 * and a press on a layer-8 collider activates the circle at index Data_Manager.UseCircle_Count,
 * which Area_Circle then moves and grows while _bCreate is true. CreateComplate, reached on
 * release or from Area_Circle, ends that circle, adds its radius to the filling area and then
 * starts game over or checks for a big ball. The remaining methods stop, resume or reset the
 * pooled circles and keep a pending and a collected big-ball count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Area_Ctr : MonoBehaviour
{
    /// <summary>
    /// Pool filled once in Start; a circle's index is its use order, addressed through
    /// Data_Manager.UseCircle_Count.
    /// </summary>
    public List<GameObject> Circle_List;
    public GameObject Circle_Pre;

    /// <summary>
    /// Set on the first accepted press after SetInit, so ChangeBackStage(true) runs once per reset.
    /// </summary>
    public bool _bFirstTouch;
    GameObject _obj;

    Vector3 InputPos;
    Vector3 MovePos;

    /// <summary>
    /// Big-ball amount earned but not yet moved into GetBigball by AddBigBallCount.
    /// </summary>
    int AddBigBall; //기본값 0
    public int GetBigball; //기본값 0
   
    /// <summary>
    /// True from an accepted press until CreateComplate; Area_Circle.MoveLimit drags the circle
    /// only while it is set.
    /// </summary>
    public bool _bCreate; //창조
    bool _bTouch;

    public GameObject BigBall_Effect;
    public Text BigBall_Text;

    void Awake()
    {
        Circle_List = new List<GameObject>();

    }
    
    void Start()
    {
        #region 리스트의 서클게임 오브젝트 생성
        // Every pooled circle starts hidden and tinted with the stage colour.
        for (int a = 0; a != Data_Manager._Inst.MaxCircle_Count; ++a)
        {
            _obj = Instantiate(Circle_Pre, this.transform.position, Quaternion.identity);
            Circle_List.Add(_obj);
            Circle_List[a].transform.SetParent(this.transform);
            Circle_List[a].GetComponent<Area_Circle>().SetStartColor(); //초기 설정 컬러 지정
            Circle_List[a].SetActive(false);
            
        }
        #endregion
        this.BigBall_Effect.SetActive(false);

    }

    void Update()
    {

        if (!Game_Manager._Inst._bTouch)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            // A raycast with zero direction returns the collider under the touch point, so only
            // presses landing on layer 8 start a circle.
            Ray2D ray = new Ray2D(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero); // 열심히 설정한 터치한 지점 레이로 바꿔서 저장
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit.collider != null && hit.collider.gameObject.layer == 8) //만약 레이의 원점과 방향으로 충돌체를 쏘고. 충돌체 쏘아서 레이어 마스크가 게임 패널이라면
            {
                if (!_bFirstTouch)
                {
                    _bFirstTouch = true;
                    Game_Manager._Inst.ChangeBackStage(true);
                }
                if (!Game_Manager._Inst.AddLifeCount) //만약 라이프 얻는 기회가 아니라면 작은 구슬 수를 통해서 조정한다
                {

                    // Normal play allows GeneralCircle_Count circles; the life-gaining branch
                    // below allows the whole pool, MaxCircle_Count, and plays no start sound.
                    if (Data_Manager._Inst.UseCircle_Count < Data_Manager._Inst.GeneralCircle_Count)
                    {
                        _bCreate = true;
                        InputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //터치한 지점을 
                        InputPos.z = 0;

                        SoundManager._Inst.Sound_CreateStart();

                        Circle_List[Data_Manager._Inst.UseCircle_Count].SetActive(true);
                        // Area_Circle reads _bScale in its next FixedUpdate, and InPutPos seeds
                        // the drag so the first step measures from the touch point.
                        Circle_List[Data_Manager._Inst.UseCircle_Count].GetComponent<Area_Circle>()._bScale = true;
                        Circle_List[Data_Manager._Inst.UseCircle_Count].transform.position = InputPos;
                        Circle_List[Data_Manager._Inst.UseCircle_Count].GetComponent<Area_Circle>().InPutPos = InputPos;
                    }
                }
                else //만약 라이브 얻는 기회라면 조건에 다 맞을 경우 작은 구슬로 만든다
                {
                    if (Data_Manager._Inst.UseCircle_Count < Data_Manager._Inst.MaxCircle_Count)
                    {
                        _bCreate = true;
                        InputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //터치한 지점을 
                        InputPos.z = 0;

                        Circle_List[Data_Manager._Inst.UseCircle_Count].SetActive(true);
                        Circle_List[Data_Manager._Inst.UseCircle_Count].GetComponent<Area_Circle>()._bScale = true;
                        Circle_List[Data_Manager._Inst.UseCircle_Count].transform.position = InputPos;
                        Circle_List[Data_Manager._Inst.UseCircle_Count].GetComponent<Area_Circle>().InPutPos = InputPos;
                    }
                }

            }
        }
        else if (Input.GetMouseButtonUp(0)) //마우스를 떼었을 경우
        {
            // Release ends creation only if a press was accepted, so a release without one does
            // nothing.
            if (_bCreate)
            {
                SoundManager._Inst.Sound_Stop();
                CreateComplate();
            }

        }
    }

    public void CreateComplate()
    {
        SoundManager._Inst.ReturnPitch();
        _bCreate = false; //완성했다면 만들기 모드 해제
        // The circle addressed is the one at UseCircle_Count, the same index Update activated.
        Circle_List[Data_Manager._Inst.UseCircle_Count].GetComponent<Area_Circle>()._bScale = false; //스케일을 적용하지 않는다.
        Circle_List[Data_Manager._Inst.UseCircle_Count].GetComponent<Area_Circle>().ActiveGravity(); //크기조절을 끄고 중력 이치를 알게한다.

        // Read after growth stops, from half the rendered sprite width.
        float radius = Circle_List[Data_Manager._Inst.UseCircle_Count].GetComponent<SpriteRenderer>().bounds.size.x * 0.5f; //다 완성된 구슬의 반지름을 담음
        Data_Manager._Inst.UpdateFillingArea(radius); //반지름을 현제 차오르는 영역에 추가 시킴 

        // The follow-up runs only while the target area is unmet and no level-up or game over is
        // under way.
        if (Data_Manager._Inst.FillingArea < Data_Manager._Inst.SuccessArea && !Game_Manager._Inst._bLevelUp && !Game_Manager._Inst._bGameOver) //만약 차오르는 영역이 최소면적 + 현제 구슬 반지름을 = 차오르는 영역이라면 비교
        {
            // Game over once the last allowed circle is spent; otherwise the big-ball check runs.
            if (!CheckCircleCount())
            {
                Game_Manager._Inst.StartGameOver();
            }
            else //게임 오버가 없을 때만 대형구슬 조건을 체크하도록 변경 
            {
                Data_Manager._Inst.CheckBigBall();
            }
        }
    }

    public void StopAllCircle()
    {
        // Covers only the first UseCircle_Count circles, the ones already placed.
        for(int a=0;a!=Data_Manager._Inst.UseCircle_Count;++a)
        {
            Circle_List[a].GetComponent<Area_Circle>().StopCircle();
        }
    }

    public void SetInit()
    {
        // Resets the whole pool, unused circles included, so each one is inactive again.
        for(int a=0;a!=Circle_List.Count;++a)
        {
            Circle_List[a].GetComponent<Area_Circle>().SetInit();
        }
        _bFirstTouch = false;
        Game_Manager._Inst.ChangeBackStage(false);
    }

    public void ContinueCircle()
    {
        for (int a = 0; a != Data_Manager._Inst.UseCircle_Count; ++a)
        {
            Circle_List[a].GetComponent<Area_Circle>().ContinueCircle();
        }
    }

    public bool CheckCircleCount() //만약 최대 구슬 수관 만들어진 구슬 수가 같으면 게임 오버
    {
        // Returns false when the used count equals the limit for the current mode, e.g.
        // GeneralCircle_Count 5 and UseCircle_Count 5 gives false.
        if (Game_Manager._Inst.AddLifeCount)
        {
            if(Data_Manager._Inst.MaxCircle_Count == Data_Manager._Inst.UseCircle_Count)
            {
                return false;
            }
        }
        else
        {
            if(Data_Manager._Inst.GeneralCircle_Count == Data_Manager._Inst.UseCircle_Count)
            {
                return false;
            }
        }
        return true;
    }

    #region 라이프 획득 이펙트 / 텍스트 처리

    public void BigBall_EffectOn()
    {
        EffectSound._Inst.Effect_Ingame_BigBall();
        this.BigBall_Effect.SetActive(true);
        this.BigBall_Text.text = "+" + Data_Manager._Inst.Game_Level.ToString();
        this.BigBall_Effect.GetComponent<Animator>().Play("BigBall_Effect");
        // Places the effect 0.2 units left of the most recent circle at index UseCircle_Count - 1,
        // so at least one circle must have been used.
        Vector3 _pos = Circle_List[Data_Manager._Inst.UseCircle_Count - 1].transform.position;
        _pos.x -= 0.2f;
        _pos.z = 0;
        this.BigBall_Effect.transform.position = _pos;
        // Each trigger adds the current level to the pending amount until AddBigBallCount banks
        // it.
        AddBigBall += Data_Manager._Inst.Game_Level;
        
    }

    public void BigBall_EffectOff()
    {
        this.BigBall_Effect.SetActive(false);
    }

    public void InitBigBallCount()
    {
        AddBigBall = 0;
        GetBigball = 0;
    }

    public void AddBigBallCount()
    {
        // Banks the pending amount and clears it, so a second call adds nothing more.
        GetBigball += AddBigBall;
        AddBigBall = 0;
    }
    #endregion
}
