/// <summary>
/// Transition kinds; Cheer is the only member, so it is also the default.
/// </summary>
public enum UITransitionType {
    Cheer,
}
