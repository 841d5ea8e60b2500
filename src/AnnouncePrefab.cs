/*
 * Copies an announcement's title, content and inscription into its three labels.
 */
using UnityEngine;

public class AnnouncePrefab : MonoBehaviour {
    public UILabel Title;
    public UILabel Text;
    public UILabel Inscribe;
    public void Init(AnnouncementPro pro)
    {
        Title.text = pro.tTitle;
        Text.text = pro.tContent;
        Inscribe.text = pro.tInscribe;
    }
}
