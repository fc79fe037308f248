/*
 * Shows a timed popup for each tutorial step and pauses the game until the popup closes.
 * Initialize must run first to supply MainLoop and the TutoPop; SetTuto then does nothing unless
 * IsTutorialMode is set and the popup exists. UpdateFrame, called repeatedly, closes the popup on
 * a click after one second or on its own after five, and a timeout on step S ends tutorial mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager
{
    public enum TutoStep
    {
        A = 0,
        Y = 1,
        B = 2,
        S = 3,
        None = 4,
    }
    public TutoStep mStep = TutoStep.None;
    public MainLoop mMain;
    public bool IsTutorialMode = false;
    private TutoPop mTutoPop;
    private float mTutoTime;
    private bool isTutoStart;

    public void Initialize(MainLoop main, TutoPop pop)
    {
        mMain = main;
        mTutoPop = pop;

        // In tutorial mode the four control buttons and their direct children start hidden.
        if (IsTutorialMode)
        {
            visibleControl(pop.mButton_A, false);
            visibleControl(pop.mButton_B, false);
            visibleControl(pop.mButton_Y, false);
            visibleControl(pop.mButton_S, false);
        }
    }

    /// <summary>
    /// Sets the object and each direct child to the same active state; deeper descendants keep
    /// their own flag.
    /// </summary>
    private void visibleControl(GameObject obj, bool type)
    {
        int count = obj.transform.childCount;
        obj.SetActive(type);
        for (int i = 0; i < count; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(type);
        }
    }

    public void SetTuto(TutoStep step)
    {
        if (!IsTutorialMode)
            return;


        if (mTutoPop == null)
            return;

        mStep = step;

        if (step == TutoStep.A)
        {
            GameManager.IsGamePause = true;
            mTutoTime = Time.time;
            mTutoPop.SetTuto(mMain, "공격하기", "외계인들이 지구를 정복하기 위해 정착용 로봇 건물들을 지구로 보내고 있습니다.\n모조리 격파 시켜 지구를 지켜내야 합니다!!", mStep);
        }
        else if (step == TutoStep.Y)
        {
            GameManager.IsGamePause = true;
            mTutoTime = Time.time;
            mTutoPop.SetTuto(mMain, "점프하기", "점프 능력이 개방되었습니다.\n점프를 하면 로봇 건물들이 떨어지기 전에 격파할 수 있습니다.", mStep);
        }
        else if (step == TutoStep.B)
        {
            GameManager.IsGamePause = true;
            mTutoTime = Time.time;
            mTutoPop.SetTuto(mMain, "방어하기", "방어 능력이 개방되었습니다. \n땅이나 하늘에서 건물을 방어하면 건물이 떨어지는 속도를 늦출 수 있습니다.", mStep);
        }
        else if (step == TutoStep.S)
        {
            GameManager.IsGamePause = true;
            mTutoTime = Time.time;
            mTutoPop.SetTuto(mMain, "궁극기 쓰기", "궁극기가 개방되었습니다. \n궁극기를 쓰면 로봇 건물들에게 큰 데미지를 한번에 줄 수가 있습니다.\n(궁극기 버튼을 누르고 있으면 더 빨리 에너지를 채울 수 있습니다.)", mStep);
        }

        // This is also reached for TutoStep.None, which shows no popup and leaves mTutoTime at its
        // previous value, so UpdateFrame will still unpause and call Remove.
        isTutoStart = true;
    }


    public void UpdateFrame()
    {
        if (!isTutoStart)
            return;

        float t = Time.time - mTutoTime;
        
        // The five-second timeout is checked first; for step S it also clears IsTutorialMode and
        // returns before the click check.
        if (t > 5f)
        {
            isTutoStart = false;
            GameManager.IsGamePause = false;
            mTutoPop.Remove();

            if (mStep == TutoStep.S)
            {
                IsTutorialMode = false;
                return;
            }
            else
                Debug.Log("mStep : " + mStep);
        }

        // Clicks in the first second are ignored: a click at t = 0.5 leaves the popup open, while
        // one at t = 1.2 closes it. Closing by click never ends tutorial mode, even on step S.
        if (Input.GetMouseButtonDown(0) && t > 1f)
        {
            isTutoStart = false;
            GameManager.IsGamePause = false;
            mTutoPop.Remove();
        }
    }
}
