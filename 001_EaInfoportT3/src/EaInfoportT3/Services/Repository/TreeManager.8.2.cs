/*
 * Passes controller requests to a per-repository store obtained from
 * `_eaStoreFactory.Resolve(repo)`, and discussion requests to `_repository`. Some wrappers block
 * on `.Result` and others await. `ConverTgvAsync` loads the property type definitions once, picks
 * a rule text for each leaf, and rewrites that leaf's `Type` and `Value` properties into HTML
 * fragments. The discussion methods fetch lists, then add post counts and a `CanUpdate` flag by
 * comparing the author string against several forms of the user's name.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.EA.Services.Repository;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Controllers;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Mvc;
using System.Text;
using System.Web;

namespace EaInfoportT3.Services.Repository
{
  public partial class TreeManager
  {
    /// <summary>
    /// Blocks on the store task with `.Result`, so any failure surfaces as an `AggregateException`
    /// rather than the original exception.
    /// </summary>
    internal (byte[], string) DownloadDocument(int repo, string guid)
    {
      return _eaStoreFactory.Resolve(repo).DownloadDocument(guid).Result;
    }

    /// <summary>
    /// The returned dictionary has exactly one key, "Status", holding the store's status type list.
    /// </summary>
    public Dictionary<string, List<string>> GetEnums(int repo)
    {
      return new Dictionary<string, List<string>>
      {
        { "Status", _eaStoreFactory.Resolve(repo).LoadStatusTypeListAsync().Result.ToList() }
      };
    }

    public IQueryable<IDictionary<string, object>> GetOperationParams(int repo, string operationGuid)
    {
      return _eaStoreFactory.Resolve(repo).LoadOperationParametersProp(operationGuid);
    }

    public async Task<string> GetElementStatusAsync(int repo, string guid)
    {
      return await _eaStoreFactory.Resolve(repo).GetElementStatusAsync(guid);
    }

    public async Task<string> SetElementStatus(int repo, string elementGuid, string status, ControllerContext controllerContext)
    {
      return await _eaStoreFactory.Resolve(repo).UpdateElementStatusAsync(elementGuid, status, controllerContext);
    }

    public void SetConnectorHiddenStatus(int repo, string diagramGuid, int diagLinkId, int connectorId, bool hidden,
      ControllerContext controllerContext)
    {
      // The result is discarded, but `.Result` still makes the caller wait until the update has
      // finished.
      _ = _eaStoreFactory.Resolve(repo).UpdateConnectorHiddenStatusAsync(diagramGuid, diagLinkId, connectorId, hidden, 
        controllerContext).Result;
    }

    /// <summary>
    /// Converts the tagged values of the given leaves into their display form.
    /// </summary>
    public async Task ConverTgvAsync(int repo, IList<RepoTreeLeaf> res)
    {
      // The definitions are loaded once per call and shared by every leaf, not fetched once per
      // leaf.
      var propertyTypes = await _eaStoreFactory.Resolve(repo).LoadAllPropertyTypesListAsync();
      
      // Definitions with a null or empty `Property` are dropped. `ToDictionary` throws if two
      // definitions share the same `Property` value.
      var propertyTypesLookup = propertyTypes.Where(pt => !string.IsNullOrEmpty(pt.Property)).ToDictionary(pt => pt.Property, pt => pt);

      foreach (var tag in res)
      {
        string? tagKey = tag.Properties["Name"]?.ToString();

        string? notes = null;

        // A matching property type definition takes precedence, and the leaf's own `Notes` is used
        // only when no definition matches its `Name`.
        if (tagKey is not null && propertyTypesLookup.TryGetValue(tagKey, out var propertyEntry))
        {
          notes = propertyEntry.Notes?.Trim();
        }
        else
        {
          notes = tag?.Properties["Notes"]?.ToString().Trim();
        }

        // Without a defined rule, skip all parameter value conversion and leave the tag as-is.
        if (string.IsNullOrEmpty(notes)) continue;

        // Removing `<br>` tags and CRLF pairs gives the `StartsWith` checks and the semicolon
        // split a single-line rule to work on.
        notes = notes.Replace("<br>", "", StringComparison.OrdinalIgnoreCase).Replace("\r\n", "");

        if (notes.StartsWith("Type=CheckList"))
        {
          tag.Properties["Type"] = "CheckList";
          // Cuts the rule off just before the first `;` after `Values=`. For example,
          // "Type=CheckList;Values=A,B,C;Default=A;" has `Values=` at index 15 and `;` 12
          // characters later, so it becomes "Type=CheckList;Values=A,B,C".
          int indexOfValues = notes.IndexOf("Values=");
          if (indexOfValues != -1)
          {
            int indexOfSemiColon = notes.Substring(indexOfValues).IndexOf(";");
            if (indexOfSemiColon != -1)
            {
              notes = notes.Substring(0, indexOfValues + indexOfSemiColon);
            }
          }
          var spl = notes.SplitToDictionary(';');

          var values = spl.TryGetValue("Values", out var val) ? val.Split(',') : [];
          // The stored value is a comma-separated list of flags that lines up position by position
          // with the option labels.
          var repos = (string[])(tag.Properties["Value"]?.ToString().Split(',') ?? Array.Empty<string>());
          var sb = new StringBuilder();

          for (int i = 0; i < values.Length; i++)
          {
            // Option labels are HTML-encoded because they are written straight into the markup.
            var encodedValue = HttpUtility.HtmlEncode(values[i]);
            // Boxes are marked only when the flag count equals the option count. With options
            // A,B,C, a value of "1,0,1" checks A and C, while "1,0" leaves every box unchecked.
            bool isChecked = repos.Length == values.Length && repos[i] == "1";
            string isCheckedString = isChecked ? "checked" : "";

            sb.Append("<div class='cshtmlFormContainer'>")
              .Append("<div class='checkbox'>")
              .Append($"<span style='color: black;'>{encodedValue}</span>")
              .Append("<label>")
              .Append($"<input type='checkbox' name='repos[]' {isCheckedString} disabled='disabled'>")
              .Append("<span class='fa'><i class='fas fa-check'></i></span>")
              .Append("</label>")
              .Append("</div></div>");
          }

          tag.Properties["Value"] = sb.ToString();
        }
        else if (notes.StartsWith("Type=Boolean"))
        {
          tag.Properties["Type"] = "Boolean";
          // A null value counts as "True" and is shown checked. Any other text is checked only if
          // it equals "True", ignoring case.
          bool getValue = (tag.Properties["Value"] ?? "True").ToString().Equals("True", StringComparison.OrdinalIgnoreCase);
          var isChecked = getValue ? "checked" : "";
          tag.Properties["Value"] =
            "<div class='cshtmlFormContainer'><div class='checkbox'><label><input type='checkbox' name='repos[]' " +
            isChecked + " disabled='disabled'><span class='fa'><i class='fas fa-check'></i></span></label></div></div>";
        }
        else if (notes.StartsWith("Type=DiagramRef"))
        {
          tag.Properties["Type"] = "DiagramRef";
          // The value is parsed as semicolon-separated pairs, and it must contain an "id" entry.
          // `Convert.ToInt32` throws on a non-numeric id. If no diagram is found, the value stays
          // unchanged.
          var spl = ((string)(tag.Properties["Value"]?.ToString()?.Trim() ?? "")).SplitToDictionary(';');
          if (spl != null && spl.Count > 0 && spl.ContainsKey("id"))
          {
            var diag = await _eaStoreFactory.Resolve(repo).LoadDiagramItemAsync(Convert.ToInt32(spl["id"]));
            if (diag != null)
            {
              var encodedName = HttpUtility.HtmlEncode(diag.Name);
              var encodedGuid = HttpUtility.HtmlAttributeEncode(diag.Guid?.ToString());
              tag.Properties["Value"] = $"<div><span class=\"colored-href\" data-guid=\"{encodedGuid}\">{encodedName}</span></div>";
            }
          }
        }
        else if (notes.StartsWith("<memo>"))
        {
          // Memo tags are also marked "DiagramRef". Their display text comes from the leaf's
          // `Notes`, not from its `Value`.
          tag.Properties["Type"] = "DiagramRef";
          tag.Properties["Value"] = $"<div>{HttpUtility.HtmlEncode(tag.Properties["Notes"]?.ToString()).TextAreaToDiv()}</div>";
        }
        else if (notes.StartsWith("Type=RefGUID"))
        {
          string? diagramGuid = tag.Properties["Value"]?.ToString()?.Trim();
          if (diagramGuid != null)
          {
            var store = _eaStoreFactory.Resolve(repo);
            // Looks up the GUID as an element, then as an operation, then as an attribute, and the
            // first non-null result wins. If none is found, the link is still emitted with the
            // GUID and an empty name.
            var embeddedDiagram = await store.LoadElementItemAsync(diagramGuid)
                                ?? await store.LoadOperationItemAsync(diagramGuid) as RepoTreeBranch
                                ?? await store.LoadAttributeItemAsync(diagramGuid);

            var encodedName = HttpUtility.HtmlEncode(embeddedDiagram?.Name ?? "");
            var encodedGuid = HttpUtility.HtmlAttributeEncode(diagramGuid);
            tag.Properties["Value"] = $"<div><span class=\"colored-href\" data-guid=\"{encodedGuid}\">{encodedName}</span></div>";
          }
        }
        else if (notes.StartsWith("Type=Time") && tag.Properties["Value"] == null)
        {
          // A time tag with an existing value matches none of the branches and is left unchanged.
          tag.Properties["Value"] = "00:00:00";
        }
        else if (notes.StartsWith("Type=Date") || notes.StartsWith("Type=DateTime"))
        {
          // A null date value becomes an empty string, so later display code receives text instead
          // of null.
          if (tag.Properties["Value"] == null)
          {
            tag.Properties["Value"] = "";
          }
        }
      }
    }

    public List<DiscussionItemViewModel> GetDiscussionsListWithNumberOfPosts(int repo, string elementGuid, ApplicationUser user, bool isAdmin)
    {
      var discussions = _repository.GetDiscussionsList(repo, elementGuid);

      // Runs one post-count query for each discussion.
      discussions.ForEach(d => d.NumberOfPosts = _repository.GetNumberOfPosts(repo, d.DocId));

      // The author may be the user name, the first name and surname, that name followed by "(user
      // name)", any text containing "(user name)", or the user name after its last backslash (for
      // example "ab" for "CORP\ab"). Administrators can always update. A null author would throw.
      discussions.ForEach(d => d.CanUpdate = (d.Author.Equals(user.UserName)
                                            || d.Author.Equals(user.FirstName + " " + user.SurName)
                                            || d.Author.Equals(user.FirstName + " " + user.SurName + "(" + user.UserName + ")")
                                            || d.Author.Contains("(" + user.UserName + ")")
                                            || d.Author == user.UserName.Split('\\').Last()) || isAdmin);
      return discussions;
    }

    public List<DiscussionItemViewModel> GetDiscussionsPostList(int repo, string discussionGuid, ApplicationUser user, bool isAdmin)
    {
      var posts = _repository.GetDiscussionsPostList(repo, discussionGuid);
      // Applies the same ownership rule to posts as to discussions.
      posts.ForEach(d => d.CanUpdate = (d.Author.Equals(user.UserName)
                                            || d.Author.Equals(user.FirstName + " " + user.SurName)
                                            || d.Author.Equals(user.FirstName + " " + user.SurName + "(" + user.UserName + ")")
                                            || d.Author.Contains("(" + user.UserName + ")")
                                            || d.Author == user.UserName.Split('\\').Last()) || isAdmin);
      return posts;
    }

    public List<DiscussionItemViewModelWithReplies> GetDiscussionsListWithReplies(int repo, string elementGuid, ApplicationUser user, bool isAdmin)
    {
      var discussions = _repository.GetNewDiscussionsList(repo, elementGuid);

      foreach (var d in discussions)
      {
        // Each reply list is built through `GetDiscussionsPostList`, so every reply also carries
        // its own `CanUpdate` flag.
        d.Replies = GetDiscussionsPostList(repo, d.DocId, user, isAdmin);
      }
      return discussions;
    }

    public DiscussionItemViewModel GetDiscussionDetailDataWithNumberOfPosts(int repo, string discussionGuid)
    {
      var data = _repository.GetEDiscDiscussionDetailData(repo, discussionGuid);
      // The post count is keyed by the `DocId` returned in the detail data, not by the GUID passed
      // in.
      data.NumberOfPosts = _repository.GetNumberOfPosts(repo, data.DocId);
      return data;
    }

    public DiscussionItemViewModel GetDiscussionDetail(int repo, string discussionGuid)
    {
      // Unlike the method above, this detail lookup does not fill in `NumberOfPosts`.
      return _repository.GetDiscussionDetailData(repo, discussionGuid);
    }

    public DiscussionItemViewModel GetDiscussionPostDetailData(int repo, string postGuid)
    {
      return _repository.GetEPostDiscussionDetailData(repo, postGuid);
    }
  }
}
