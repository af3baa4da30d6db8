// Stand-in for VistaDB, handing the work on to SQLite: fills data sets from a VistaDBCommand.
using System.Data.Common;

namespace VistaDB.Provider;

/// <summary>
/// Data adapter whose select command is a <see cref="VistaDBCommand"/>.
/// </summary>
public class VistaDBDataAdapter : DbDataAdapter
{
    public VistaDBDataAdapter(VistaDBCommand selectCommand)
    {
        SelectCommand = selectCommand;
    }
}
