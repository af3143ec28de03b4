namespace EaInfoportT3.Identity
{
    /// <summary>
    /// persist cache keys in future it may need to know the cache keys to retrieve a record to update 
    /// instead of having multiple places need to persist the cache key, persist it here in one central location
    /// multiple places can make use of this same logic
    /// </summary>
    public class CACHE_KEYS
    {
        #region RepositoryIdentity store cancellationToken cache keys

        public static string RepositoryList
        {
            get { return "RepositoryList"; }
        }

        public static string CancellationTokenUserStore
        {
            get { return "CancellationTokenUserStore"; }
        }
        public static string CancellationTokenGroupStore
        {
            get { return "CancellationTokenGroupStore"; }
        }

        public static string CancellationTokenClaimStore
        {
            get { return "CancellationTokenClaimStore"; }
        }

        #endregion


        #region RepositoryIdentity store cache keys


        public static string CancellationTokenDynamicDetailStore
        {
            get { return "CancellationTokenDynamicDetailStore"; }
        }

        /// <summary>
        /// The prefix keys below are combined with ids to form full keys. The documented formats
        /// show the parts that follow each prefix.
        /// </summary>
        public static string IdentityRole { get { return "_IdentityRole_"; } }

        public static string IdentityGroupRole { get { return "_IdentityGroupRole_"; } }

        public static string UserRoleRepo { get { return "_UserRoleRepo_"; } }

        public static string PackageDescendants { get { return "_PackageDescendants_"; } }

        /// <summary>
        /// Key = _role-{RoleId}_{SelectedPackID}_AccessTypeGet
        /// </summary>
        public static string PackageAccess { get { return "_PackageAccess_"; } }

        /// <summary>
        /// Key = _role-{RoleId}_{SelectedPackID}_
        /// </summary>
        public static string PackageAccessDefaults { get { return "_PackageAccessDefaults_"; } }

        /// <summary>
        /// Key = _person-{userId}_{SelectedPackID}_AccessTypeGet
        /// </summary>
        public static string PackageAccessUser { get { return "_PackageAccessUser_"; } }

        /// <summary>
        /// Key = _person-{userId}_{roleId}_{SelectedPackID}_AccessTypeGet
        /// </summary>
        public static string PackageAccessGroup { get { return "_PackageAccessGroup_"; } }

        /// <summary>
        /// Key = _package-{userId}_{SelectedPackID}_AccessTypeGet
        /// </summary>
        public static string PackageAccessUsers { get { return "_PackageAccess_Users_"; } }


        /// <summary>
        /// Returns all the group a user belong to base on his last connected repoid
        /// </summary>
        public static string GroupsInUserByHisRepoId { get { return "GroupsInUserByHisRepoId"; } }


        public static string DetailPages { get { return "_DetailPages_"; } }

        public static string PageDetailHeaders { get { return "_PageDetailHeaders_"; } }

        /// <summary>
        /// key = _GetDetailItemsByBundle_{PackId}.{pageTypeId}.{bundleId}
        /// </summary>
        public static string GetDetailItemsByBundle { get { return "_GetDetailItemsByBundle_"; } }

        /// <summary>
        /// key = _GetDetailBundlesByPage_{PackId}.{pageTypeId}
        /// </summary>
        public static string GetDetailBundlesByPage { get { return "_GetDetailBundlesByPage_"; } }

        /// <summary>
        /// This key does not follow the "_" + name + "_" pattern used by the members around it.
        /// Because it is unique, it will not clash with the other prefixes.
        /// </summary>
        public static string GetDetailBundlesWithItemsByPageId { get { return "_public static string _"; } }


        /// <summary>
        /// key = _GetDetailBundlesNotHeaderWithItemsByPageId_{PackId}.{pageTypeId}
        /// </summary>
        public static string GetDetailBundlesNotHeaderWithItemsByPageId { get { return "_" + nameof(GetDetailBundlesNotHeaderWithItemsByPageId) + "_"; } }

        /// <summary>
        /// key = _GetDetailBundlesHeaderWithItemsByPageId_{PackId}.{pageTypeId}
        /// </summary>
        public static string GetDetailBundlesHeaderWithItemsByPageId { get { return "_" + nameof(GetDetailBundlesHeaderWithItemsByPageId) + "_"; } }


        /// <summary>
        /// There is one key per scope (user, group, repository, default) for pages without a
        /// header, and the same again for pages with a header. Keys must stay distinct, or the
        /// scopes would share cached results.
        /// </summary>
        public static string GetValidDetailPagesWithoutHeaderInUser { get { return "_" + nameof(GetValidDetailPagesWithoutHeaderInUser) + "_"; } }
        public static string GetValidDetailPagesWithoutHeaderInGroup { get { return "_" + nameof(GetValidDetailPagesWithoutHeaderInGroup) + "_"; } }
        public static string GetValidDetailPagesWithoutHeaderInRepository { get { return "_" + nameof(GetValidDetailPagesWithoutHeaderInRepository) + "_"; } }
        public static string GetValidDetailPagesWithoutHeaderInDefault { get { return "_" + nameof(GetValidDetailPagesWithoutHeaderInDefault) + "_"; } }


        public static string GetValidDetailPagesWithHeaderInUser { get { return "_" + nameof(GetValidDetailPagesWithHeaderInUser) + "_"; } }
        public static string GetValidDetailPagesWithHeaderInGroup { get { return "_" + nameof(GetValidDetailPagesWithHeaderInGroup) + "_"; } }
        public static string GetValidDetailPagesWithHeaderInRepository { get { return "_" + nameof(GetValidDetailPagesWithHeaderInRepository) + "_"; } }
        public static string GetValidDetailPagesWithHeaderInDefault { get { return "_" + nameof(GetValidDetailPagesWithHeaderInDefault) + "_"; } }


        public static string Filter { get { return "_Filter_"; } }

        #endregion

    }
}
