// Stand-in for TouchScript (TouchScript.Gestures): src only imports the namespace, so the namespace is all there is.
namespace TouchScript.Gestures { internal static class Namespace { } }
