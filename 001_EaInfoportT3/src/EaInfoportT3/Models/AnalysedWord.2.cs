using System.Collections.Generic;
using Calvovia.Models.Model;

namespace EaInfoportT3.Models
{
    /// <summary>
    /// A word found in text, with every position where it starts and its length.
    /// </summary>
    public class AnalysedWord
    {
        public string Word { get; set; }
        public IEnumerable<int> StartIndex { get; set; }
        public int Length { get; set; }
        //Used for Hyperlink between EA and Glossary, check if Null if Glossary has been deleted, set to null if you delete a Glossary. 
        public TGlossary Glossary { get; set; }
    }
}
