namespace ValvaVik.Server.FileParsers
{
    /// <summary>
    /// One refused line of a parsed file: its 1-based number, its text and why it was refused.
    /// </summary>
    public class ParseError
    {
        public int LineNumber { get; }
        public string Line { get; }
        public string Message { get; }

        public ParseError(int lineNumber, string line, string message)
        {
            LineNumber = lineNumber;
            Line = line;
            Message = message;
        }
    }
}
