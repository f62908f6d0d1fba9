/*
 * Member-selection popup variant that clears "pageType" before base setup; on a card click it
 * stores the matching card under "CardSelect" and moves to the member detail page in the AR member
 * scene.
 */
using UnityEngine;

public class PageSelectMemberDetail : PopupSelectMember
{
	public override void Init(){
		Bank.ClientData.SetData<string> ("pageType", "", true);
		base.Init ();
	}

	public override void OnClickMemberCard(string _id){

		SoundControlScript.PlaySound("clickcard");
		foreach (DataStruct.DataPlayerMemberCard card in playerMemberCardLists.listData) {
			if (card.idPlayerMemberCard == _id) {
				Bank.ClientData.SetData<DataStruct.DataPlayerMemberCard> ("CardSelect", card, true);
				break;
			}
		}
		ClosePage (OrderPages.EPage.PageMemberDetail, OrderPages.EScene.ARMember, 0.4f, false);
	}
}
