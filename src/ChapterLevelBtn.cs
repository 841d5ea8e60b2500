/*
 * Drives one list button that acts either as a chapter entry or as a level entry, depending on
 * which Init overload configured it last. Both overloads store the id and mode, show or hide the
 * pass mark, swap the button's normal sprite and set the title. NGUI's OnClick message then goes
 * to EnterChapter, which checks the open level and swaps the chapter list for that chapter's level
 * list, or to EnterLevel, which records the gate in GlobalModule and opens the fight confirmation
 * popup.
 */
using UnityEngine;
/// <summary>
/// 章节、关卡按钮
/// </summary>
public class ChapterLevelBtn : MonoBehaviour
{
    public UISprite backgroundSprite;
    public UILabel titleLabel;
    public UISprite passSprite;

    private int chapterOrLevelId;
    private bool isChapter;
    private GateChapterPro gateChapterPro;
    private UIButton button;
    public void Init(GateChapterPro gateChapterPro, bool isPass)
    {
        if (isPass)
        {
            passSprite.gameObject.SetActive(true);
        }
        else
        {
            passSprite.gameObject.SetActive(false);
        }
        this.isChapter = true;
        this.chapterOrLevelId = gateChapterPro.tId;
        // The UIButton is fetched on the first Init and reused when the same pooled button is
        // configured again.
        if (button == null)
        {
            button = GetComponent<UIButton>();
        }
        button.normalSprite = "zhangjie";
        this.titleLabel.text = gateChapterPro.tName;
    }

    public void Init(GatePro gatePro, bool isPass)
    {
        this.isChapter = false;
        this.chapterOrLevelId = gatePro.tId;
        if (button == null)
        {
            button = GetComponent<UIButton>();
        }

        button.normalSprite = "guanka";

        if (isPass)
        {
            button.isEnabled = true;
            passSprite.gameObject.SetActive(true);
        }
        else
        {
            button.isEnabled = true;
            passSprite.gameObject.SetActive(false);
        }
        this.titleLabel.text = gatePro.tName;
    }

    public void EnterChapter()
    {
        // The Dictionary indexer throws if the stored id is not a chapter key.
        GateChapterPro gateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[chapterOrLevelId];

        // Example: with tOpenLv 10 and player level 8, the tip is shown with 10 formatted in and
        // the method stops; test-level mode skips this check.
        if (!GlobalModule.Instance.isTestLevel && gateChapterPro.tOpenLv > Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV))
        {
            //等级不够提示
            string str = "等级{0:D}后开启该章节";
            string isShowTaskPopText = string.Format(str, gateChapterPro.tOpenLv);
            GlobalModule.Instance.ShowTextTips(isShowTaskPopText);
            return;
        }

        GlobalModule.Instance.currentChpater = chapterOrLevelId;
        LobbyManager.Instance.selectLevelManager.chapterListManger.gameObject.SetActive(false);
        LobbyManager.Instance.selectLevelManager.levelListManager.gameObject.SetActive(true);
        LobbyManager.Instance.selectLevelManager.levelListManager.Init(chapterOrLevelId);
        LobbyManager.Instance.selectLevelManager.mainBtnLabel.text = "返回";
    }

    void EnterLevel()
    {
        GlobalModule.Instance.currentGate = chapterOrLevelId;
        // The chapter comes from the level's own config, so it is right even if the list was not
        // opened through EnterChapter.
        GlobalModule.Instance.currentChpater = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[chapterOrLevelId].tChapterId;
        EnsurePopManager ensurePopManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        ensurePopManager.Init(chapterOrLevelId);
    }

    void OnClick()
    {
        if (isChapter)
        {
            this.EnterChapter();
        }
        else
        {
            this.EnterLevel();
        }
    }
}
