using System.Collections.Generic;
using Calvovia.AspNetCore.Identity;

namespace EaInfoportT3.Managers.UserActiveDirectory
{ 
    /// <summary>
    /// Manager for creation a user, authorize a user against IDM
    /// </summary>
    public interface IUserActiveDirectoryManager
    {
        /// <summary>
        /// If IDM user exist, then check password loginInfo against IDM. Create or synchronize user against IDM
        /// </summary>
        /// <param name="loginInfo">IDM & Identity credentials</param>
        /// <returns>ApplicationUser where are currently stored IDM user properites from IDM server (only when login
        /// succeeded)</returns>
        public ApplicationUser CheckAndSyncLoginAgainstActiveDirectory(ActiveDirectoryLoginInfo loginInfo);
        /// <summary>
        /// Check NTLM and Windows NTLM 
        /// </summary>
        /// <param name="myNameAlternatives">A list of IDM names that may match</param>
        /// <returns>ApplicationUser where are currently stored IDM user properites from IDM server (only when login
        /// succeeded)</returns>
        public ApplicationUser NtlmCheckAndSyncLoginAgainstActiveDirectory(List<string> myNameAlternatives);
    }
}
