/*
 * Opening this page calls the inherited language-popup close handler with true instead.
 */
using UnityEngine;

public class PopUpCreateProducerName : PageCreateProducerName
{
	public override void OpenPage( )
	{
		HandleClosePopupLanguage( true );
	}
}
