/// <summary>
/// The player's states; as with any C# enum, idle is the default value.
/// </summary>
public enum playerStates { idle, alive, dead, none }
