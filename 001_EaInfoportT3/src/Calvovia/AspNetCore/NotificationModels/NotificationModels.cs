/*
 * Artefact kinds and notification intervals; Deleted is 0, the default of an unset interval.
 */
namespace Calvovia.AspNetCore.NotificationModels
{
    public enum ArtefactType : int
    {
        Diagram = 0
    }

    public enum NotificationInterval : int
    {
        Deleted = 0,
        Hour = 1,
        Day = 2,
        Week = 3
    }
}
