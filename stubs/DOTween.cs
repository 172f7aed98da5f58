// Stand-in for DOTween (DG.Tweening): src only imports the namespace, so the namespace is all there is.
namespace DG.Tweening { internal static class Namespace { } }
