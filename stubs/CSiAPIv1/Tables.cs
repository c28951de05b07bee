// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// database tables, each a table key with its field keys and rows.
namespace CSiAPIv1
{
    public class cDatabaseTables : cApiPart
    {
        internal cDatabaseTables(cSapModel model) : base(model) { }
    }
}
