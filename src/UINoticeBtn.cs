/*
 * Handles clicks on the store-lack notice buttons. The btnType set on the component decides
 * whether the notice just closes or the player is sent on to the diamond store.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINoticeBtn : MonoBehaviour
{
	public enum BtnType
	{
        Btn_Store_Notice_Close,
        Btn_Store_Notice_Cancel,
        Btn_Store_Notice_GoStore,
		Btn_Store_Notice_OK,
		Btn_None
	}
	
	public BtnType btnType = BtnType.Btn_None;

	void OnClick ()
	{
		// Close and Cancel both just remove the notice; OK and None fall to default and do
		// nothing.
		switch (btnType) {
            case BtnType.Btn_Store_Notice_Close:
                PanelManager.S.Remove(PanelID.NOTICE_STORE_LACK);
                break;

            case BtnType.Btn_Store_Notice_Cancel:
                PanelManager.S.Remove(PanelID.NOTICE_STORE_LACK);
                break;

            case BtnType.Btn_Store_Notice_GoStore:
                gotoStore();
                break;

			default:
				break;
		}
	
	}
    private void gotoStore()
    {
        // Routes by the name of the panel that opened the notice. From the coin or power store,
        // the notice and that store close and the diamond store opens. From the diamond store, or
        // any other source, only the notice closes.
        switch (Notice_Store_Lack.FromPanel)
        {
            case "Popup_Store_Coin":
            case "Panel_Store_Power":
                PanelManager.S.Remove(PanelID.NOTICE_STORE_LACK);
                PanelManager.S.Remove(Notice_Store_Lack.FromPanel);
                PanelManager.S.Load(PanelID.POPUP_STORE_DIAMOND, 5, false);
                break;

            case "Popup_Store_Diamond":
                PanelManager.S.Remove(PanelID.NOTICE_STORE_LACK);
                break;

            default:
                PanelManager.S.Remove(PanelID.NOTICE_STORE_LACK);
                break;
        }
    }
}
