/*
 * Null IUserActiveDirectoryManager: both the login-info check and the NTLM name-alternatives check
 * return null, so no user is ever resolved or synced from a directory.
 */
using System.Collections.Generic;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Managers.UserActiveDirectory;

namespace EaInfoportT3.NullObjectPattern.ActiveDirectory
{
    public class NullUserActiveDirectoryManager : IUserActiveDirectoryManager
    {
        public ApplicationUser CheckAndSyncLoginAgainstActiveDirectory(ActiveDirectoryLoginInfo loginInfo)
        {
            return null;
        }

        public ApplicationUser NtlmCheckAndSyncLoginAgainstActiveDirectory(List<string> myNameAlternatives)
        {
            return null;
        }
    }
}
