/*
 * Prepares tagged-value leaves of a repository tree for listing, editing and posting by attaching
 * type markers and converting their reference values. ConvertListTags reads a type description for
 * each leaf, either from the matching property type definition or from the leaf's own Notes. From
 * that it records a TaggedValueEnum in the leaf's Properties, and for DiagramRef and RefGUID it
 * either resolves the value through the publication service or copies the raw Value into
 * StructuralValue. ConvertTagTypesGet then replaces DiagramRef structural values with the
 * diagram's Guid, and ConvertTagTypePost maps a submitted StructuralValue back to the stored
 * format, reporting lookup failures as model errors. Every public method mutates the collection or
 * dictionary it receives and returns that same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.EAInfoport.TaggedValues;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Services.Publication;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Mvc;
using TreeManager = EaInfoportT3.Services.Repository.TreeManager;

namespace Calvovia.Helpers
{
    /// <summary>
    /// Stateless helpers; all data flows through the leaves and property dictionaries passed in by
    /// the caller.
    /// </summary>
    public static class LeafsConvertor
    {
        /// <summary>
        /// Walks every leaf once and classifies it by prefix matching on a notes string, so the
        /// order of the tests below decides which type wins when one prefix contains another. When
        /// no publication service is given and the leaf's Name matches a known property type, the
        /// property type's Notes are used and the leaf is finished there. Otherwise the leaf's own
        /// Notes are used.
        /// </summary>
        public static IList<RepoTreeLeaf> ConvertListTags(int repoId, IList<RepoTreeLeaf> leaves,
            IList<TPropertyTypes> propertyTypes, IDbmsPublication dbmsPublication = null)
        {
            //Used for the editable listpage!
            //convert taggedlist value to YES/NO/NONE! on Publicationlist Display!
            foreach (var tag in leaves)
            {
                if (dbmsPublication == null)
                {
                    // Deferred query, so the Select is re-evaluated for each leaf by the Contains
                    // below.
                    var propertyTypesList = propertyTypes.Select(pt => pt.Property);

                    if (propertyTypesList.Contains((string) tag.Properties["Name"]))
                    {
                        // Single throws if two property types share this name; zero matches cannot
                        // happen here because Contains just succeeded. The notes are trimmed and
                        // cleared of <br> and CRLF so that prefixes such as "Type=Boolean" sit at
                        // the start.
                        var notes = propertyTypes.Single(pt => pt.Property == (string) tag.Properties["Name"])
                            .Notes.Trim().Replace("<br>", "").Replace("\r\n", "");
                        if (notes.StartsWith("Type=CheckList"))
                        {
                            // Add is used in this block, so a leaf that already carries a
                            // TaggedValueEnum key makes this throw, unlike the overwriting helper
                            // used further down.
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.CheckList);
                        }
                        else if (notes.StartsWith("Type=Boolean"))
                        {
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.Boolean);
                        }
                        else if (notes.StartsWith("Type=DiagramRef"))
                        {
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.DiagramRef);

                            //Edit is the DatabaseManager/Publish Call for Values
                            if (dbmsPublication != null)
                            {
                                //convert to value dbmsPublication uses as Script IDENTIFYER
                                var value =
                                    ((string) tag.Properties["Value"])
                                    .Split(';')
                                    .Select(part => part.Trim())
                                    .First(part => part.StartsWith("id=", StringComparison.OrdinalIgnoreCase)); //"@STEREO;Name=Datalog;ID=10788;"

                                var indexFrom = value.IndexOf("id=", StringComparison.OrdinalIgnoreCase) + "id=".Length;
                                var indexTo = value.Length;
                                var id = Convert.ToInt32(value.Substring(indexFrom, indexTo - indexFrom));

                                //convert
                                var (publicationId, publicationName) =
                                    dbmsPublication.ConvertDiagramIDAndGetName(repoId, id);
                                tag.Properties.Add("PublicationId", publicationId);
                                tag.Properties.Add("PublicationName", publicationName);
                            }
                            else
                            {
                                //GET only
                                tag.Properties.Add(ModelEntityTaggedValue.StructuralValue,
                                    (string) tag.Properties["Value"]);
                            }
                        }
                        else if (notes.StartsWith("<memo>"))
                        {
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.Memo);
                        }
                        else if (notes.StartsWith("Type=RefGUID"))
                        {
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.RefGUID);

                            //Edit is the DatabaseManager/Publish Call for Values
                            if (dbmsPublication != null)
                            {
                                //actual execution
                                //ObjectID 0 denotes it being a Package XD
                                var (objectId, objectName, publicationId) =
                                    dbmsPublication.ConvertObjectGUID((string) tag.Properties["Value"]);
                                tag.Properties.Add("PublicationId", publicationId);
                                tag.Properties.Add("ObjectId", objectId);
                                tag.Properties.Add("ObjectName", objectName);
                            }
                            else
                            {
                                //GET only
                                tag.Properties.Add(ModelEntityTaggedValue.StructuralValue,
                                    (string) tag.Properties["Value"]);
                            }
                        }
                        else if (notes.StartsWith("Type=Time"))
                        {
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.Time);
                        }
                        else if (notes.StartsWith("Type=DateTime"))
                        {
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.DateTime);
                        }
                        else if (notes.StartsWith("Type=Date"))
                        {
                            // Reached only after the DateTime test failed; because "Type=DateTime"
                            // also starts with "Type=Date", swapping the two tests would classify
                            // DateTime tags as Date.
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.Date);
                        }
                        else if (notes.StartsWith("Type=Enum"))
                        {
                            tag.Properties.Add(ModelEntityTaggedValue.TaggedValueEnum,
                                TaggedValueEnum.Enum);

                            // Example: notes "Type=Enum;Values=Low, High;Default=Low" give
                            // stringValues "Low, High" and stringDefault "Low". A part is only
                            // found when it starts exactly with "Values=" or "Default=", because
                            // the split parts are not trimmed first.
                            var stringValues = notes.Split(';')
                                .FirstOrDefault(part => part.StartsWith("Values="))
                                ?.Replace("Values=", string.Empty);

                            var stringDefault = notes.Split(';')
                                .FirstOrDefault(part => part.StartsWith("Default="))
                                ?.Replace("Default=", string.Empty);

                            var enumValues = stringValues?.Split(',');

                            // Continuing the example, the dictionary becomes {Low:Low, High:High}
                            // with each value used as both key and label. Two entries that are
                            // equal after trimming make ToDictionary throw, and a missing Values=
                            // part leaves the dictionary null.
                            var dictionary = enumValues?.ToDictionary(v => v.Trim(), v => v.Trim());

                            tag.Properties.Add(ModelEntityTaggedValue.EnumValues, dictionary);
                            // Null when the notes contain no Default= part.
                            tag.Properties.Add(ModelEntityTaggedValue.EnumValuesDefault, stringDefault);
                        }
                        else
                        {
                            // Notes with no recognised prefix still get a marker, so later code
                            // can rely on TaggedValueEnum being present for every property-type
                            // match.
                            tag.Properties.Add("TaggedValueEnum",
                                TaggedValueEnum.None);
                        }

                        // Skips the second classification below, which would otherwise re-derive
                        // the marker from the leaf's own Notes and could replace the one just set.
                        continue;
                    }
                }

                //First CHECK the Notes and add TaggedValue,
                //Second CHECK the TaggedValueEnum it has and put Value into StructuralValue! 

                var note = ((string) tag.Properties["Notes"] ?? "").Trim()
                    .Replace("<br>", "");

                // Here the leaf's own Notes are used; a null Notes becomes empty and therefore
                // falls through to None. Unlike the first block, CRLF is not stripped.
                if (note.StartsWith("Type=CheckList"))
                {
                    // The helper overwrites an existing marker instead of throwing, so a leaf can
                    // pass through this method more than once.
                    AddTaggedValueEnum(tag, TaggedValueEnum.CheckList);
                }
                else if (note.StartsWith("Type=Boolean"))
                {
                    AddTaggedValueEnum(tag, TaggedValueEnum.Boolean);
                }
                else if (note.StartsWith("Type=DiagramRef"))
                {
                    //We convert this in the DIFFERENT Method! Convert to ModelEntityTaggedValue!
                    AddTaggedValueEnum(tag, TaggedValueEnum.DiagramRef);

                    //Edit is the DatabaseManager/Publish Call for Values
                    if (dbmsPublication != null)
                    {
                        //convert to value DbmsPublication uses as Script IDENTIFYER
                        var value =
                            ((string) tag.Properties["Value"])
                            .Split(';')
                            .Select(part => part.Trim())
                            .First(part => part.StartsWith("id=", StringComparison.OrdinalIgnoreCase)); //"@STEREO;Name=Datalog;ID=10788;" <--eg

                        // Trace for "ID=10788": IndexOf finds "id=" at 0 ignoring case, so
                        // indexFrom is 3 and indexTo is 8, and Substring(3, 5) yields "10788",
                        // which becomes 10788. First throws if no part starts with id=, and
                        // Convert.ToInt32 throws if the text after it is not a number.
                        var indexFrom = value.IndexOf("id=", StringComparison.OrdinalIgnoreCase) +
                                        "id=".Length; //ID is LOWERcase! Id could be UPPERCASE AS WELL!
                        var indexTo = value.Length;
                        var id = Convert.ToInt32(value.Substring(indexFrom, indexTo - indexFrom));

                        //convert
                        var (publicationId, publicationName) =
                            dbmsPublication.ConvertDiagramIDAndGetName(repoId, id);

                        // The publication service turns the repository diagram id into its own
                        // publication id and name; both are added with Add and so must not already
                        // exist on the leaf.
                        tag.Properties.Add("PublicationId", publicationId);
                        tag.Properties.Add("PublicationName", publicationName);
                    }
                    else
                    {
                        // Without a publication service the raw Value is kept in StructuralValue
                        // for display, to be turned into a Guid later by ConvertTagTypesGet.
                        AddStructuralValueEnum(tag);
                    }
                }
                else if (note.StartsWith("<memo>"))
                {
                    AddTaggedValueEnum(tag, TaggedValueEnum.Memo);
                }
                else if (note.StartsWith("Type=RefGUID"))
                {
                    // For RefGUID the whole Value string is handed to the publication service
                    // unparsed.
                    AddTaggedValueEnum(tag, TaggedValueEnum.RefGUID);

                    //Edit is the DatabaseManager/Publish Call for Values
                    if (dbmsPublication != null)
                    {
                        //actual execution
                        //ObjectID 0 denotes it being a Package XD
                        var (objectId, objectName, publicationId) =
                            dbmsPublication.ConvertObjectGUID((string) tag.Properties["Value"]);

                        // Per the existing note, an ObjectId of 0 marks the target as a package
                        // rather than an element.
                        tag.Properties.Add("PublicationId", publicationId);
                        tag.Properties.Add("ObjectId", objectId);
                        tag.Properties.Add("ObjectName", objectName);
                    }
                    else
                    {
                        // Same raw-value copy as for DiagramRef when there is no publication
                        // service.
                        AddStructuralValueEnum(tag);
                    }
                }
                else if (note.StartsWith("Type=Time"))
                {
                    AddTaggedValueEnum(tag, TaggedValueEnum.Time);
                }
                else if (note.StartsWith("Type=DateTime"))
                {
                    AddTaggedValueEnum(tag, TaggedValueEnum.DateTime);
                }
                else if (note.StartsWith("Type=Date"))
                {
                    AddTaggedValueEnum(tag, TaggedValueEnum.Date);
                }
                else if (note.StartsWith("Type=Enum"))
                {
                    AddTaggedValueEnum(tag, TaggedValueEnum.Enum);
                }
                else
                {
                    // Fallback for empty or unrecognised notes.
                    AddTaggedValueEnum(tag, TaggedValueEnum.None);
                }
            }

            // Same list instance that was passed in, now with markers and converted values on each
            // leaf.
            return leaves;
        }

        /// <summary>
        /// Copies the raw Value into StructuralValue, overwriting any earlier copy so that repeated
        /// calls do not fail the way a plain Add would.
        /// </summary>
        private static void AddStructuralValueEnum(RepoTreeLeaf tag)
        {
            if (tag.Properties.ContainsKey("StructuralValue"))
            {
                tag.Properties["StructuralValue"] = (string) tag.Properties["Value"];
            }
            else
            {
                tag.Properties.Add(ModelEntityTaggedValue.StructuralValue,
                    (string) tag.Properties["Value"]);
            }
        }

        /// <summary>
        /// Sets or replaces the type marker, so reclassifying an already marked leaf is allowed.
        /// </summary>
        private static void AddTaggedValueEnum(RepoTreeLeaf tag, TaggedValueEnum taggedValueEnum)
        {
            if (tag.Properties.ContainsKey("TaggedValueEnum"))
            {
                tag.Properties["TaggedValueEnum"] = taggedValueEnum;
            }
            else
            {
                tag.Properties.Add("TaggedValueEnum", taggedValueEnum);
            }
        }

        /// <summary>
        /// Only leaves that have both a StructuralValue and a TaggedValueEnum are touched, and of
        /// those only DiagramRef is converted. Such leaves come from ConvertListTags without a
        /// publication service. Every other leaf keeps its properties as they are.
        /// </summary>
        public static IList<RepoTreeLeaf> ConvertTagTypesGet(int repoId, IList<RepoTreeLeaf> leaves,
            TreeManager treeManager)
        {
            foreach (var leaf in leaves)
            {
                //Reverse of Main ^
                if (leaf.Properties.ContainsKey(ModelEntityTaggedValue.StructuralValue) &&
                    leaf.Properties.ContainsKey(ModelEntityTaggedValue.TaggedValueEnum))
                {
                    // The type check keeps the cast below from throwing when the marker is stored
                    // as something other than the enum, such as a string; those leaves are
                    // skipped.
                    if (leaf.Properties[ModelEntityTaggedValue.TaggedValueEnum] is TaggedValueEnum)
                    {
                        switch ((TaggedValueEnum) leaf.Properties[ModelEntityTaggedValue.TaggedValueEnum])
                        {
                            case TaggedValueEnum.DiagramRef:
                            {
                                //Other KeyValue format, change to a nice one!
                                //Diagram GUIDS change when eap is updated! GET THE DATATYPE! THE GUID IS THERE! not the ID anymore!
                                var value = leaf.Properties["Value"];
                                // The Value string is split into key/value pairs on ';' by the
                                // SplitToDictionary extension.
                                var personDictionary = ((string) value).SplitToDictionary(';');

                                // The key looked up is "id", taken from the private enum's member
                                // name.
                                if (personDictionary.ContainsKey(nameof(DiagramRefKeys.id)))
                                {
                                    //92;{A52DE092-E4F7-4f07-8C62-5D3014C03322}
                                    var repoDiagram = treeManager.FindDiagramById(repoId,
                                        int.Parse(personDictionary[nameof(DiagramRefKeys.id)]));

                                    // An unknown diagram id leaves the structural value as it was,
                                    // so the raw Value string remains visible instead of a Guid.
                                    // int.Parse above throws on a non-numeric id.
                                    if (repoDiagram != null)
                                    {
                                        leaf.Properties[ModelEntityTaggedValue.StructuralValue] =
                                            repoDiagram.Guid;
                                    }
                                }

                                break;
                            }
                        }
                    }
                }
            }

            return leaves;
        }

        //Set TaggedValueEnums and convert if DiagramRef and RefGUID Data for Eap Library
        public static IDictionary<string, object> ConvertTagTypePost(int repoId,
            IDictionary<string, dynamic> properties,
            IEnterpriseArchitectStore store,
            ControllerContext controllerContext)
        {
            // Runs only when both keys are present; otherwise the dictionary is returned
            // untouched. The marker is read as a string, so an enum value or any other text
            // matches no case and nothing changes.
            if (properties.ContainsKey(ModelEntityTaggedValue.StructuralValue) &&
                properties.ContainsKey(ModelEntityTaggedValue.TaggedValueEnum))
            {
                switch (properties[ModelEntityTaggedValue.TaggedValueEnum] as string)
                {
                    case "None":
                        // Plain tags keep their submitted Value as the structural value.
                        properties["StructuralValue"] = properties["Value"];
                        break;

                    // On entry StructuralValue holds the store id of the diagram chosen in the
                    // editor; on success it is replaced by the Value-formatted string.
                    case "DiagramRef":
                    {
                        //Tagged Value App-Object ID
                        var diagramObjectId = properties[ModelEntityTaggedValue.StructuralValue] ?? "";

                        //CONVERT TO SAME FORMAT AS DATABASE UPLOAD
                        var personDictionary = ((string) properties["Value"]).SplitToDictionary(';');

                        //Locate the DIAGRAM OBJECT
                        RepoTreeBranchDiagram diagram =
                            store.LoadDiagramItemAsync(diagramObjectId).Result;

                        // A missing diagram adds a model error and leaves StructuralValue holding
                        // the store id. The load above blocks on .Result until the store answers.
                        if (diagram == null)
                        {
                            //not found
                            controllerContext.ModelState.AddModelError(ModelEntityTaggedValue.StructuralValue,
                                "Diagram Not Found!");
                            break;
                        }

                        //Set the actual values
                        personDictionary.SetValueIfExist(
                            nameof(DiagramRefKeys.id), diagram.ID.ToString());

                        // The diagram's numeric ID and Name are written under the id and name
                        // keys, matching the format that ConvertListTags and ConvertTagTypesGet
                        // parse.
                        personDictionary.SetValueIfExist(
                            nameof(DiagramRefKeys.name), diagram.Name);

                        // Rebuilds the ';'-separated string from the updated pairs.
                        var value = personDictionary.DictionaryToString();

                        properties["StructuralValue"] =
                            value; //string as value, needs change in the Template as well! HTML <hidden key="Value">

                        //Checking
                        if (!((string) properties["Notes"] ?? "")
                            .StartsWith(ReferenceTagNotes.DiagramRef))
                        {
                            // Forces the notes to the DiagramRef marker so that ConvertListTags
                            // classifies this tag as DiagramRef on the next read.
                            properties["Notes"] = ReferenceTagNotes.DiagramRef;
                        }

                        break;
                    }

                    // The submitted StructuralValue is only checked for existence here; it is not
                    // rewritten as it is for DiagramRef.
                    case "RefGUID":
                    {
                        //Tagged Value App-Object ID
                        var modelObjectId = properties["StructuralValue"] ?? "";

                        //Check For Artifacts, we SHOULD HAVE DISABLED CLICK BEFORE WE CAN EVEN SUBMIT XD
                        RepoTreeBranch artifact = null;

                        //Check to see all options XD, 5 in total expected for Enterprise Architect Core
                        if (artifact == null)
                        {
                            // Lookups run in a fixed order of package, diagram, element, attribute
                            // and operation, each blocking on .Result. The first hit stops the
                            // search, so an id that matches a package is never tried as a diagram.
                            artifact =
                                store.LoadPackageItemAsync(modelObjectId).Result;
                        }

                        if (artifact == null)
                        {
                            artifact =
                                store.LoadDiagramItemAsync(modelObjectId).Result;
                        }

                        if (artifact == null)
                        {
                            artifact =
                                store.LoadElementItemAsync(modelObjectId).Result;
                        }

                        if (artifact == null)
                        {
                            artifact =
                                store.LoadAttributeItemAsync(modelObjectId).Result;
                        }

                        if (artifact == null)
                        {
                            artifact =
                                store.LoadOperationItemAsync(modelObjectId).Result;
                        }

                        // After all five lookups fail, the error is attached to StructuralValue in
                        // the controller's ModelState and Notes are left unchanged.
                        if (artifact == null)
                        {
                            //not found
                            controllerContext.ModelState.AddModelError(ModelEntityTaggedValue.StructuralValue,
                                "Artefact Not Found!");
                        }
                        else
                        {
                            //Checking
                            if (!((string) properties["Notes"] ?? "")
                                .StartsWith(
                                    ReferenceTagNotes.RefGUID))
                            {
                                // Same notes correction as for DiagramRef, so the tag reads back
                                // as RefGUID.
                                properties["Notes"] = ReferenceTagNotes.RefGUID;
                            }
                        }

                        break;
                    }
                }
            }

            // The same dictionary that was passed in, possibly with StructuralValue and Notes
            // rewritten.
            return properties;
        }

        /// <summary>
        /// The member names are used through nameof as the dictionary key strings, so renaming a
        /// member changes which keys are read and written.
        /// </summary>
        private enum DiagramRefKeys
        {
            id,
            name
        }

        /// <summary>
        /// Reduces each connector's Alias stamp to its readable text, in place.
        /// </summary>
        public static IList<RepoTreeLeaf> ConvertConnectorAlias(IList<RepoTreeLeaf> leaves)
        {
            foreach (var connectorLeaf in leaves)
            {
                //Convert the Alias stamp to readable text:
                var alias = (string) connectorLeaf.Properties["Alias"];
                // A null alias is left null. Example: "alias=Main;x" splits on '=' into ["alias",
                // "Main;x"], and the last part cut at ';' gives "Main". With more than one '=',
                // the text after the final '=' is used instead.
                if (alias != null)
                {
                    var split = alias.Split('=');
                    if (split.First() == "alias")
                    {
                        connectorLeaf.Properties["Alias"] = split.Last().Split(';').First();
                    }
                    else
                    {
                        // Any stamp that does not start with an "alias" segment is shown as an
                        // empty alias.
                        connectorLeaf.Properties["Alias"] = ""; //NONE
                    }
                }
            }

            // Returns the input list after modifying it in place.
            return leaves;
        }
    }
}
