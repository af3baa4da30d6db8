/*
 * Change state of an item; NotModified is an alias of Unchanged.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Model;

public enum ModificationState
{
    Unchanged,
    NotModified = Unchanged,
    Modified,
    Created
}
