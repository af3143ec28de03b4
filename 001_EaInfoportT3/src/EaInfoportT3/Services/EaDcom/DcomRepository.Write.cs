using Calvovia.EntArch.Repository.Entity;
using Calvovia.EntArch.Repository.Entity.Attribute;
using Calvovia.EntArch.Repository.Entity.Connector;
using Calvovia.EntArch.Repository.Entity.Element;
using Calvovia.EntArch.Repository.Entity.Operation;
using EaInfoportT3.Models.Repository;


namespace EaInfoportT3.Services.EaDcom;

public partial class DcomRepository
{
    /// <summary>
    /// Version given to every diagram, element and package created here.
    /// </summary>
    private const string ARTEFACT_DEFAULT_VERSION = "1.0";

    /// <summary>
    /// Keeps the element's author in the repository's list of authors (t_authors), adding the name
    /// when the list lacks it.
    /// </summary>
    private static void SetTrackedElementAuthor(EntArchElement element)
    {
        if (string.IsNullOrEmpty(element.Author))
        {
            return;
        }

        var context = element.Context;
        lock (context)
        {
            if (!context.TAuthors.Any(a => a.AuthorName == element.Author))
            {
                context.TAuthors.Add(new TAuthors { AuthorName = element.Author });
                context.SaveChanges();
                context.ChangeTracker.Clear();
            }
        }
    }
}
