/*
 * On entering its animator state, finds the object tagged UIGamePlay and calls StartGame on its
 * BtnStartGame.
 */
using UnityEngine;

public class SetReadyPlay : StateMachineBehaviour
{
    BtnStartGame btnStartGame;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        btnStartGame = GameObject.FindGameObjectWithTag("UIGamePlay").GetComponent<BtnStartGame>();
        btnStartGame.StartGame();
    }
}
