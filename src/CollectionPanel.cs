/*
 * Hides its own object at start and toggles it through two handlers. Opening selects the back
 * button and closing reselects the see button, so UI focus moves to a control for the state just
 * entered.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectionPanel : MonoBehaviour
{
    //-------------------------в¤‰€”Xе_–І
    [SerializeField] Text[] texts;

    //-------------------------‰Ÿ‚µ‚Ѕѓ{ѓ^ѓ“•t‹ЯЏ€—ќ
    [SerializeField] Button backButton;

    [SerializeField] Button seeButton;

    //-------------------------е‰ґЏ®—ќ
    void Start()
    {
        //ѓpѓlѓ‹ѓIѓtЋћЃA–іЊш‰»
        this.gameObject.SetActive(false);
    }

    //-------------------------ЌXђV
    void Update()
    {
    }

    //-------------------------ѓ{ѓ^ѓ“‚Ѕ‚µ‚ЅЏ—
    public void OnPushSeeButton()
    {
        //ѓpѓlѓ‹ѓIѓ“
        this.gameObject.SetActive(true);
        backButton.Select();
    }

    public void OnPushBackButton()
    {
        //ѓpѓlѓ‹ѓIѓtЃA–іЊш‰»
        this.gameObject.SetActive(false);
        // Selection is handed back only after deactivation.
        seeButton.Select();
    }
}
