/*
 * Carries a word, every index where it starts, its length and a TGlossary entry.
 */
using System.Collections.Generic;
using Calvovia.Models.Model;

namespace EaInfoportT3.Models;

public class AnalysedWord
{
    public string Word { get; set; }
    public IEnumerable<int> StartIndex { get; set; }
    public int Length { get; set; }
    public TGlossary Glossary { get; set; }
}
