using System;
using System.Runtime.CompilerServices;

namespace EaInfoportT3.Helpers
{
    /// <summary>
    /// Argument checks shared by the managers and stores.
    /// </summary>
    public static class ProjectCheckHelper
    {
        public static void ArgumentNullCheck(object argument, [CallerArgumentExpression(nameof(argument))] string name = null)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
