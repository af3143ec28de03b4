/*
 * Settings for DCOM. MaximumDcomInstances is the number of EA processes allowed per EAInfoportT3
 * process, and 0 turns the limit off.
 */
namespace EaInfoportT3.Services.Repository
{
    public class DcomOptions
    {
        public string FilePath { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int MaximumDcomInstances { get; set; }
    }
}
