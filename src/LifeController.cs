/*
 * Keeps a capped life count in GameTemp and refills it over time. When SpendLife drops the count
 * from full, it sets LastAddLifeTime, the moment the next life is due. Each frame, Update compares
 * the clock with that stamp, grants the lives owed, moves the stamp on and keeps restTimer for
 * display.
 */
using UnityEngine;

public class LifeController : MonoBehaviour
{
    private float restTimer;
    private bool isRest = true;
    public static int CapOfLife = 5;
    /// <summary>
    /// Length of one refill period, in the units of GameTools.GetNowTimeStamp.
    /// </summary>
    public static int timer = 1200;

    public static void SpendLife( int count)
    {
        if (GameTemp.instance.Life >= count)
        {
            GameTemp.instance.Life -= count;
            // The step down from full starts the refill clock, however many lives it takes.
            if(GameTemp.instance.Life < CapOfLife && GameTemp.instance.Life + count >= CapOfLife)
            {
                Debug.Log("消耗一颗爱心！");
                GameTemp.instance.LastAddLifeTime = GameTools.GetNowTimeStamp() + timer;
            }
        }
        else
        {
            Debug.LogError("爱心不足！");
        }
    }

    /// <summary>
    /// Does not clamp, so the count can go above CapOfLife; Update then stops refilling until the
    /// count falls below the cap.
    /// </summary>
    public static void AddLife(int count)
    {
        GameTemp.instance.Life += count;
    } 

    public void RestoreLifes()
    {
        GameTemp.instance.Life = CapOfLife;
    }

    public void AddRestLife(int count)
    {
        GameTemp.instance.Life += count;
        if(GameTemp.instance.Life > CapOfLife)
        {
            GameTemp.instance.Life = CapOfLife;
        }
    }

    public int GetLife()
    {
        return GameTemp.instance.Life;
    }

    public string GetLifesTimer()
    {
        if(GameTemp.instance.Life >= CapOfLife)
        {
            return "<b>"+"满"+"</b>";
        }
        return GameTools.ConvertSecondsToMinute((int)restTimer);
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            SpendLife(1);
        }

        if(GameTemp.instance.Life >= CapOfLife)
        {
            return;
        }

        int span = (int)(GameTools.GetNowTimeStamp() - GameTemp.instance.LastAddLifeTime);

        if (span > 0)
        {
            // Grants one life for the stamp that fell due plus one for each further whole period,
            // and AddRestLife clamps the result. For example, with timer 1200 and span 2500, this
            // grants 3 lives and sets restTimer to 1100.
            AddRestLife(span / timer + 1);
            restTimer = timer - (span % timer);
            if(GameTemp.instance.Life < CapOfLife)
            {
                GameTools.MyDebug(this, "add life");
                // The part of a period already past counts toward the next life.
                GameTemp.instance.LastAddLifeTime = GameTools.GetNowTimeStamp() + (int)restTimer;
            }
        }
        else 
        {
            // Before the stamp, restTimer is the time left, capped at five periods (6000 with
            // timer 1200) for display.
            if(System.Math.Abs(span) > timer * 5)
            {
                span = timer * 5;
            }
            restTimer = System.Math.Abs(span);
        }
    }
}
