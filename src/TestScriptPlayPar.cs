/*
 * Test hooks that play and stop the particles named Fes and Btn through ManagerParticleScript at
 * transforms assigned in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestScriptPlayPar : MonoBehaviour {

	public List<Transform> listTransforms;
	public List<Transform> listTransformsBtn;

	//=========================================================================================
	// PlayFestivalParticle
	//=========================================================================================
	public void PlayFestivalParticle () {
		// Uses only the first transform, so listTransforms must hold at least one entry.
		ManagerParticleScript.PlayParticle("Fes", listTransforms[0], 0f, 0, false, false);
	}
	public void StopFestivalParticle () {
		ManagerParticleScript.StopParticle("Fes");
	}

	//=========================================================================================
	// show particle button lobby screen
	//=========================================================================================
	public void ShowBtnStartGame () {

		// Plays one Btn particle at each button transform; an empty list plays nothing.
		for(var i=0; i < listTransformsBtn.Count; i++)
		{
			ManagerParticleScript.PlayParticle("Btn", listTransformsBtn[i], 1f, 0, false, false);
		}
	}
}
