/*
 * Search modes as distinct powers of two from 1 to 128; without [Flags], a combined value such as
 * 3 prints as a number.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace Calvovia.AspNetCore.Search
{
    public enum SearchType
    {
        None = 1,

        Simple = 2,
        
        Extend = 4,

        Path = 8,
        
        Guid = 16,

        Diagram = 32,
        
        RecentlyDiscussedElements = 64,

        RecentProblems = 128
                                   
    }
}
