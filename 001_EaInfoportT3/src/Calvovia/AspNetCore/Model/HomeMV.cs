/*
 * Carries a single Content string to the home view.
 */
namespace Calvovia.AspNetCore.Model
{
    public class HomeMV
    {
        public string Content { get; set; }
    }
}
