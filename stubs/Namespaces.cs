// Stand-in for namespaces the scripts import but none of whose members they call: DOTween
// (DG.Tweening), SWNetwork, UnityEngine.Assertions and UnityEngine.Serialization. A namespace is
// seen by the compiler only when it holds a type, hence one marker type each.
namespace DG.Tweening { static class Imported { } }
namespace SWNetwork { static class Imported { } }
namespace UnityEngine.Assertions { static class Imported { } }
namespace UnityEngine.Serialization { static class Imported { } }
