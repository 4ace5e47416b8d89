/// <summary>
/// Character identities and mask kinds; MaskType names feed animation and sprite names.
/// </summary>
public enum CharacterName
{
    bob,
    joe
}

public enum MaskType
{
    /// <summary>
    /// None is the enum's default value, so it is the mask a fresh MaskComponent starts with.
    /// </summary>
    None,
    Chicken,
    Human,
    Cow,
    Cat,
    Horse
}
