// Stand-in for Unity's animation: Animator (a state finishes one second after it starts),
// legacy Animation, AnimationCurve.
namespace UnityEngine
{
    public class Animator : Behaviour { }
    public struct AnimatorStateInfo { }
    public abstract class StateMachineBehaviour : ScriptableObject { }
    public class AnimationCurve { }
    public class Animation : Behaviour { }
}
