using System.Text.RegularExpressions;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// The places a glossary term is found in a text, with the term's meaning.
    /// </summary>
    public class MatchMeaningCollection
    {
        public MatchCollection MatchCollection { get; set; }

        public string Meaning { get; set; }
    }
}
