namespace EaInfoportT3.Services.Repository
{
    /// <summary>
    /// The diagrams of a repository as the image jobs walk them.
    /// </summary>
    public partial class TreeManager
    {
        public async Task<List<string>> LoadAllDiagramsGuidAsync(int repo)
        {
            return (await LoadAllDiagramsGuidAndModifiedDateAsync(repo)).Select(d => d.Item1).ToList();
        }

        public Task<IList<Tuple<string, DateTime?>>> LoadAllDiagramsGuidAndModifiedDateAsync(int repo)
        {
            return _eaStoreFactory.Resolve(repo).LoadAllDiagramsGuidAndModifiedDateAsync();
        }
    }
}
