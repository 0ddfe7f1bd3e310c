namespace Telerik.WebUITestStudio.Scheduling.Data
{
    public partial class ProjectInfoDB
    {
        /// <summary>
        /// Field numbers of the persistent fields, in the order the static constructor registers
        /// them (alphabetical by field name).
        /// </summary>
        private enum FieldNumbers
        {
            iD = 0,
            projectLocation = 1,
            runDBs = 2,
            schedulingServerUri = 3
        }
    }
}
