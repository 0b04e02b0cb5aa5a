namespace General.Utilities
{
    /// <summary>
    /// How the text of an oriented label is turned; Horizontal is unturned.
    /// </summary>
    public enum Orientation
    {
        Horizontal,
        VerticalDown
    }

    /// <summary>
    /// The direction the characters of an oriented label follow one another.
    /// </summary>
    public enum Direction
    {
        Horizontal
    }
}
