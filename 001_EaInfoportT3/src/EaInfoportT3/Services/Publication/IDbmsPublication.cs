/*
 * Contract for copying diagrams and objects from a repository database into the Infoport database,
 * and for mapping repository diagram ids and object GUIDs to ids there.
 */
namespace EaInfoportT3.Services.Publication
{
    public interface IDbmsPublication
    {
        int CloneDiagramFromRepositoryDbToInfoportDb(int repo, string guid);

        int AddObjectToInfoportDbAndReturnHisId<ObjectType>(ObjectType @object);

        int ConvertDiagramID(int repo, int eaDiagramID);
        (int id, string name) ConvertDiagramIDAndGetName(int repo, int eaDiagramID);

     	/// <returns>(id, name, objType)</returns>
        (int id, string name, int type) ConvertObjectGUID(string objectGuid);
    }
}
