/*
 * On state entry, calls UnPause on the UIGamePlay-tagged object's BtnStartGame, then sets
 * Time.timeScale back to 1.
 */
using UnityEngine;

public class Unpause : StateMachineBehaviour
{
    BtnStartGame btnStartGame;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        btnStartGame = GameObject.FindGameObjectWithTag("UIGamePlay").GetComponent<BtnStartGame>();
        btnStartGame.UnPause();      
        Time.timeScale = 1;
    }
  
}
