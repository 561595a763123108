// Placeholders for DOTween, Unity's scene manager and the SimpleScrollSnap package: the scripts name
// these namespaces only in using directives and call nothing of them, so one empty type each.
namespace DG.Tweening { class Placeholder { } }
namespace UnityEngine.SceneManagement { class Placeholder { } }
namespace DanielLochner.Assets.SimpleScrollSnap { class Placeholder { } }
