// Engine stand-in (not Unity): namespaces that the game's `using` lines name and that hold nothing
// the game calls. A namespace exists for another assembly only if it holds a type, hence the
// internal placeholders.
namespace UnityEngine.EventSystems { class Placeholder { } }
namespace UnityEngine.SocialPlatforms { class Placeholder { } }
namespace UnityEngine.Serialization { class Placeholder { } }
namespace DG.Tweening.Core { class Placeholder { } }
namespace DG.Tweening.Core.Enums { class Placeholder { } }
namespace DG.Tweening.Plugins { class Placeholder { } }
namespace DG.Tweening.Plugins.Core.PathCore { class Placeholder { } }
namespace DG.Tweening.Plugins.Options { class Placeholder { } }
