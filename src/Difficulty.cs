/// <summary>
/// Row index into the ConstantsScript speed tables.
/// </summary>
public enum Difficulty { Easy = 0, Medium = 1, Hard = 2 }
