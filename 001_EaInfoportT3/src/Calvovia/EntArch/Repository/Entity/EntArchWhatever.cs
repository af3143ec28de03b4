// The common base of the model objects of an EA repository (EntArchRow and the objects beside
// it); the audit of model changes takes any of them.
namespace Calvovia.EntArch.Repository.Entity
{
    /// <summary>
    /// Any model object of the repository.
    /// </summary>
    public abstract partial class EntArchWhatever
    {
    }
}
