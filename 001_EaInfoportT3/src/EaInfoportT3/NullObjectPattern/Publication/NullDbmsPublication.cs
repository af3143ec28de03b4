/*
 * Implements IDbmsPublication with every member throwing NotImplementedException. It can fill the
 * dependency where a publication service is required, but any call fails at run time instead of
 * returning a default id or name.
 */
using System;
using EaInfoportT3.Services.Publication;

namespace EaInfoportT3.NullObjectPattern.Publication
{
    public class NullDbmsPublication : IDbmsPublication
    {
        /// <summary>
        /// The generic parameter is unconstrained, and the exception is thrown before the argument
        /// is read, so null or any type fails the same way.
        /// </summary>
        public int AddObjectToInfoportDbAndReturnHisId<ObjectType>(ObjectType @object)
        {
            throw new NotImplementedException();
        }

        public int CloneDiagramFromRepositoryDbToInfoportDb(int repo, string guid)
        {
            throw new NotImplementedException();
        }

        public int ConvertDiagramID(int repo, int eaDiagramID)
        {
            throw new NotImplementedException();
        }

        public (int id, string name) ConvertDiagramIDAndGetName(int repo, int eaDiagramID)
        {
            throw new NotImplementedException();
        }

        public (int id, string name, int type) ConvertObjectGUID(string objectGuid)
        {
            throw new NotImplementedException();
        }
    }
}
