/*
 * Holds a parser's results together with its errors, defaulting the errors to an empty list when
 * none are passed.
 */
using System.Collections.Generic;

namespace ValvaVik.Server.FileParsers
{
    public class ParseResult<T> where T : class
    {
        private readonly List<T> _results;
        public List<T> Results { get { return _results; } }

        public List<ParseError> Errors { get; }

        public ParseResult(List<T> results, List<ParseError> errors = null)
        {
            _results = results;
            Errors = errors ?? new List<ParseError>();
        }
    }
}
