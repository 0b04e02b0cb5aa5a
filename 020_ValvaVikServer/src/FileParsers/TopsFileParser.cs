/*
 * Parses lines of a formation name followed by a depth into FormationTop objects, appending them
 * to a copy of any existing tops. Each bad or duplicate line becomes a ParseError with its
 * one-based line number instead of stopping the parse, and callers receive both lists together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ValvaVik.Server.Custom;

namespace ValvaVik.Server.FileParsers
{
    public class TopsFileParser
    {
        /// <summary>
        /// The greedy formation group and the end anchor make the last number the depth: "Three
        /// Forks 2 10,250.5" gives the name "Three Forks 2" and the depth text "10,250.5". Extra
        /// spaces left on the name are trimmed later.
        /// </summary>
        private static Regex reTopsLine = new Regex(
            @"^(?<formation>.+)\s+(?<depth>(\d+|(\d{1,3}(,\d{3})*))\.?\d*)$",
            RegexOptions.ExplicitCapture | RegexOptions.Compiled
            );

        public ParseResult<FormationTop> ParseFile(string[] topsLines, IEnumerable<FormationTop> currentTops = null, int maxFileSizeBytes = 10240)
        {
            // An empty array throws, while an array of blank lines returns the current tops with
            // no errors.
            if (!topsLines.Any())
            {
                throw new ArgumentException("No tops lines provided.");
            }

            // if no current, start with new, else with copy of current
            var results = currentTops == null ? new List<FormationTop>() : new List<FormationTop>(currentTops);
            var errors = new List<ParseError>();

            // Every input line is counted, blank ones included, so error numbers match the file's
            // one-based lines.
            var lineNum = 0;
            foreach (var lineOrig in topsLines)
            {
                lineNum++;
                var line = lineOrig.Trim();

                if (line.Length == 0)
                {
                    continue;
                }

                var topMatch = reTopsLine.Match(line);
                if (!topMatch.Success)
                {
                    errors.Add(new ParseError(lineNum, line,
                        "Expected line contents to be in form: [FORMATION_NAME] [DEPTH] like: Bakken 9000"));
                }
                else
                {
                    var toAdd = new FormationTop
                    {
                        Name = topMatch.Groups["formation"].Value.Trim(),
                        TopDepth = Double.Parse(topMatch.Groups["depth"].Value)
                    };

                    // Both checks compare against results, which include the current tops and
                    // earlier lines, so one line can collect both a name error and a depth error.
                    // Depths must be exactly equal as doubles to count as duplicates.
                    var existingName = results.FirstOrDefault(n => n.Name == toAdd.Name);
                    if (existingName != null)
                    {
                        errors.Add(new ParseError(lineNum, line,
                            string.Format("Expected file to contain unique formation names. Formation <{0}> already specified.", existingName.Name)));
                    }

                    var existingTop = results.FirstOrDefault(n => n.TopDepth == toAdd.TopDepth);
                    if (existingTop != null)
                    {
                        errors.Add(new ParseError(lineNum, line,
                            string.Format("Expected file to contain unique formation depths. Formation depth <{0}> already specified.", existingTop.TopDepth)));
                    }

                    // A line with either kind of duplicate is reported and left out, which keeps
                    // the first occurrence.
                    if (existingName == null && existingTop == null)
                    {
                        results.Add(toAdd);
                    }
                }
            }

            return new ParseResult<FormationTop>(results, errors);
        }
    }
}
