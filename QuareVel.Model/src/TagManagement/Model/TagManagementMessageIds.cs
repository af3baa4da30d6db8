/*
 * Lists message ids for tag handling, including one for a data store failure while loading
 * predefined tag associations; each read builds a new Guid.
 */
using System;

namespace QuareVel.TagManagement.Model;

public class TagManagementMessageIds
{
    public static Guid CategoryId => new Guid("850CF70B-50A5-40EB-8C4F-B8512B235C2F");

    public static Guid ConcurrencyFailure => new Guid("D7B3080F-3344-4715-8056-AD25A8BDD9F4");

    public static Guid GeneralDatabaseFailure => new Guid("A2CA458B-A39F-42B1-B64C-712861E08957");

    public static Guid PredefinedTagAssociationLoadMissingIdsDataStoreFailure =>
        new Guid("704BAA9E-6120-47ED-BE95-B1AF19EDDE6E");
}
