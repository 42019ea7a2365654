/*
 * Keeps a pool of ball objects under this transform and drives them by level, using counts kept in
 * Data_Manager. Start creates MaxMonsterBall_Count balls. SettingLevel stops them all, launches
 * the first UseMonsterBall_Count, deactivates the rest, and then adjusts power and size for the
 * level. The other methods stop, resume, reset the power of, or reskin the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterBall_Ctr : MonoBehaviour
{
    public List<GameObject> MonsterBall_List;

    public GameObject Pre_MonsterBall;

    GameObject _obj;

    private void Awake()
    {

        MonsterBall_List = new List<GameObject>(); /// 리스트 !! 재할당을 해줘야댐 !! Awake 필수~
    }
    public void Start()
    {
        // Each loop indexes the list up to a Data_Manager count, so the list must hold at least
        // that many balls; this fills exactly MaxMonsterBall_Count.
        for (int i = 0; i != Data_Manager._Inst.MaxMonsterBall_Count; ++i)
        {
            _obj = Instantiate(Pre_MonsterBall,transform.position, Quaternion.identity);
            MonsterBall_List.Add(_obj);
            MonsterBall_List[i].transform.SetParent(transform);
            MonsterBall_List[i].name = "MonsterBall" + i.ToString();

        }
    }
    /// <summary>
    /// Stopping first clears any motion left over from the previous level before the active balls
    /// are relaunched.
    /// </summary>
    public void SettingLevel()
    {
        StopAllBalls();
        for (int i = 0; i != Data_Manager._Inst.MaxMonsterBall_Count; ++i)
        {
            if (i < Data_Manager._Inst.UseMonsterBall_Count)
            {
                MonsterBall_List[i].SetActive(true);
                MonsterBall_List[i].GetComponent<MonsterBall>().SetInitPos();

            }
            else
            {
                MonsterBall_List[i].SetActive(false);
            }

        }
        SetLevelScale();

    }

    public void InitAddPower()
    {
        for(int i =0; i!= Data_Manager._Inst.MaxMonsterBall_Count; ++i)
        {
            MonsterBall_List[i].GetComponent<MonsterBall>().Addpower = 1f;
        }
    }

    public void StopAllBalls()
    {
        for (int i = 0; i != Data_Manager._Inst.MaxMonsterBall_Count; ++i)
        {
            MonsterBall_List[i].GetComponent<MonsterBall>().StopBall();
        }
    }

    /// <summary>
    /// Appends five inactive balls; the index arithmetic assumes the list holds exactly
    /// MaxMonsterBall_Count entries when it is called, and the other loops reach the new balls only
    /// if that count grows.
    /// </summary>
    public void AdditionMonsterBall()
    {
        for(int i =0; i!= 5; ++i)
        {
            _obj = Instantiate(Pre_MonsterBall, transform.position, Quaternion.identity);
            MonsterBall_List.Add(_obj);
            MonsterBall_List[i+Data_Manager._Inst.MaxMonsterBall_Count].transform.SetParent(transform);
            MonsterBall_List[i + Data_Manager._Inst.MaxMonsterBall_Count].SetActive(false);
        }
    }

    /// <summary>
    /// Resumes only the balls in use.
    /// </summary>
    public void ContinueBalls()
    {
        for(int i =0; i!=Data_Manager._Inst.UseMonsterBall_Count; ++i)
        {
            MonsterBall_List[i].GetComponent<MonsterBall>().ContinueBalls();
        }
    }

    /// <summary>
    /// Applies the selected sprite to every pooled ball, inactive ones included.
    /// </summary>
    public void UpdateBallImage()
    {
        for (int i = 0; i != Data_Manager._Inst.MaxMonsterBall_Count; ++i)
        {
            MonsterBall_List[i].GetComponent<SpriteRenderer>().sprite = Data_Manager._Inst.Ball_Image[Data_Manager._Inst.SelectBall_Idx];

        }
    }

    /// <summary>
    /// Above level 10, each call adds 0.01 power to every ball and leaves its size alone. At level
    /// 10 or below, each call subtracts 0.02 power and sets scale to 0.15 × (1 − (level − 1) ×
    /// 0.05); for example, level 5 gives 0.15 × 0.8 = 0.12. Power changes build up across calls
    /// until InitAddPower resets them to 1.
    /// </summary>
    public void SetLevelScale()
    {
        if (Data_Manager._Inst.Game_Level > 10)
        {
            for (int i = 0; i != Data_Manager._Inst.MaxMonsterBall_Count; ++i)
            {
                MonsterBall_List[i].GetComponent<MonsterBall>().Addpower += 0.01f;
            }
            return;
        }
        for (int i = 0; i != Data_Manager._Inst.MaxMonsterBall_Count; ++i)
        {
            MonsterBall_List[i].GetComponent<MonsterBall>().Addpower -= 0.02f;
            MonsterBall_List[i].transform.localScale = Vector3.one *0.15f * (1 - (Data_Manager._Inst.Game_Level-1) * 0.05f);
        }

    }

	

}
