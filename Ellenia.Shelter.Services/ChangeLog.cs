/*
 * Collects the descriptions of added, edited and deleted items under a title and renders them as
 * one line of text, which the dictionary code saves as an event log message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ellenia.Shelter.Services
{
    public class ChangeLog
    {
        public ChangeLog(string title)
        {
            Title = title;
            New = new List<string>();
            Edited = new List<string>();
            Deleted = new List<string>();
        }

        private String Title { get; set; }

        public IList<String> New { get; private set; }

        public IList<String> Edited { get; private set; }

        public IList<String> Deleted { get; private set; }


        public override string ToString()
        {
            var n = New.Any() ? "dodano: " + String.Join(", ", New) : null;
            var e = Edited.Any() ? "zmieniono: " + String.Join(", ", Edited) : null;
            var d = Deleted.Any() ? "usunięto: " + String.Join(", ", Deleted) : null;

            // Null sections are dropped. With New = [A, B], Deleted = [C] and nothing edited, the
            // result is "Title (dodano: A, B, usunięto: C)".
            var s = String.Join(", ", (new[] {n, e, d}).Where(x => x != null));

            if (String.IsNullOrEmpty(s))
            {
                return Title;
            }
            else
            {
                return Title + " (" + s + ")";
            }
        }
    }
}
