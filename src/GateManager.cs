/*
 * Switches between the chapter list and the level list inside the gate panel. The back button is
 * hidden by alpha 0 on the chapter list and shown by alpha 1 on the level list. GoLevel and
 * FightingBack both open a chapter's levels; FightingBack uses a 0.1 s slide and the chapter
 * stored on GlobalModule.
 */
using UnityEngine;

public class GateManager : MonoBehaviour {
    public enum PopType {
        Gate,
        Elite
    }
    private PopType popType;
    public ChapterListManger chapterListManger;
    public LevelListManager levelListManager;
    public UIWidget backBtn;
    public static GateManager Instance;

    void Start()
    {
        UIEventListener.Get(backBtn.gameObject).onClick += GoBackChapter;
    }

    void OnEnable() {
        // Instance is null whenever the panel is inactive.
        Instance = this;
    }

    void OnDisable() {
        Instance = null;
    }


    public void InitGate() {
        popType = PopType.Gate;
        chapterListManger.InitChapter();
        // Hiding by alpha leaves the button clickable; only its look changes.
        backBtn.alpha = 0f;
        levelListManager.passTipsLabel.gameObject.SetActive(false);
    }

    public void GoBackChapter(GameObject sender) {
        backBtn.alpha = 0f;
        PopViewAnimManager.PlayIn(chapterListManger.gameObject, PopViewInOutAnim.LeftToRight, 0.5f);
        levelListManager.Hide();
    }

    public void FightingBack()
    {
        PopViewAnimManager.PlayOut(chapterListManger.gameObject, PopViewInOutAnim.RightToLeft, 0.1f);
        levelListManager.Init(GlobalModule.Instance.currentChpater);
        levelListManager.Show();
        backBtn.alpha = 1f;
    }

    public void GoLevel(int chapterId) {
        PopViewAnimManager.PlayOut(chapterListManger.gameObject, PopViewInOutAnim.RightToLeft, 0.5f);
        levelListManager.Init(chapterId);
        levelListManager.Show();
        backBtn.alpha = 1f;
    }


    void Update() {

    }

    void PlayIn() {

    }

    void PlayOut() {

    }
}
