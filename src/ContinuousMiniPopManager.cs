/*
 * Picks one of ten built-in title and message pairs at random and replies to itself through
 * OnAnswerComplete, without any network call. The loading indicator is turned on in CallServer and
 * turned off in OnAnswerComplete, so the two must run as a pair. The random pContinue value
 * decides whether the reply is marked as the end.
 */
using UnityEngine;

public class ContinuousMiniPopManager : MonoBehaviour {
    
    private string mId;
    /// <summary>
    /// Each array holds a title at index 0, empty for most, and a message at index 1.
    /// </summary>
    private string[] mTitle1 = { string.Empty,
    "<매일 매일 트레이닝런 실시>\n\n매일 매일 20판 할 때 마다 다양한 아이템이!\n\n월 : 아이템 3종 세트 3개\n화 : 아이템 3종 세트 3개\n수 : 아이템 3종 세트 3개\n목 : 아이템 3종 세트 3개\n금 : 아이템 3종 세트 3개\n토 : 아이템 3종 세트 3개\n일 : 아이템 3종 세트 3개"};
    private string[] mTitle2 = { string.Empty,
    "<팰틱스 티셔츠 당첨자 발표>\n\n당첨 여부는 [더보기]의\n[이벤트&당첨자!]에서 확인 가능!\n\n5/12까지 정보 입력 부탁드리며,\n입력되지 않을 경우 당첨 취소 됩니다.\n자세한 내용은 공식 홈페이지를 확인해 주세요~" };
    private string[] mTitle3 = { string.Empty,"순위가 갱신 되었습니다.\n\n새로운 경쟁이 시작되었습니다."};
    private string[] mTitle4 = { string.Empty, "새로운 아이템이 추가 되었습니다.\n\n상점에서 확인 가능합니다." };
    private string[] mTitle5 = { string.Empty, "5월 가정의 달 특별 할인!!.\n\n모든 아이템 50% 할인 중입니다." };
    private string[] mTitle6 = { string.Empty, "친구를 초대하면 에너지캔을\n선물로 드립니다." };
    private string[] mTitle7 = { string.Empty, "도전과제 대거 추가!!\n도전과제를 클리어 할때마다 보상이 있습니다." };
    private string[] mTitle8 = { "긴급공지", "북한 핵 미사일 발사 기념\n자세한 내용은 공식 홈페이지를 참고해 주세요." };
    private string[] mTitle9 = { "긴급공지", "홍길동 성폭해 소취하\n자세한 내용은 공식 홈페이지를 참고해 주세요." };
    private string[] mTitle10 = { "오늘의 미션!!", "2분동안 게임을 지속하라!!" };

    public void CallServer()
    {
        int pPopupType = MTRandom.Range(1, 11);
        int pContinue = MTRandom.Range(0, 8);
        string[] pTitle1 = new string[0];
        // Only values 1 to 10 select an array; any other leaves pTitle1 empty, and reading [0]
        // from it throws.
        switch (pPopupType)
        {
            case 1: pTitle1 = mTitle1; break;
            case 2: pTitle1 = mTitle2; break;
            case 3: pTitle1 = mTitle3; break;
            case 4: pTitle1 = mTitle4; break;
            case 5: pTitle1 = mTitle5; break;
            case 6: pTitle1 = mTitle6; break;
            case 7: pTitle1 = mTitle7; break;
            case 8: pTitle1 = mTitle8; break;
            case 9: pTitle1 = mTitle9; break;
            case 10: pTitle1 = mTitle10; break;
        }

        GlobalManager.instance.SetLoading(true);
        // A pContinue of 0 or 1 marks the reply as the end.
        if (pContinue <= 1)
            this.OnAnswerComplete("ASD12", true, true, pTitle1[0], pTitle1[1]);
        else
            this.OnAnswerComplete("ASD12", true, false, pTitle1[0], pTitle1[1]);
    }

    /// <summary>
    /// On failure it calls error and stops; otherwise it stores the id and chooses a handler name
    /// by isEnd. An ending reply with no message returns early.
    /// </summary>
    public void OnAnswerComplete(string id, bool isSuccess, bool isEnd, string title, string message)
    {
        GlobalManager.instance.SetLoading(false);

        if (!isSuccess)
        {
            this.error();
            return;
        }

        mId = id;
        string pFunc = string.Empty;
        if (!isEnd) pFunc = "continuePop";
        else pFunc = "endPop";

        if (isEnd && string.IsNullOrEmpty(message))
        {
            return;
        }
    }

    /// <summary>
    /// Asks for another popup, which restarts the random pick.
    /// </summary>
    private void continuePop(bool type) {
        this.CallServer();
    }

    private void endPop(bool type)
    {
    }

    private void close()
    {
    }

    private void error()
    {
    }

    private void failHandler()
    {
    }
}
