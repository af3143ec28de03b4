using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Models.Infoport;

namespace EaInfoportT3.Services.Repository
{
    /// <summary>
    /// Access keys (links that open one artefact without signing in) as the repository screens list,
    /// check, convert and remove them; the keys are stored through InfoportManager.
    /// </summary>
    public partial class TreeManager
    {
        public List<DetailAuthorizeKey> GetAccessKeysListIDUsernameGuidNameofdiagram(int repoId)
        {
            return WithArtefactNames(repoId, _infoportManager.GetIDNameGuidInAuthorizedKeys(repoId));
        }

        public List<DetailAuthorizeKey> GetAccessKeysListIDUsernameGuidNameofdiagramForDeletedUsers(int repoId)
        {
            return WithArtefactNames(repoId, _infoportManager.GetIDNameGuidInAuthorizedKeysForDeletedUsers(repoId));
        }

        public List<DetailAuthorizeKey> GetAccessKeysByIds(string[] keys)
        {
            return _infoportManager.GetKeysByIDs(keys.Select(int.Parse).ToList());
        }

        public void RemoveAccessKeys(string[] keys, BasicAuditInformation basicAuditInformation)
        {
            _infoportManager.RemoveKeysByIDs(keys.Select(int.Parse).ToList(), basicAuditInformation);
        }

        public bool ConvertAccessKeysToUser(IList<DetailAuthorizeKey> keys, ApplicationUser applicationUser)
        {
            return _infoportManager.ConvertAccessKeysToUser(keys, applicationUser);
        }

        /// <summary>
        /// Names each key's artefact; a key whose artefact is gone keeps a null name.
        /// </summary>
        private List<DetailAuthorizeKey> WithArtefactNames(int repoId, List<DetailAuthorizeKey> keys)
        {
            foreach (var key in keys)
            {
                key.ArtefactName = GetNode<string>(repoId, key.Guid, false)?.Name;
            }

            return keys;
        }
    }
}
